/*
 * Reads the attributes of a DLMS association object from a meter over a serial link and shows each
 * result in a read-only text box. The load handler applies fonts and translated labels and selects
 * the first association. The read handler takes port and address settings from sys.cfg and
 * performs a handshake. Then, for each ticked checkbox, it looks up a Command_DLMS row, builds a
 * class-OBIS-attribute command and reads it. The master checkbox ticks or clears the whole group,
 * and export writes a command list through CfgFile. Both loops poll the shared stop flag and log
 * through the owning main form.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Database;
using IniFiles;
using Protocol;

using Main_BRADENOR = PRIRALIO.BRADENOR.Main_BN90001;

namespace PRIRALIO.BRADENOR
{
    public partial class AssociationLN : UserControl
    {
        /// <summary>
        /// Held as a Form and cast back to Main_BRADENOR each time text is written to that form's
        /// log box.
        /// </summary>
        private Form main;
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked at the top of every loop step in the read and export handlers, so setting it
        /// true ends the loop before the next command; the read handler clears it before it starts.
        /// </summary>
        private bool stop = false;
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// The permission flags only set the initial Enabled state; the read handler turns its
        /// button off while it works and on again in its finally block.
        /// </summary>
        public AssociationLN(Main_BRADENOR m,bool canread,bool canwrite)
        {
            InitializeComponent();
            main = m;
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }
        private void GetLocalLanguage()
        {          
            //本级语言化         
            this.Text = lang.GetLanguage("AssociationLN");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");

            //控件语言化
            this.ckAssociationLN.Text = lang.GetLanguage("AssociationLN");
            // Each checkbox label uses the key "SpodesCmd" plus the command id that the read loop
            // sends for that same row, which keeps a label paired with its command.
            this.cbObjectList.Text = lang.GetLanguage("SpodesCmd500170");
            this.cbPartnersID.Text = lang.GetLanguage("SpodesCmd500171");
            this.cbContextName.Text = lang.GetLanguage("SpodesCmd500172");
            this.cbxDLMSContext.Text = lang.GetLanguage("SpodesCmd500173");
            this.cbAuth.Text = lang.GetLanguage("SpodesCmd500174");
            this.cbSecret.Text = lang.GetLanguage("SpodesCmd500175");
            this.cbAssociationStatus.Text = lang.GetLanguage("SpodesCmd500176");
            this.cbSecurity.Text = lang.GetLanguage("SpodesCmd500177");
        }

        /// <summary>
        /// Fonts are applied before translation, and index 0 is selected so the read handler always
        /// finds a valid association index.
        /// </summary>
        private void AssociationLN_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(ini,this);
            this.GetLocalLanguage();
            this.cmbAssociationList.SelectedIndex = 0;
        }

        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles iniFiles = new IniFiles.IniFiles();
            iniFiles.IniFileName = Application.StartupPath + "\\sys.cfg";

            // Missing keys fall back to the defaults shown; these numeric conversions run before
            // the try block, so a non-numeric value is not caught by the handler's catch.
            string port = iniFiles.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(iniFiles.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingtime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(iniFiles.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(iniFiles.ReadStrValue("Config", "LoopNums", "1"));

            this.stop = false;

            // The link is opened for the SPODES protocol, and every command below is sent through
            // this one instance.
            Protocol.Protocol comm = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.SPODES);
            comm.RS485 = Convert.ToBoolean(iniFiles.ReadStrValue("COM", "RS485", "False"));

            string meterno = iniFiles.ReadStrValue("Config", "MeterNo", "");
            string priaddr = iniFiles.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = iniFiles.ReadStrValue("Config", "MeterAddr", "");
            string password = iniFiles.ReadStrValue("Config", "Password", "");
            comm.SetCom(port, baud);
            // Addresses are padded to two digits, so "5" becomes "05" and an empty MeterAddr
            // becomes "00"; longer values pass through unchanged.
            comm.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            comm.Password = password;
            comm.EK = null;
            comm.SleeppingTime = sleeppingtime;
            comm.WaittingTime = waittingtime;

            string ErrorMsg = "";
            FormatData m_fmtData = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake the error is logged in red and shown translated, and the
                // method returns; the finally block still resets the meter and closes the port.
                if (!comm.ShakingHand(ref ErrorMsg))
                {
                    (main as Main_BRADENOR).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + comm.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ErrorMsg));
                    return;
                }
                (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string sql = string.Empty;
                string cmd = string.Empty;
                // Each of the eight steps ties one checkbox, one command id and, in the second
                // switch, one text box together; an unticked box skips its step.
                for (int i = 0; i < 8; i++)
                {
                    // This lets the form repaint and handle clicks between meter reads, which is
                    // the only point where the stop flag can change during the loop.
                    Application.DoEvents();
                    if (this.stop)
                        break;
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (this.cbObjectList.Checked == false)
                                continue;
                            cmdid = 500170;
                            (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, this.cbObjectList.Text + "......");
                            break;
                        case 1:
                            if (this.cbPartnersID.Checked == false)
                                continue;
                            cmdid = 500171;
                            (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, this.cbPartnersID.Text + "......");
                            break;
                        case 2:
                            if (this.cbContextName.Checked == false)
                                continue;
                            cmdid = 500172;
                            (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, this.cbContextName.Text + "......");
                            break;
                        case 3:
                            if (this.cbxDLMSContext.Checked == false)
                                continue;
                            cmdid = 500173;
                            (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, this.cbxDLMSContext.Text + "......");
                            break;
                        case 4:
                            if (this.cbAuth.Checked == false)
                                continue;
                            cmdid = 500174;
                            (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, this.cbAuth.Text + "......");
                            break;
                        case 5:
                            if (this.cbSecret.Checked == false)
                                continue;
                            cmdid = 500175;
                            (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, this.cbSecret.Text + "......");
                            break;
                        case 6:
                            if (this.cbAssociationStatus.Checked == false)
                                continue;
                            cmdid = 500176;
                            (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, this.cbAssociationStatus.Text + "......");
                            break;
                        case 7:
                            if (this.cbSecurity.Checked == false)
                                continue;
                            cmdid = 500177;
                            (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, this.cbSecurity.Text + "......");
                            break;
                    }
                    //命令格式
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    // A command id with no row in Command_DLMS is skipped silently, leaving the
                    // "......" log line without a result.
                    sql = string.Format(sql, cmdid);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0)
                        continue;
                    string datauints = "";
                    int scaler = 0;
                    // This maps the combo index to the association instance: 0 ("Current
                    // Association") stays 0, and 1 to 4 become 2 to 5. For example, "Association
                    // LN #3" at index 2 gives 3.
                    int index = cmbAssociationList.SelectedIndex;
                    if (index != 0)
                        index += 1;
                    // The instance number replaces the X placeholder in the stored OBIS text
                    // before it is converted.
                    sql = dt.Rows[0]["Obis"].ToString().Replace("X", index.ToString());
                    int datatype = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    sql = m_fmtData.OBISToString(sql);                   
                    // The command sent to the meter is the class id, the converted OBIS code and
                    // the attribute number, joined in that order.
                    cmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    datauints = dt.Rows[0]["DataUnits"].ToString();
                    string classid = dt.Rows[0]["ClassID"].ToString();
                    comm.MeterCmd = cmd;
                    // The reply text is reused in sql; an empty or null reply logs the failure and
                    // moves on, so that box keeps its earlier value.
                    sql = comm.Read();
                    if(sql == "" ||sql == null)
                    {
                        (main as Main_BRADENOR).WriteLogInRichedit(Color.Red,lang.GetLanguage("Failure")+"("+comm.ReturnErrorInfo+")\r");
                        continue;
                    }
                    (main as Main_BRADENOR).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // The same step index that picked the command now picks the text box for its
                    // reply.
                    switch(i)
                    {
                        case 0:
                            tbObjectList.Text = sql;
                            break;
                        case 1:
                            tbPartnersID.Text = sql;
                            break;
                        case 2:
                            tbContextName.Text = sql;
                            break;
                        case 3:
                            tbxDLMSContext.Text = sql;
                            break;
                        case 4:
                            tbAuth.Text = sql;
                            break;
                        case 5:
                            tbSecret.Text = sql;
                            break;
                        case 6:
                            tbAssociationStatus.Text = sql;
                            break;
                        case 7:
                            tbSecurity.Text = sql;
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Whether the reads succeed, fail or stop early, the meter session is reset, the
                // port closed and the cursor and button restored.
                comm.ResetMeter();
                comm.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }
        
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            (main as Main_BRADENOR).WriteLogInRichedit(Color.Red, "\rto be finished.");
        }

        /// <summary>
        /// Builds a list whose first entry is "#" plus the control's text, then adds one
        /// "#*command*value" line per included command and hands the list to CfgFile.Save. There is
        /// no catch here, so errors propagate after the cursor is reset.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData m_fmtData = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList al = new ArrayList();
                string sql = string.Empty;
                string cmd = string.Empty;
                string value = string.Empty;
                al.Add("#" + this.Text);
                // Only one step exists, and it is included only when the master checkbox is
                // ticked.
                for (int i = 0; i < 1; i++)
                {
                    Application.DoEvents();
                    if (this.stop)
                        break;
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (this.ckAssociationLN.Checked == false)
                                continue;
                            cmdid = 500070;
                            break;
                        default:
                            break;
                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, cmdid);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0)
                        continue;
                    int datatype = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    sql = dt.Rows[0]["Obis"].ToString();
                    sql = m_fmtData.OBISToString(sql);
                    // Same class-OBIS-attribute layout as the read command, but with the OBIS text
                    // used as stored, without instance substitution.
                    cmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    // The value is packed according to the row's DataType column before it is
                    // written after the second asterisk.
                    value = m_fmtData.PackDlmsFormatData(value, datatype);
                    al.Add("#*" + cmd + "*" + value);
                }
                CfgFile cfg = new CfgFile();
                cfg.Save(al);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the master state to every visible checkbox in the group, including the master
        /// itself; setting Checked to its current value raises no new CheckedChanged, so this does
        /// not recurse.
        /// </summary>
        private void CkAssociationLN_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in gbMeterPara.Controls)
            {
                CheckBox cb = c as CheckBox;
                if (cb != null && cb.Visible)
                    cb.Checked = ckAssociationLN.Checked;
            }
        }

    }
}
