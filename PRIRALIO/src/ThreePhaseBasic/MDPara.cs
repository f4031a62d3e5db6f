/*
 * Reads, writes and exports a meter's demand interval and slide count over DLMS as a WinForms user
 * control. Read and write each load serial and address settings from sys.cfg, shake hands, look up
 * command 500070 in Command_DLMS, build a ClassID + OBIS + attribute command, and reset the meter
 * and close the port in finally. Export packs the same data into a config file without opening a
 * link. The mode, interval and sub-period boxes drive each other through their change handlers, so
 * the hidden numSlipNumber holds interval / sub-period. Read fills these boxes, and write and
 * export send that count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRALIO.ThreePhaseBasic
{
    /// <summary>   
    /// Summary description for MDPara. 
    /// </summary>  
    public class MDPara : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Owner passed to the constructor. Every log line goes through a cast to
        /// Main_ThreePhaseBasic, so the handlers assume that type.
        /// </summary>
        private System.Windows.Forms.Form main;
        /// <summary>
        /// Looks up display text by key for labels, log words and error dialogs, including the key
        /// a failed handshake returns.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// The read handler declares a local FormatData with the same name, which hides this field
        /// there. Write and export use their own instance named fo.
        /// </summary>
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialogs for a failed handshake or for an interval and count that do not
        /// divide.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        private System.Windows.Forms.CheckBox ckMDPara;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        /// <summary>
        /// Hidden in the layout, with a range of 1 to 60. It holds the slide count that read fills
        /// and that write and export send, and cmbSlide_SelectedIndexChanged keeps it in step.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numSlipNumber;
        private System.Windows.Forms.Label lbSlipNumber;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbMDInterval;
        private System.Windows.Forms.Label lbMDInterval;
        /// <summary>
        /// Cleared at the start of read and write and tested at the top of each loop pass.
        /// Returning from inside the try still runs finally.
        /// </summary>
        private bool stop = false;
        private System.Windows.Forms.Button btnExportCfg;
        /// <summary>
        /// Source of the Command_DLMS rows that map a command id to class, OBIS code, attribute,
        /// scaler, unit, data type and write flag.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private System.Windows.Forms.Label lbMode;
        private System.Windows.Forms.ComboBox cmbMode;
        /// <summary>
        /// Each slideN array lists the divisors of interval N in ascending order, the same lists
        /// cbMDInterval_SelectedIndexChanged builds with its loop. For example, slide15 holds 1, 3,
        /// 5 and 15.
        /// </summary>
        private string[] slide1 = { "1" };
        private string[] slide5 = { "1", "5" };
        private string[] slide10 = { "1", "2", "5", "10" };
        private string[] slide15 = { "1", "3", "5", "15" };
        private string[] slide30 = new string[] { "1", "2", "3", "5", "6", "10", "15", "30" };
        private string[] slide60 = new string[] { "1", "2", "3", "4", "5", "6", "10", "12", "15", "20", "30", "60" };
        /// <summary>
        /// Sub-period in minutes. Its items are replaced whenever the interval changes.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbSlide;
        private System.Windows.Forms.Label label2;

        /// <summary>    
        /// Required designer variable.    
        /// </summary> 
        private System.ComponentModel.IContainer components = null;

        /// <summary>   
        /// Constructor 
        /// </summary>  
        public MDPara(Main_ThreePhaseBasic m, bool canread, bool canwrite)
        {
            // Read and write follow the caller's rights, while export is always enabled.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>  
        /// updata munu  language
        /// </summary>     
        private void GetLocalLanguage()
        {
            // The key MDPara titles both the control and the check box, and export writes this
            // title as its first line.
            this.Text = lang.GetLanguage("MDPara");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            lbMDInterval.Text = lang.GetLanguage("MDInterval");
            lbSlipNumber.Text = lang.GetLanguage("SlideInterval");
            ckMDPara.Text = lang.GetLanguage("MDPara");
            lbMode.Text = lang.GetLanguage("MDMode");
        }

        private void MDPara_Load(object sender, System.EventArgs e)
        {
            GetLocalLanguage();
            // cmbMode is still unselected here, so the interval handler picks the first divisor,
            // giving a count of 1. Selecting Block next disables cmbSlide and sets it to the
            // interval.
            cbMDInterval.SelectedIndex = 0;
            cmbMode.SelectedIndex = 0;
        }

        private void btnReadMeter_Click(object sender, System.EventArgs e)
        {
            // Each click builds a fresh protocol object from sys.cfg, so edits to the file take
            // effect on the next read.
            IniFiles.IniFiles m_MyReadIniFiles = new IniFiles.IniFiles();

            // Link settings come from sys.cfg beside the executable. A non-numeric value makes
            // Convert throw before the try, so the error leaves the handler.
            m_MyReadIniFiles.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            // Missing keys fall back to the defaults given here, such as COM1 at 1200 baud.
            string COMStr = m_MyReadIniFiles.ReadStrValue("COM", "COM", "COM1");
            int iBaudRate = Convert.ToInt32(m_MyReadIniFiles.ReadStrValue("COM", "BaudRate", "1200"));

            int iSleeppingTime = Convert.ToInt32(m_MyReadIniFiles.ReadStrValue("COM", "SleeppingTime", "200"));
            int iWaittingTime = Convert.ToInt32(m_MyReadIniFiles.ReadStrValue("COM", "WaittingTime", "1500"));

            uint iLoopTimes = Convert.ToUInt32(m_MyReadIniFiles.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            // The protocol object is built for DLMS and lives only for this click.
            Protocol.Protocol ProtocolExd = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts only True or False text, in any letter case. Other text
            // throws before the try is entered.
            ProtocolExd.RS485 = Convert.ToBoolean(m_MyReadIniFiles.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = m_MyReadIniFiles.ReadStrValue("Config", "MeterNo", "");
            // The primary address defaults to 17 when sys.cfg has none, and the meter number and
            // password default to empty.
            string PriAddr = m_MyReadIniFiles.ReadStrValue("Config", "PriAddr", "17");
            string SecondAddr = m_MyReadIniFiles.ReadStrValue("Config", "MeterAddr", "");
            string password = m_MyReadIniFiles.ReadStrValue("Config", "Password", "");
            ProtocolExd.SetCom(COMStr, iBaudRate);
            // Addresses are left-padded to two characters, for example "1" becomes "01".
            ProtocolExd.SetPara(PriAddr.PadLeft(2, '0'), SecondAddr.PadLeft(2, '0'), MeterNo);
            ProtocolExd.Password = password;
            ProtocolExd.EK = null;
            // The sleep and wait times default to 200 and 1500 and are passed to the protocol
            // unchanged.
            ProtocolExd.SleeppingTime = iSleeppingTime;
            ProtocolExd.WaittingTime = iWaittingTime;
            string com = "";
            FormatData format = new FormatData();
            try
            {
                // The button stays disabled until finally, so clicks pumped by DoEvents inside the
                // loop cannot start a second read on the same port.
                btnReadMeter.Enabled = false;
                Cursor = System.Windows.Forms.Cursors.WaitCursor;
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure, com holds a language key for the error dialog. The return still runs
                // finally.
                if (!ProtocolExd.ShakingHand(ref com))
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure")
                        + "(" + ProtocolExd.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(com));
                    return;
                }
                else
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                string szCmd = string.Empty;
                string strtemp = string.Empty;
                // Only slot 0 exists. Each parameter needs its own case, and the loop bound must
                // cover it.
                for (int i = 0; i < 1; i++)
                {
                    // Pumps pending window messages so the log repaints before each meter
                    // exchange.
                    Application.DoEvents();
                    if (stop) return;
                    // Stays 0 for any slot without a case, which would then query command id 0.
                    int Cmdid = 0;
                    #region   //readData in Normal priority;
                    switch (i)
                    {
                        case 0:
                            // With the box unchecked, nothing is read, but the handshake has
                            // already run and finally still resets the meter.
                            if (ckMDPara.Checked == false) continue;
                            // Command id of the demand parameter row in Command_DLMS. Write and
                            // export use the same id.
                            Cmdid = 500070;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckMDPara.Text + "......");
                            break;
                        default:
                            break;
                    }
                    #endregion
                    szCmd = "Select * From Command_DLMS Where CmdID={0}";
                    // The id is an int, so the formatted query holds only digits in its WHERE
                    // clause.
                    szCmd = string.Format(szCmd, Cmdid);
                    DataTable dtTemp = database.GetTable(szCmd);
                    // A command id with no row in Command_DLMS skips the step silently.
                    if (dtTemp.Rows.Count == 0) continue;
                    string unit = "";
                    int scaler = 0;
                    szCmd = dtTemp.Rows[0]["Obis"].ToString();
                    int iCmdID = Convert.ToInt32(dtTemp.Rows[0]["CmdID"].ToString());
                    // OBISToString turns the stored OBIS text into the form joined into the meter
                    // command. Write converts the dotted operator code the same way.
                    szCmd = format.OBISToString(szCmd);
                    // The meter command is ClassID + OBIS hex + attribute.
                    strtemp = dtTemp.Rows[0]["ClassID"].ToString() + szCmd + dtTemp.Rows[0]["Attribute"].ToString();
                    // These defaults from the table row hold only when the scaler_unit read is not
                    // done.
                    scaler = Convert.ToInt16(dtTemp.Rows[0]["scaler"].ToString());
                    unit = dtTemp.Rows[0]["DataUnits"].ToString();
                    string classid = dtTemp.Rows[0]["ClassID"].ToString();
                    // For classes 0003 and 0004, reading the value attribute 0200 first needs
                    // scaler_unit (attribute 0300) for the same object. If that read fails, the
                    // value read is skipped.
                    if ((classid == "0003" || classid == "0004") && dtTemp.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        // Same class and OBIS object, but with attribute 0300 in place of the
                        // value attribute.
                        string scalerselector = dtTemp.Rows[0]["ClassID"].ToString() + szCmd + "0300";
                        ProtocolExd.MeterCmd = scalerselector;
                        szCmd = ProtocolExd.Read();

                        // A null or empty reply counts as a failed read.
                        if (szCmd == "" || szCmd == null)
                        {
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ProtocolExd.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        // The decoded reply is comma-separated. The first field is the scaler, and
                        // the second is the unit code that GetDlmsUnit turns into text.
                        szCmd = format.GetDetailData_DLMS(szCmd);
                        string[] arrTemp = szCmd.Split(',');
                        scaler = Convert.ToInt16(arrTemp[0]);
                        unit = format.GetDlmsUnit(Convert.ToByte(arrTemp[1]));
                    }
                    // MeterCmd must be set back to the value command here, because the scaler_unit
                    // read above replaced it.
                    ProtocolExd.MeterCmd = strtemp;
                    szCmd = ProtocolExd.Read();
                    // Same empty-reply test as the scaler read. A failure is only logged, and the
                    // boxes keep their values.
                    if (szCmd == "" || szCmd == null)
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ProtocolExd.ReturnErrorInfo + ")\r");
                    }
                    else
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        #region  handRead,show dlms data
                        switch (i)
                        {
                            case 0:
                               // Characters 4–7 of the reply are read as two hex bytes: the
                               // interval in minutes, then the slide count. For example, "0F" and
                               // "03" give 15 and 3. An interval missing from cbMDInterval's list
                               // gives IndexOf -1, so the boxes are left as they were and an
                               // error is shown. Setting the index
                               // also fires cbMDInterval_SelectedIndexChanged, which rebuilds the
                               // cmbSlide divisors.
                               int intervalIndex = cbMDInterval.Items.IndexOf(Convert.ToInt16(szCmd.Substring(4, 2), 16).ToString());
                               if (intervalIndex < 0)
                               {
                                   dlg.ErrorDlg(lang.GetLanguage("MDIntervalAndNumberError"));
                                   break;
                               }
                               // numSlipNumber is set on the next line, after this one, because
                               // the handlers fired here overwrite it from the old cmbSlide
                               // choice.
                               cbMDInterval.SelectedIndex= intervalIndex;
                               // numSlipNumber only accepts 1 to 60. A zero or larger byte throws
                               // here, so the division below never divides by zero.
                               numSlipNumber.Value = Convert.ToInt16(szCmd.Substring(6, 2), 16);
                               // Any slide count other than 1 is shown as Slide mode.
                               if (numSlipNumber.Value != 1) cmbMode.SelectedIndex = 1;
                               else cmbMode.SelectedIndex = 0;
                               // This shows the sub-period as interval / count, for example 15 / 3
                               // = "5". Selecting it fires cmbSlide_SelectedIndexChanged, which
                               // sets the count again from the two boxes.
                               cmbSlide.Text = (int.Parse(cbMDInterval.Text) / (int)numSlipNumber.Value).ToString();
                               break;
                            default:
                                break;
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // Read errors go to a message box, while write errors only go to the log.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // This runs after every exit, including a failed handshake and exceptions, so the
                // port is always closed.
                ProtocolExd.ResetMeter();
                ProtocolExd.CloseCom();
                // Restores the cursor and re-enables the button on every exit path.
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        private void btnWriteMeter_Click(object sender, System.EventArgs e)
        {
            // cbMDInterval holds only numeric items, so this parse succeeds once an item is
            // selected. The hidden count is used as it stands, already derived from the boxes.
            int minInterval = Convert.ToInt16(cbMDInterval.Text);
            int slideNum = (int)numSlipNumber.Value;
            // The interval must be a whole multiple of the slide count. For example, 15 and 3 pass
            // with a 5-minute sub-period, and 15 and 4 are rejected. numSlipNumber's minimum of 1
            // keeps the modulo from dividing by zero.
            if (minInterval < slideNum || minInterval % slideNum != 0)
            {
                dlg.ErrorDlg(lang.GetLanguage("MDIntervalAndNumberError"));
                return;
            }
            // The link setup below matches the read handler: the same sys.cfg keys, defaults and
            // address padding.
            IniFiles.IniFiles m_MyReadIniFiles = new IniFiles.IniFiles();

            m_MyReadIniFiles.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string COMStr = m_MyReadIniFiles.ReadStrValue("COM", "COM", "COM1");
            int iBaudRate = Convert.ToInt32(m_MyReadIniFiles.ReadStrValue("COM", "BaudRate", "1200"));

            int iSleeppingTime = Convert.ToInt32(m_MyReadIniFiles.ReadStrValue("COM", "SleeppingTime", "200"));
            int iWaittingTime = Convert.ToInt32(m_MyReadIniFiles.ReadStrValue("COM", "WaittingTime", "1500"));

            uint iLoopTimes = Convert.ToUInt32(m_MyReadIniFiles.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;

            Protocol.Protocol ProtocolExd = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            ProtocolExd.RS485 = Convert.ToBoolean(m_MyReadIniFiles.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = m_MyReadIniFiles.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = m_MyReadIniFiles.ReadStrValue("Config", "PriAddr", "17");
            string SecondAddr = m_MyReadIniFiles.ReadStrValue("Config", "MeterAddr", "");
            string password = m_MyReadIniFiles.ReadStrValue("Config", "Password", "");
            ProtocolExd.SetCom(COMStr, iBaudRate);
            ProtocolExd.SetPara(PriAddr.PadLeft(2, '0'), SecondAddr.PadLeft(2, '0'), MeterNo);
            ProtocolExd.Password = password;
            ProtocolExd.EK = null;
            ProtocolExd.SleeppingTime = iSleeppingTime;
            ProtocolExd.WaittingTime = iWaittingTime;
            string com = "";
            FormatData fo = new FormatData();
            try
            {
                // Disabled until finally, so a second write cannot start while DoEvents runs
                // inside the loop.
                btnWriteMeter.Enabled = false;
                Cursor = System.Windows.Forms.Cursors.WaitCursor;
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!ProtocolExd.ShakingHand(ref com))
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure")
                        + "(" + ProtocolExd.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(com));
                    return;
                }
                else
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                string szCmd = string.Empty;
                string MeterCmd = string.Empty;
                string WriteData = string.Empty;
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int Cmdid = 0;
                    #region   //writeData in priority loop;
                    switch (i)
                    {
                        case 0:
                            // An unchecked box skips only the parameter write. The operator write
                            // after the loop still runs.
                            if (ckMDPara.Checked == false) continue;
                            Cmdid = 500070;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckMDPara.Text + "......");
                            // Two hex bytes, interval then count, the same layout the read
                            // decodes. For example, 15 and 3 give "0F03". Both values are 60 or
                            // less, so each fits in two digits.
                            WriteData = minInterval.ToString("X2") + slideNum.ToString("X2");
                            break;
                        default:
                            break;
                    }
                    #endregion
                    szCmd = "Select * From Command_DLMS Where CmdID={0}";
                    szCmd = string.Format(szCmd, Cmdid);
                    DataTable dtTemp = database.GetTable(szCmd);
                    if (dtTemp.Rows.Count == 0) continue;
                    // DataType from the row tells PackDlmsFormatData how to encode the hex text,
                    // so the same value packs differently under another type.
                    int DataType = Convert.ToInt16(dtTemp.Rows[0]["DataType"].ToString());
                    szCmd = dtTemp.Rows[0]["Obis"].ToString();
                    szCmd = fo.OBISToString(szCmd);
                    MeterCmd = dtTemp.Rows[0]["ClassID"].ToString() + szCmd + dtTemp.Rows[0]["Attribute"].ToString();
                    // Write_YN from the table selects write or action for this command.
                    ProtocolExd.WriteOrAction = Convert.ToInt16(dtTemp.Rows[0]["Write_YN"].ToString());
                    ProtocolExd.MeterCmd = MeterCmd;
                    // WriteData must be filled by case 0 before this point, holding two hex bytes
                    // such as 0F03.
                    ProtocolExd.WriteData = fo.PackDlmsFormatData(WriteData, DataType);

                    // A failed write is logged and the loop moves on. It does not prevent the
                    // operator write below.
                    if (!ProtocolExd.Write())
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure")
                            + "(" + ProtocolExd.ReturnErrorInfo + ")\r");
                    }
                    else ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                #region   //write the operator
                // The operator name from sys.cfg is written as ASCII hex with data type 9. This
                // runs even when the box is unchecked or the parameter write failed.
                string op = m_MyReadIniFiles.ReadStrValue("Config", "Operator", "");
                ProtocolExd.WriteOrAction = 1;
                // Class 0001, the OBIS code 0.0.96.1.3.255 converted like the table codes, and
                // attribute 0200.
                ProtocolExd.MeterCmd = "0001" + fo.OBISToString("0.0.96.1.3.255") + "0200";
                ProtocolExd.WriteData = fo.PackDlmsFormatData(fo.AscToStrHex(op), 9);
                bool bRet = ProtocolExd.Write();
                #endregion
            }
            catch (Exception ex)
            {
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }
            finally
            {
                // Runs after the early return from a failed handshake too, so the meter is reset
                // and the port closed on every path.
                ProtocolExd.ResetMeter();
                ProtocolExd.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Same check as the write, but no serial link is opened. An unchecked box leaves only the
        /// "#" title line in the file.
        /// </summary>
        private void btnExportCfg_Click(object sender, System.EventArgs e)
        {
            // Validates the same pair as write. Unlike read and write, export does not clear stop
            // before its loop.
            int minInterval = Convert.ToInt16(cbMDInterval.Text);
            int slideNum = (int)numSlipNumber.Value;
            if (minInterval < slideNum || minInterval % slideNum != 0)
            {
                dlg.ErrorDlg(lang.GetLanguage("MDIntervalAndNumberError"));
                return;
            }

            FormatData fo = new FormatData();
            try
            {
                Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Lines are collected in order and handed to CfgFile.Save in one call.
                System.Collections.ArrayList saveData = new System.Collections.ArrayList();
                string szCmd = string.Empty;
                string MeterCmd = string.Empty;
                string WriteData = string.Empty;
                // The first line is "#" plus the translated control title.
                saveData.Add("#" + this.Text);
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int Cmdid = 0;
                    #region   //writeData in priority loop;
                    switch (i)
                    {
                        case 0:
                            if (ckMDPara.Checked == false) continue;
                            Cmdid = 500070;
                            // Same two-byte hex as the write. For example, 60 and 4 give 3C04.
                            WriteData = minInterval.ToString("X2") + slideNum.ToString("X2");
                            break;
                        default:
                            break;
                    }
                    #endregion
                    szCmd = "Select * From Command_DLMS Where CmdID={0}";
                    szCmd = string.Format(szCmd, Cmdid);
                    DataTable dtTemp = database.GetTable(szCmd);
                    if (dtTemp.Rows.Count == 0) continue;
                    int DataType = Convert.ToInt16(dtTemp.Rows[0]["DataType"].ToString());
                    szCmd = dtTemp.Rows[0]["Obis"].ToString();
                    szCmd = fo.OBISToString(szCmd);
                    MeterCmd = dtTemp.Rows[0]["ClassID"].ToString() + szCmd + dtTemp.Rows[0]["Attribute"].ToString();

                    // WriteData is replaced by its packed form. The saved line reads "#*" + meter
                    // command + "*" + packed data.
                    WriteData = fo.PackDlmsFormatData(WriteData, DataType);
                    saveData.Add("#*" + MeterCmd + "*" + WriteData);
                }
                // Save receives the list only after the loop, so nothing is saved if a row lookup
                // or the packing throws.
                CfgFile cfg = new CfgFile();
                cfg.Save(saveData);
            }
            finally
            {
                // There is no catch, so database or file errors reach the caller after the cursor
                // is restored.
                Cursor = Cursors.Default;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The null check lets Dispose run when no component container was created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>    
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary> 
        private void InitializeComponent()
        {
            this.ckMDPara = new System.Windows.Forms.CheckBox();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.numSlipNumber = new System.Windows.Forms.NumericUpDown();
            this.lbSlipNumber = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbMDInterval = new System.Windows.Forms.ComboBox();
            this.lbMDInterval = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.lbMode = new System.Windows.Forms.Label();
            this.cmbMode = new System.Windows.Forms.ComboBox();
            this.cmbSlide = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSlipNumber)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckMDPara
            // 
            this.ckMDPara.AutoSize = true;
            this.ckMDPara.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckMDPara.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.ckMDPara.Location = new System.Drawing.Point(14, 4);
            this.ckMDPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckMDPara.Name = "ckMDPara";
            this.ckMDPara.Size = new System.Drawing.Size(76, 16);
            this.ckMDPara.TabIndex = 85;
            this.ckMDPara.Text = "需量参数";
            this.ckMDPara.UseVisualStyleBackColor = true;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.lbMode);
            this.gbMeterPara.Controls.Add(this.cmbMode);
            this.gbMeterPara.Controls.Add(this.numSlipNumber);
            this.gbMeterPara.Controls.Add(this.lbSlipNumber);
            this.gbMeterPara.Controls.Add(this.label2);
            this.gbMeterPara.Controls.Add(this.label1);
            this.gbMeterPara.Controls.Add(this.cmbSlide);
            this.gbMeterPara.Controls.Add(this.cbMDInterval);
            this.gbMeterPara.Controls.Add(this.lbMDInterval);
            this.gbMeterPara.Controls.Add(this.ckMDPara);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(709, 547);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // numSlipNumber
            // 
            this.numSlipNumber.Location = new System.Drawing.Point(427, 136);
            this.numSlipNumber.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numSlipNumber.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numSlipNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numSlipNumber.Name = "numSlipNumber";
            this.numSlipNumber.Size = new System.Drawing.Size(112, 23);
            this.numSlipNumber.TabIndex = 90;
            this.numSlipNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numSlipNumber.Visible = false;
            // 
            // lbSlipNumber
            // 
            this.lbSlipNumber.AutoSize = true;
            this.lbSlipNumber.Location = new System.Drawing.Point(46, 138);
            this.lbSlipNumber.Name = "lbSlipNumber";
            this.lbSlipNumber.Size = new System.Drawing.Size(56, 17);
            this.lbSlipNumber.TabIndex = 89;
            this.lbSlipNumber.Text = "滑差个数";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(352, 93);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 17);
            this.label1.TabIndex = 88;
            this.label1.Text = "min.";
            // 
            // cbMDInterval
            // 
            this.cbMDInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMDInterval.FormattingEnabled = true;
            this.cbMDInterval.Items.AddRange(new object[] {
            "1",
            "5",
            "10",
            "15",
            "30",
            "60"});
            this.cbMDInterval.Location = new System.Drawing.Point(233, 89);
            this.cbMDInterval.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbMDInterval.Name = "cbMDInterval";
            this.cbMDInterval.Size = new System.Drawing.Size(111, 25);
            this.cbMDInterval.TabIndex = 87;
            this.cbMDInterval.SelectedIndexChanged += new System.EventHandler(this.cbMDInterval_SelectedIndexChanged);
            // 
            // lbMDInterval
            // 
            this.lbMDInterval.AutoSize = true;
            this.lbMDInterval.Location = new System.Drawing.Point(46, 93);
            this.lbMDInterval.Name = "lbMDInterval";
            this.lbMDInterval.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbMDInterval.Size = new System.Drawing.Size(56, 17);
            this.lbMDInterval.TabIndex = 86;
            this.lbMDInterval.Text = "需量周期";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(709, 602);
            this.panel1.TabIndex = 3;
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
            this.panel2.Size = new System.Drawing.Size(709, 55);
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
            this.btnExportCfg.TabIndex = 42;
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
            // lbMode
            // 
            this.lbMode.AutoSize = true;
            this.lbMode.Location = new System.Drawing.Point(46, 47);
            this.lbMode.Name = "lbMode";
            this.lbMode.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbMode.Size = new System.Drawing.Size(56, 17);
            this.lbMode.TabIndex = 91;
            this.lbMode.Text = "需量方式";
            // 
            // cmbMode
            // 
            this.cmbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMode.FormattingEnabled = true;
            this.cmbMode.Items.AddRange(new object[] {
            "Block",
            "Slide"});
            this.cmbMode.Location = new System.Drawing.Point(233, 44);
            this.cmbMode.Name = "cmbMode";
            this.cmbMode.Size = new System.Drawing.Size(111, 25);
            this.cmbMode.TabIndex = 92;
            this.cmbMode.SelectedIndexChanged += new System.EventHandler(this.cmbMode_SelectedIndexChanged);
            // 
            // cmbSlide
            // 
            this.cmbSlide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSlide.FormattingEnabled = true;
            this.cmbSlide.Items.AddRange(new object[] {
            "1",
            "5",
            "10",
            "15",
            "30",
            "60"});
            this.cmbSlide.Location = new System.Drawing.Point(233, 135);
            this.cmbSlide.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbSlide.Name = "cmbSlide";
            this.cmbSlide.Size = new System.Drawing.Size(111, 25);
            this.cmbSlide.TabIndex = 87;
            this.cmbSlide.SelectedIndexChanged += new System.EventHandler(this.cmbSlide_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(352, 138);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 17);
            this.label2.TabIndex = 88;
            this.label2.Text = "min.";
            // 
            // MDPara
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MDPara";
            this.Size = new System.Drawing.Size(709, 602);
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSlipNumber)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// In Block the sub-period equals the interval, so the cmbSlide handler sets the count to
        /// 1. In Slide the user chooses the sub-period.
        /// </summary>
        private void cmbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 is Slide and 0 is Block, following the item order set in the designer.
            if (cmbMode.SelectedIndex == 1)
            {
                cmbSlide.Enabled = true;
            }
            else
            {
                cmbSlide.Enabled = false;
                // Setting Text on a drop-down list selects the matching item and fires
                // cmbSlide_SelectedIndexChanged. The interval is always one of its own divisors,
                // so a match exists. For example, interval 15 gives sub-period 15 and count 15 /
                // 15 = 1.
                cmbSlide.Text = cbMDInterval.Text;
            }
        }

        /// <summary>
        /// The list holds every divisor of the interval. For example, 30 gives 1, 2, 3, 5, 6, 10,
        /// 15 and 30, so every choice divides evenly.
        /// </summary>
        private void cbMDInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list must be rebuilt before a sub-period is chosen, because a divisor of the old
            // interval may not divide the new one. For example, 10 divides 30 but not 15.
            cmbSlide.Items.Clear();
            int interval=int.Parse(cbMDInterval.Text);
            // Trial division from 1 up to the interval, at most 60 passes for the largest item.
            for (int i = 1; i <= interval; i++)
            {
                if (interval % i == 0)
                    cmbSlide.Items.Add(i.ToString());
            }
            // Block selects the interval itself. Slide selects 1, which makes the count equal to
            // the interval.
            if (cmbMode.SelectedIndex == 0) cmbSlide.Text = cbMDInterval.Text;
            else cmbSlide.SelectedIndex = 0;
        }

        /// <summary>
        /// Derives the count from the two boxes. The sub-period is always a divisor of the
        /// interval, so the integer division is exact and the result stays within 1 to 60.
        /// </summary>
        private void cmbSlide_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Count = interval / sub-period, for example 60 / 15 = 4.
                numSlipNumber.Value = int.Parse(cbMDInterval.Text) / int.Parse(cmbSlide.Text);
            }
            catch (Exception)
            {
                // When either box has no text, for example just after Items.Clear, the parse
                // throws and the count falls back to 1.
                numSlipNumber.Value = 1;
            }
        }
    }
}
