/*
 * Reads, writes and exports one meter's CT and PT ratios as a single DLMS item, found in the
 * Command_DLMS table under command ID 500071. The read and write handlers each build their own
 * Protocol object from sys.cfg and do a handshake. They then send a command made of the table's
 * ClassID, converted Obis and Attribute columns, and reset the meter and close the port in a
 * finally block. All three handlers share one 24-hex-digit layout for the four spin boxes: the
 * read parses it, and the write and the export build it. The write also sends the operator code
 * after the ratio item, while the export passes its packed command lines to CfgFile and never
 * opens a port.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using Database;
using IniFiles;
using Protocol;

namespace PRIRALIO.ALTALIO
{
    /// <summary>
    /// Control for reading, writing and exporting the CT and PT ratios of one meter, using the
    /// connection settings in sys.cfg in the startup folder.
    /// </summary>
    public class CTPT : UserControl
    {
        /// <summary>
        /// Set only by the constructor from a Main_ALTALIO, which is why the handlers can cast it
        /// back to write their log lines.
        /// </summary>
        private Form main;
        /// <summary>
        /// Translates the control's texts, and also the error key that a failed handshake hands
        /// back.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Packs the payload and the operator code in the write handler; the other places use a
        /// local FormatData instead.
        /// </summary>
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        private bool stop = false;
        /// <summary>
        /// One instance serves the Command_DLMS lookups of all three handlers.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox gbMeterPara;
        /// <summary>
        /// Its checked state alone decides whether the ratio item is read, written or exported.
        /// </summary>
        private System.Windows.Forms.CheckBox ckCTPT;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// PT secondary with one decimal place and a range of 0 to 5000. It travels to and from the
        /// meter as a count of tenths.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numPT2;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// PT primary, a whole number from 0 to 1000000.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numPT1;
        private System.Windows.Forms.Label lbPT;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// CT secondary with one decimal place and a range of 1 to 500. Its minimum of 1 keeps the
        /// CT ratio division from ever dividing by zero.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numCT2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// CT primary, a whole number from 1 to 2000.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numCT1;
        private System.Windows.Forms.Label lbCT;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// canread and canwrite gate only the two meter buttons, so the export stays available. m
        /// must be a Main_ALTALIO, since every log call casts main to it.
        /// </summary>
        public CTPT(Main_ALTALIO m, bool canread, bool canwrite)
        {
            // Must run first, because the buttons set just below are created inside it.
            InitializeComponent();
            main = m;
            // A handler's finally block sets its button back to true. This matches this gate,
            // because a click only reaches a handler while the button is enabled.
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Called from Load so that the translated texts replace the designer's defaults.
        /// </summary>
        private void GetLocalLanguage()
        {
            // The translated title is also the header line that the export writes.
            this.Text = lang.GetLanguage("CTPT");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");

            // The translated checkbox text is reused as the log label for the item.
            this.ckCTPT.Text = lang.GetLanguage("CTPT");
            this.lbCT.Text = lang.GetLanguage("CT");
            this.lbPT.Text = lang.GetLanguage("PT");
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Each setting falls back to the default shown when sys.cfg lacks the key. The write
            // handler reads the same keys, so the two lists must be kept in step.
            string COM = ini.ReadStrValue("COM", "COM", "COM1");
            // Convert throws FormatException on a non-numeric entry. This happens before the try
            // block, so the finally block is not reached.
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));           
            uint NumFlag = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            // A new Protocol object is built for every click, so no session state carries over
            // between clicks.
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string UserPsw = ini.ReadStrValue("Config", "Password", "");
            pro.SetCom(COM, BaudRate);
            // Addresses are padded to two digits, so "5" becomes "05" and an empty MeterAddr
            // becomes "00".
            pro.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            pro.Password = UserPsw;
            // Cleared so that no key from an earlier session is used.
            pro.EK = null;
            pro.SleeppingTime = SleeppingTime;
            pro.WaittingTime = WaittingTime;
            string strError = "";
            FormatData formatData = new FormatData();
            try
            {
                // The button is disabled for the whole exchange, so a second click cannot start
                // another session while DoEvents runs below.
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;

                (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure, strError holds a language key and ReturnErrorInfo holds the detail
                // shown in the log.
                if (!pro.ShakingHand(ref strError))
                {
                    (main as Main_ALTALIO).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");

                    // The error key returned by the handshake is looked up as a language entry for
                    // the dialog.
                    dlg.ErrorDlg(lang.GetLanguage(strError));
                    return;
                }
                (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string SqlString = string.Empty;
                string lstrCommand = string.Empty;
                // This is a single pass with one case. Each index maps to one command ID, so
                // another item needs a new case here and in the parsing switch below.
                for (int jj = 0; jj < 1; jj++)
                {
                    // Lets pending UI messages run between items so the stop flag can be seen; the
                    // flag is cleared at the start of each click.
                    Application.DoEvents();
                    if (stop) return;

                    int Cmdid = 0;
                    switch (jj)
                    {
                        case 0:
                            // With the box unchecked nothing is read, but the handshake above has
                            // already run.
                            if (!ckCTPT.Checked) continue;
                            Cmdid = 500071;
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, ckCTPT.Text + "......");
                            break;
                        default:
                            break;
                    }

                    // Cmdid comes only from the switch constant, so the formatted query holds just
                    // an integer.
                    SqlString = "Select * From Command_DLMS Where CmdID={0}";
                    SqlString = string.Format(SqlString, Cmdid);
                    DataTable lTable = database.GetTable(SqlString);
                    // A command ID with no row in Command_DLMS is skipped without a log entry.
                    if (lTable.Rows.Count == 0)
                    {
                        continue;
                    }

                    string lstrDataType = "";
                    int iscaler = 0;
                    // SqlString is reused as a scratch variable. Here it takes the raw Obis
                    // column, which OBISToString then turns into the command form.
                    SqlString = lTable.Rows[0]["Obis"].ToString();
                    int lcmdid = Convert.ToInt32(lTable.Rows[0]["CmdID"].ToString());
                    SqlString = formatData.OBISToString(SqlString);
                    // The command is the ClassID, then the converted OBIS, then the attribute. The
                    // operator code in the write is built the same way.
                    lstrCommand = lTable.Rows[0]["ClassID"].ToString() + SqlString + lTable.Rows[0]["Attribute"].ToString();
                    iscaler = Convert.ToInt16(lTable.Rows[0]["scaler"].ToString());
                    lstrDataType = lTable.Rows[0]["DataUnits"].ToString();
                    
                    string stype = lTable.Rows[0]["ClassID"].ToString();
                    // For register classes 0003 and 0004, when the value attribute 0200 is read,
                    // the scaler and unit are first fetched from attribute 0300 on the meter and
                    // replace the database's scaler and unit columns.
                    if ((stype == "0003" || stype == "0004") && lTable.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        // Relies on SqlString still holding the converted OBIS from above, since
                        // nothing between that step and this one changes it.
                        string command = lTable.Rows[0]["ClassID"].ToString() + SqlString + "0300";
                        // This overwrites MeterCmd for the scaler read. The value command is set
                        // again further down, before the second Read.
                        pro.MeterCmd = command;
                        SqlString = pro.Read();
                        if (SqlString == "" || SqlString == null)
                        {
                            (main as Main_ALTALIO).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                            // A failed scaler read also skips the value read for this item.
                            continue;
                        }
                        SqlString = formatData.GetDetailData_DLMS(SqlString);
                        // The detail string is comma-separated, with the scaler first and the unit
                        // code second.
                        string[] SAry = SqlString.Split(',');
                        iscaler = Convert.ToInt16(SAry[0]);
                        lstrDataType = formatData.GetDlmsUnit(Convert.ToByte(SAry[1]));
                    }                    

                    // Restores the value command after the scaler read may have replaced it.
                    pro.MeterCmd = lstrCommand;

                    // An empty or null reply counts as a failure. The item is then logged as
                    // failed and its boxes keep their old values.
                    SqlString = pro.Read();
                    if (SqlString == "" || SqlString == null)
                    {
                        (main as Main_ALTALIO).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    (main as Main_ALTALIO).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    string dataStr;

                    switch (jj)
                    {
                        case 0:
                            {
                                // Skips the first four hex characters of the reply. The rest is
                                // read as CT primary (8 hex digits), CT secondary in tenths (4),
                                // PT primary (8) and PT secondary in tenths (4), the same 24-digit
                                // layout that the write and the export build.
                                // NumericUpDown.Value throws outside Minimum..Maximum, and numCT1
                                // and numCT2 have a Minimum of 1, so a zero from the meter is
                                // shown as 1. For example, "000004B0" gives 1200. A value above
                                // a box's Maximum or a short reply is reported as a failure.
                                try
                                {
                                    dataStr = SqlString.Substring(4);
                                    this.numCT1.Value = Convert.ToInt32(dataStr.Substring(0, 8), 16) == 0 ? 1 : Convert.ToInt32(dataStr.Substring(0, 8), 16);
                                    // The secondary is stored in tenths, so "0032" is 50 and is shown
                                    // as 5.0.
                                    this.numCT2.Value = Convert.ToInt32(dataStr.Substring(8, 4), 16) / 10m == 0 ? 1 : Convert.ToInt32(dataStr.Substring(8, 4), 16) / 10m;
                                    // Zero is replaced by 1 for the PT boxes as well, even though
                                    // their Minimum is 0.
                                    this.numPT1.Value = Convert.ToInt32(dataStr.Substring(12, 8), 16) == 0 ? 1 : Convert.ToInt32(dataStr.Substring(12, 8), 16);
                                    // A reply with non-hex characters raises FormatException
                                    // instead, which this catch does not handle. It leaves the
                                    // handler after the finally block has run.
                                    this.numPT2.Value = Convert.ToInt32(dataStr.Substring(20, 4), 16) / 10m == 0 ? 1 : Convert.ToInt32(dataStr.Substring(20, 4), 16) / 10m;
                                }
                                catch (ArgumentOutOfRangeException ex)
                                {
                                    (main as Main_ALTALIO).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ex.Message + ")\r");
                                    dlg.ErrorDlg(lang.GetLanguage("Failure") + "(" + ex.Message + ")");
                                }
                            }
                            break;
                    }
                }
            }
            finally
            {
                // This runs on every exit, including a failed handshake or the stop check, so the
                // meter session is reset and the port closed before the cursor is restored.
                pro.ResetMeter();
                pro.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Follows the same handshake, lookup and logging steps as the read, but sends the packed
        /// spin box values and then the operator code.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // The PT ratio (primary over secondary) must not exceed 10000 and the CT ratio must
            // not exceed 2000; for example, 1200/5 = 240 passes. Both are checked before the port
            // settings are read, so a rejected value sends nothing.
            if (numPT2.Value == 0 || numPT1.Value / numPT2.Value > 10000)
            {
                dlg.ErrorDlg(lang.GetLanguage("PTValueToMuch"));
                return;
            }
            // No zero test is needed here, because numCT2 cannot go below 1.
            if (numCT1.Value / numCT2.Value > 2000)
            {
                dlg.ErrorDlg(lang.GetLanguage("CTValueToMuch"));
                return;
            }

            // Reads the same sys.cfg keys, with the same defaults, as the read handler.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COM = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint NumFlag = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string UserPsw = ini.ReadStrValue("Config", "Password", "");
            pro.SetCom(COM, BaudRate);
            pro.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            pro.Password = UserPsw;
            pro.EK = null;
            pro.SleeppingTime = SleeppingTime;
            pro.WaittingTime = WaittingTime;
            string strError = "";
            FormatData formatData = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;

                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!pro.ShakingHand(ref strError))
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");

                    // Only a handshake failure raises a dialog; a failed item write is just
                    // logged.
                    dlg.ErrorDlg(lang.GetLanguage(strError));
                    return;
                }
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string SqlString = string.Empty;
                string lstrCommand = string.Empty;
                string lstrData = string.Empty;
                string operatorCode;
                bool flag;
                // This is a single pass; a further item would need its own case setting both Cmdid
                // and lstrData.
                for (int jj = 0; jj < 1; jj++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int Cmdid = 0;
                    switch (jj)
                    {
                        case 0:
                            {
                                if (!ckCTPT.Checked) continue;
                                Cmdid = 500071;
                                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckCTPT.Text + "......");
                                // "X8" pads to eight uppercase hex digits, so 1200 becomes
                                // "000004B0". The numPT1 maximum of 1000000 also fits.
                                string strData1 = ((int)numCT1.Value).ToString("X8");
                                // Multiplying by 10 keeps the one decimal place as an integer
                                // count of tenths, so 5.0 becomes 50, written as "0032". The
                                // designer maxima (500 for the CT secondary, 5000 for the PT
                                // secondary) give at most 50000, which still fits in four hex
                                // digits.
                                string strData2 = ((int)(numCT2.Value * 10)).ToString("X4");
                                string strData3 = ((int)numPT1.Value).ToString("X8");
                                // The (int) cast cuts off nothing, because one decimal place times
                                // 10 is always whole.
                                string strData4 = ((int)(numPT2.Value * 10)).ToString("X4");
                                // With the designer defaults (CT 1 : 1.0, PT 58 : 58.0), this
                                // gives 00000001, 000A, 0000003A and 0244, so the payload is
                                // 00000001000A0000003A0244.
                                lstrData = strData1 + strData2 + strData3 + strData4;
                            }
                            break;
                        default:
                            break;
                    }

                    SqlString = "Select * From Command_DLMS Where CmdID={0}";
                    SqlString = string.Format(SqlString, Cmdid);
                    DataTable lTable = database.GetTable(SqlString);
                    if (lTable.Rows.Count == 0)
                    {
                        continue;
                    }

                    // The table's DataType column tells PackDlmsFormatData how to wrap the hex
                    // payload.
                    int lDatatype = Convert.ToInt16(lTable.Rows[0]["DataType"].ToString());
                    SqlString = lTable.Rows[0]["Obis"].ToString();
                    SqlString = formatData.OBISToString(SqlString);
                    lstrCommand = lTable.Rows[0]["ClassID"].ToString() + SqlString + lTable.Rows[0]["Attribute"].ToString();
                    // The Write_YN column selects write or action for this object.
                    pro.WriteOrAction = Convert.ToInt16(lTable.Rows[0]["Write_YN"].ToString());

                    pro.MeterCmd = lstrCommand;
                    // Uses the format field rather than the local formatData. Both are FormatData
                    // instances.
                    pro.WriteData = format.PackDlmsFormatData(lstrData, lDatatype);

                    flag = pro.Write();
                    if (!flag)
                    {
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                        // A failed item write is logged and the loop goes on; the operator code is
                        // still sent afterwards.
                        continue;
                    }
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                //写操作员代码
                operatorCode = ini.ReadStrValue("Config", "Operator", "");
                // 1 selects a plain write and replaces the mode that Write_YN set for the ratio
                // item.
                pro.WriteOrAction = 1;//写操作
                // The operator code goes to Data object 0.0.96.1.3.255, attribute 0200, packed as
                // data type 9 from the ASCII text in hex. It is written after the loop whether or
                // not the ratio item was selected or written, and its result is not logged.
                pro.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                pro.WriteData = format.PackDlmsFormatData(format.AscToStrHex(operatorCode), 9);
                flag = pro.Write();
            }
            finally
            {
                // As in the read, the session is reset and the port closed on every exit path.
                pro.ResetMeter();
                // The port is closed after ResetMeter, so the reset can still reach the meter.
                pro.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Load runs before the control is shown, so the translated texts are in place before first
        /// display.
        /// </summary>
        private void CTPT_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
        }
        /// <summary>
        /// Builds the same packed payload as the write for each selected item and saves the lines
        /// through CfgFile. The meter is never contacted.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // These are the same limits as the write, so an exported file never holds a ratio that
            // the write would refuse.
            if (numPT2.Value == 0 || numPT1.Value / numPT2.Value > 10000)
            {
                dlg.ErrorDlg(lang.GetLanguage("PTValueToMuch"));
                return;
            }
            if (numCT1.Value / numCT2.Value > 2000)
            {
                dlg.ErrorDlg(lang.GetLanguage("CTValueToMuch"));
                return;
            }

            // A local formatter is used here, where the write uses the format field.
            FormatData formatData = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                // Collects the text lines of the file in order; the header goes first.
                ArrayList fileData = new ArrayList();
                string SqlString = string.Empty;
                string lstrCommand = string.Empty;
                string lstrData = string.Empty;               
                // The file starts with a "#" header line carrying the control's title, followed by
                // one "#*command*data" line per selected item. With the box unchecked, only the
                // header is saved.
                fileData.Add("#" + this.Text);

                // The export never opens the serial port; it builds the same payload that the
                // write sends.
                for (int jj = 0; jj < 1; jj++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int Cmdid = 0;
                    switch (jj)
                    {
                        case 0:
                            {
                                if (!ckCTPT.Checked) continue;
                                Cmdid = 500071;
                                // These four lines must stay the same as the write's, so that an
                                // exported file holds the bytes a write would send.
                                string strData1 = ((int)numCT1.Value).ToString("X8");
                                string strData2 = ((int)(numCT2.Value * 10)).ToString("X4");
                                string strData3 = ((int)numPT1.Value).ToString("X8");
                                string strData4 = ((int)(numPT2.Value * 10)).ToString("X4");
                                lstrData = strData1 + strData2 + strData3 + strData4;
                            }
                            break;
                        default:
                            break;
                    }

                    SqlString = "Select * From Command_DLMS Where CmdID={0}";
                    SqlString = string.Format(SqlString, Cmdid);
                    DataTable lTable = database.GetTable(SqlString);
                    if (lTable.Rows.Count == 0)
                    {
                        continue;
                    }

                    // The same DataType column as the write selects the packing here.
                    int lDatatype = Convert.ToInt16(lTable.Rows[0]["DataType"].ToString());
                    SqlString = lTable.Rows[0]["Obis"].ToString();
                    SqlString = formatData.OBISToString(SqlString);
                    lstrCommand = lTable.Rows[0]["ClassID"].ToString() + SqlString + lTable.Rows[0]["Attribute"].ToString();

                    // Packs lstrData in place, so the line below carries the wrapped form, not the
                    // raw 24 digits.
                    lstrData = formatData.PackDlmsFormatData(lstrData, lDatatype);
                    // Each line holds the full command string, then a star, then the packed data,
                    // with "#*" in front.
                    fileData.Add("#*" + lstrCommand + "*" + lstrData);
                }

                // Only reached once every line is built, so an exception above leaves Save
                // uncalled.
                CfgFile saveFile = new CfgFile();
                saveFile.Save(fileData);
            }
            finally
            {
                // Nothing else needs undoing here, because the export never touched the port or
                // the buttons.
                Cursor = Cursors.Default;
            }
        }
        #region DESIGN

        /// <summary>
        /// Releases the components container if it was ever assigned, then lets the base control
        /// free the child controls.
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
        /// Builds the layout and sets the spin box ranges that the handlers depend on: CT primary 1
        /// to 2000, CT secondary 1 to 500, PT primary 0 to 1000000 and PT secondary 0 to 5000, with
        /// one decimal place on both secondaries.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.ckCTPT = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.numPT2 = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.numPT1 = new System.Windows.Forms.NumericUpDown();
            this.lbPT = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numCT2 = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.numCT1 = new System.Windows.Forms.NumericUpDown();
            this.lbCT = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPT2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPT1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCT2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCT1)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.ckCTPT);
            this.gbMeterPara.Controls.Add(this.label7);
            this.gbMeterPara.Controls.Add(this.label6);
            this.gbMeterPara.Controls.Add(this.label3);
            this.gbMeterPara.Controls.Add(this.numPT2);
            this.gbMeterPara.Controls.Add(this.label4);
            this.gbMeterPara.Controls.Add(this.numPT1);
            this.gbMeterPara.Controls.Add(this.lbPT);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.numCT2);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.numCT1);
            this.gbMeterPara.Controls.Add(this.lbCT);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 49);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(769, 474);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // ckCTPT
            // 
            this.ckCTPT.AutoSize = true;
            this.ckCTPT.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckCTPT.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.ckCTPT.Location = new System.Drawing.Point(12, 3);
            this.ckCTPT.Name = "ckCTPT";
            this.ckCTPT.Size = new System.Drawing.Size(59, 16);
            this.ckCTPT.TabIndex = 85;
            this.ckCTPT.Text = "CT/PT";
            this.ckCTPT.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(157, 73);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(17, 22);
            this.label7.TabIndex = 84;
            this.label7.Text = ":";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(157, 41);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 22);
            this.label6.TabIndex = 83;
            this.label6.Text = ":";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(264, 78);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 82;
            this.label3.Text = "V";
            // 
            // numPT2
            // 
            this.numPT2.DecimalPlaces = 1;
            this.numPT2.Location = new System.Drawing.Point(184, 74);
            this.numPT2.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.numPT2.Name = "numPT2";
            this.numPT2.Size = new System.Drawing.Size(75, 21);
            this.numPT2.TabIndex = 81;
            this.numPT2.Value = new decimal(new int[] {
            58,
            0,
            0,
            0});
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(139, 78);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 12);
            this.label4.TabIndex = 80;
            this.label4.Text = "V";
            // 
            // numPT1
            // 
            this.numPT1.Location = new System.Drawing.Point(60, 74);
            this.numPT1.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numPT1.Name = "numPT1";
            this.numPT1.Size = new System.Drawing.Size(75, 21);
            this.numPT1.TabIndex = 79;
            this.numPT1.Value = new decimal(new int[] {
            58,
            0,
            0,
            0});
            // 
            // lbPT
            // 
            this.lbPT.AutoSize = true;
            this.lbPT.Location = new System.Drawing.Point(25, 78);
            this.lbPT.Name = "lbPT";
            this.lbPT.Size = new System.Drawing.Size(17, 12);
            this.lbPT.TabIndex = 78;
            this.lbPT.Text = "PT";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(264, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 12);
            this.label2.TabIndex = 77;
            this.label2.Text = "A";
            // 
            // numCT2
            // 
            this.numCT2.DecimalPlaces = 1;
            this.numCT2.Location = new System.Drawing.Point(184, 42);
            this.numCT2.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numCT2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCT2.Name = "numCT2";
            this.numCT2.Size = new System.Drawing.Size(75, 21);
            this.numCT2.TabIndex = 76;
            this.numCT2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(139, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 75;
            this.label1.Text = "A";
            // 
            // numCT1
            // 
            this.numCT1.Location = new System.Drawing.Point(60, 42);
            this.numCT1.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numCT1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCT1.Name = "numCT1";
            this.numCT1.Size = new System.Drawing.Size(75, 21);
            this.numCT1.TabIndex = 74;
            this.numCT1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lbCT
            // 
            this.lbCT.AutoSize = true;
            this.lbCT.Location = new System.Drawing.Point(25, 46);
            this.lbCT.Name = "lbCT";
            this.lbCT.Size = new System.Drawing.Size(17, 12);
            this.lbCT.TabIndex = 73;
            this.lbCT.Text = "CT";
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(769, 49);
            this.panel2.TabIndex = 0;
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(218, 11);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(97, 26);
            this.btnExportCfg.TabIndex = 39;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(115, 12);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(97, 26);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(12, 12);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(97, 26);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(769, 523);
            this.panel1.TabIndex = 2;
            // 
            // CTPT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(769, 523);
            this.Controls.Add(this.panel1);
            this.Name = "CTPT";
            this.Text = "CT/PT";
            this.Load += new System.EventHandler(this.CTPT_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPT2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPT1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCT2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCT1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion DESIGN
    }
}
