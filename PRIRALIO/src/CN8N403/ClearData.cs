/*
 * Runs a clear operation on a meter over a serial link, using the DLMS protocol class. The user
 * ticks the clear options, and the write button reads port, timing and address settings from
 * sys.cfg, then shakes hands once. For each ticked option it looks up a command row by ID in the
 * Command_DLMS table and builds the request from that row. It then writes the request and logs
 * each result to the owning Main_CN8N403 form. Loading the control applies font settings and
 * localized captions.
 */
using System;
using System.Data;
using System.Drawing;
using System.Security;
using System.Windows.Forms;
using PRIRALIO.Properties;

namespace PRIRALIO.CN8N403
{
    public partial class ClearData : UserControl
    {

        /// <summary>
        /// Held as a Form but cast back to Main_CN8N403 for every log call, so it must be the form
        /// passed to the constructor.
        /// </summary>
        Form main;
        System.Data.DataTable tabMeterCmdGroup = new DataTable();
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        Language lang = new Language();

        /// <summary>
        /// Checked between commands so a run can end early; reset to false at the start of every
        /// click.
        /// </summary>
        private bool stop = false;
        MyDlg dlg = new MyDlg();
        private FormatData formatdata = new FormatData();


        public ClearData(Main_CN8N403 m,bool canwrite)
        {
            InitializeComponent();
            main = m;          
            // The caller's write permission only sets the button's starting state; the finally
            // block in the click handler turns it back on after each run.
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Copies the master box's state to every visible checkbox in the group, including itself.
        /// Hidden boxes are skipped, so the energy box, which the designer hides, is not toggled by
        /// this box.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in gbMeterPara.Controls)
            {
                CheckBox temp = c as CheckBox;
                if (temp != null && temp.Visible)
                    temp.Checked = ckAll.Checked;
            }
        }

        private void MeterPara_Load(object sender, EventArgs e)
        {
            
            IniFiles.IniFiles cfgini = new IniFiles.IniFiles();
            cfgini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(cfgini, this);
            GetLocalLanguage();

        }

        /// <summary>
        /// Captions come from language keys, so the checkbox labels also serve as the log text for
        /// each command.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ClearData");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckAll.Text = lang.GetLanguage("ClearData");
            ckClearEvent.Text = lang.GetLanguage("DlmsCmd900012");
            ckClearAll.Text = lang.GetLanguage("DlmsCmd900015");
            ckClearEnergy.Text = lang.GetLanguage("DlmsCmd900013");
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8) e.Handled = false;
        }

        /// <summary>
        /// Config values are parsed before the try block. A non-numeric entry throws there, before
        /// the handshake and before the cleanup in finally is set up.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles cfgini = new IniFiles.IniFiles();
            cfgini.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            string COM = cfgini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(cfgini.ReadStrValue("COM", "BaudRate", "1200"));

            //读取睡眠时间
            int sleeppingtime = Convert.ToInt32(cfgini.ReadStrValue("COM", "SleeppingTime", "200"));
            //读取等待时间
            int WaittingTime = Convert.ToInt32(cfgini.ReadStrValue("COM", "WaittingTime", "1500"));
            //读取循环次数
            uint LoopNums = Convert.ToUInt32(cfgini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol myProtocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            myProtocol.RS485 = Convert.ToBoolean(cfgini.ReadStrValue("COM", "RS485", "False"));
            //setup param
            //读取表号
            string MeterNo = cfgini.ReadStrValue("Config", "MeterNo", "");
            //读取主站地址
            string PriAddr = cfgini.ReadStrValue("Config", "PriAddr", "17");
            //读取从站地址
            string MeterAddr = cfgini.ReadStrValue("Config", "MeterAddr", "");
            //读取通信密码
            string PassWord = cfgini.ReadStrValue("Config", "Password", "");


            //set para          
            myProtocol.SetCom(COM, BaudRate);
            // Pads the addresses to at least two characters, e.g. "5" becomes "05"; longer values
            // are left as they are.
            myProtocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);


            myProtocol.Password = PassWord;
            myProtocol.HLSkey = null;

            myProtocol.SleeppingTime = sleeppingtime;
            myProtocol.WaittingTime = WaittingTime;

            string retStr = "";
            

            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabled for the whole run because DoEvents below keeps the UI live and could
                // otherwise start a second click.
                btnWriteMeter.Enabled = false;
                ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                //1、握手
                if (!myProtocol.ShakingHand(ref retStr))
                {
                    ((Main_CN8N403)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + myProtocol.ReturnErrorInfo + ")\r");
                    // The handshake's return string is used as a language key for the error
                    // dialog; returning here still runs the finally block.
                    dlg.ErrorDlg(lang.GetLanguage(retStr));
                    return;
                }
                ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                //2、写数据

                String strSql = string.Empty;
                String cmd = string.Empty;
                String cmdValue = string.Empty;
                // Fixed order: event clear (0), energy clear (1), then full clear (2). Unticked
                // options are skipped with continue, so zero ticked boxes means only the handshake
                // and reset happen.
                for (int i = 0; i < 3; i++)
                {
                    Application.DoEvents();
                    if (stop) return;

                    int cmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckClearEvent.Checked) continue;
                            cmdID = 900012;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckClearEvent.Text + "......");
                            cmdValue = "00";
                            break;
                        case 1:
                            if (!ckClearEnergy.Checked) continue;
                            cmdID = 900013;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckClearEnergy.Text + "......");
                            cmdValue = "00";
                            break;
                        case 2:
                            if (!ckClearAll.Checked) continue;
                            cmdID = 900015;
                            ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, ckClearAll.Text + "......");
                            cmdValue = "00";
                            break;
                        default:
                            break;
                    }

                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, cmdID);
                    DataTable CommandTable = database.GetTable(strSql);
                    // A command ID with no table row is skipped silently, without a log line
                    // ending.
                    if (CommandTable.Rows.Count == 0)
                    {
                        continue;
                    }
                    int dataType = Convert.ToInt16(CommandTable.Rows[0]["DataType"].ToString());
                    strSql = CommandTable.Rows[0]["Obis"].ToString();
                    // Turns the dotted decimal OBIS text into hex, two digits per part, e.g.
                    // "1.0.99.98.0.255" gives "0100636200FF". A part above 255 or one that is not
                    // a number throws from Convert.ToByte.
                    string[] id_temp = strSql.Split('.');
                    strSql = "";
                    for (int i1 = 0; i1 < id_temp.Length; i1++)
                        strSql += System.Convert.ToByte(id_temp[i1]).ToString("X2");
                    // The request is plain string concatenation: ClassID text, then the OBIS hex,
                    // then the Attribute text, as stored in the row.
                    cmd = CommandTable.Rows[0]["ClassID"].ToString() + strSql + CommandTable.Rows[0]["Attribute"].ToString();
                    // Write_YN from the row decides whether the protocol sends a write or an
                    // action.
                    myProtocol.WriteOrAction = Convert.ToInt16(CommandTable.Rows[0]["Write_YN"].ToString());
                    myProtocol.MeterCmd = cmd;
                    myProtocol.WriteData = formatdata.PackDlmsFormatData(cmdValue, dataType);

                    bool Ret = myProtocol.Write();
                    if (!Ret)
                    {
                        ((Main_CN8N403)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + myProtocol.ReturnErrorInfo + ")\r");
                        // A failed write is logged and the loop moves on to the next ticked option
                        // rather than stopping.
                        continue;
                    }
                    ((Main_CN8N403)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

            }
            finally
            {
                // Runs on every exit path after the try starts, whether by success, handshake
                // failure, stop or exception, so the meter session is reset and the port closed
                // each time.
                myProtocol.ResetMeter();
                myProtocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }
    }
}
