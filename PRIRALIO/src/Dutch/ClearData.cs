/*
 * Lets the operator choose up to four meter clear operations (energy, events, combined clear,
 * event flag), then either send them to a meter over DLMS or export them as configuration lines.
 * Both paths walk the four checkboxes in the same fixed order and skip unticked ones. For each
 * selected one they look up the command's DLMS class, OBIS, attribute and data type in the
 * Command_DLMS table and pack a fixed "00" payload. Writing takes its port and meter settings from
 * sys.cfg beside the executable, handshakes once, sends each command, then writes the operator
 * name. Exporting passes the collected text lines to CfgFile; both loops return early when the
 * shared stop flag is set.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;

namespace PRIRALIO.Dutch
{
    public partial class ClearData : UserControl
    {
        //表清除参数
        private DataTable tabMeterCmdGroup = new DataTable();

        //连接数据库
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        //多语言
        private Language lang = new Language();

        //停止操作
        private bool stop = false;

        //参数操作消息框
        MyDlg dlg = new MyDlg();

        //格式化数据
        FormatData formatdata = new FormatData();

        /// <summary>
        /// The parent form is kept in main so the write path can log progress to its rich-edit box;
        /// canwrite only sets the write button's starting state.
        /// </summary>
        public ClearData(Main_Dutch m, bool canwrite)
        {
            InitializeComponent();
            main = m;
            //读写表权限
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Copies ckAll's state onto every visible checkbox in the group, ckAll included, which
        /// leaves its own value unchanged. Hidden options keep whatever state they had, so
        /// select-all cannot tick an option hidden on load.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control p in gbMeterPara.Controls)
            {
                CheckBox cb = p as CheckBox;
                if (cb != null && cb.Visible)
                    cb.Checked = ckAll.Checked;
            }
        }

        //初始化参数界面
        private void MeterPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            // With key-based login the energy and combined clears are hidden; since they start
            // unchecked and select-all skips invisible boxes, neither command is ever sent or
            // exported in that mode.
            if (Login.bVerifyByKey)
            {
                ckClearEnergy.Visible = false;
                ckClearAll.Visible = false;
            }
        }

        //读取多语言
        private void GetLocalLanguage()
        {
            // The checkbox captions use the same language keys as the command IDs they send, so
            // each log line names the operation being written.
            this.Text = lang.GetLanguage("ClearData");

            btnWriteMeter.Text = lang.GetLanguage("Write");

            ckAll.Text = lang.GetLanguage("ClearData");
            ckClearEnergy.Text = lang.GetLanguage("DlmsCmd900013");
            ckClearEvent.Text = lang.GetLanguage("DlmsCmd900012");
            ckClearAll.Text = lang.GetLanguage("DlmsCmd900015");
            cbClearTamp.Text = lang.GetLanguage("DlmsCmd900029");
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {

        }

        //限制文本框只能输入数字
        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Rejects every key first and then re-allows only '0' to '9' and backspace (char 8).
            e.Handled = true;
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8)           //表表地址是数字和退格键
                e.Handled = false;
        }

        //写参数
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // Every setting has a default. A non-numeric baud, sleep or wait value makes Convert
            // throw here, before the port is opened.
            IniFiles.IniFiles myIni = new IniFiles.IniFiles();
            myIni.IniFileName = Application.StartupPath + "\\sys.cfg";

            String sPortName = myIni.ReadStrValue("COM", "COM", "COM1");
            int nPortBaud = Convert.ToInt32(myIni.ReadStrValue("COM", "BaudRate", "1200"));
            int nSleepTime = Convert.ToInt32(myIni.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWaitTime = Convert.ToInt32(myIni.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nLoop = Convert.ToUInt32(myIni.ReadStrValue("Config", "LoopNums", "1"));

            // Reset before the command loop so a stop raised during an earlier run does not cancel
            // this one.
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            protocol.RS485 = Convert.ToBoolean(myIni.ReadStrValue("COM", "RS485", "False"));

            //获取表号、密码
            string meterno = myIni.ReadStrValue("Config", "MeterNo", "");
            string priAddr = myIni.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = myIni.ReadStrValue("Config", "MeterAddr", "");
            string pwd = myIni.ReadStrValue("Config", "Password", "");

            //初始化连接设置
            protocol.SetCom(sPortName, nPortBaud);
            // Addresses are left-padded to two characters: "7" becomes "07", the default "17" is
            // unchanged, and an empty MeterAddr becomes "00".
            protocol.SetPara(priAddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            protocol.Password = pwd;
            protocol.EK = null;
            protocol.SleeppingTime = nSleepTime;
            protocol.WaittingTime = nWaitTime;

            String ReturnInfo = "";
            FormatData _FormatData = new FormatData();

            // The finally block resets the meter, closes the port and restores the cursor and
            // button on every exit: handshake failure, stop, an exception or normal completion.
            try
            {
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                //初始化
                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure the error is logged and shown in a dialog, and no command
                // is sent.
                if (!protocol.ShakingHand(ref ReturnInfo))
                {
                    ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ReturnInfo));
                    return;
                }
                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                String strSelect = String.Empty;
                String strCmd = String.Empty;
                String sData = String.Empty;
                byte[] pData = { };
                bool bSucess = false;

                // Fixed order: 0 energy (900013), 1 events (900012), 2 combined clear (900015), 3
                // event flag (900029). An unticked box hits continue before any database lookup.
                for (int i = 0; i < 4; i++)
                {
                    // Pumps pending UI messages between commands so the window stays responsive
                    // while each one blocks on the serial link.
                    Application.DoEvents();
                    if (stop)
                        return;
                    int nCmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckClearEnergy.Checked)
                                continue;
                            nCmdID = 900013;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckClearEnergy.Text + "......");
                            sData = "00";
                            break;

                        case 1:
                            if (!ckClearEvent.Checked)
                                continue;
                            nCmdID = 900012;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckClearEvent.Text + "......");
                            sData = "00";
                            break;

                        case 2:
                            if (!ckClearAll.Checked)
                                continue;
                            nCmdID = 900015;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckClearAll.Text + "......");
                            sData = "00";
                            break;

                        case 3:
                            if (!cbClearTamp.Checked)
                                continue;
                            nCmdID = 900029;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, cbClearTamp.Text + "......");
                            sData = "00";
                            break;
                    }

                    strSelect = "Select * From Command_DLMS Where CmdID={0}";
                    strSelect = string.Format(strSelect, nCmdID);
                    DataTable tabCmd = database.GetTable(strSelect);

                    // A command ID with no table row is skipped silently, leaving its "......" log
                    // line with no result appended.
                    if (tabCmd.Rows.Count == 0)
                        continue;


                    // DataType decides how "00" is packed. The command string is ClassID, then the
                    // OBIS code converted by OBISToString, then Attribute, all as stored in the
                    // row.
                    int nDataType = Convert.ToInt16(tabCmd.Rows[0]["DataType"].ToString());
                    strSelect = tabCmd.Rows[0]["Obis"].ToString();
                    strSelect = _FormatData.OBISToString(strSelect);
                    strCmd = tabCmd.Rows[0]["ClassID"].ToString() + strSelect + tabCmd.Rows[0]["Attribute"].ToString();

                    //初始化
                    protocol.WriteOrAction = Convert.ToInt16(tabCmd.Rows[0]["Write_YN"].ToString());

                    //取命令
                    protocol.MeterCmd = strCmd;
                    // The same "00" payload is sent for all four operations; only the target
                    // object and the row's write-or-action flag differ.
                    protocol.WriteData = formatdata.PackDlmsFormatData(sData, nDataType);

                    bool bFlag = protocol.Write();
                    // A failed command is logged and the loop moves on, so one failure does not
                    // stop the remaining selected clears.
                    if (!bFlag)
                    {
                        ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else
                        ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                //写操作员
                string sOper = myIni.ReadStrValue("Config", "Operator", "");
                // Runs after the loop whether or not any clear succeeded. It writes the configured
                // operator name to attribute 2 of class 1, OBIS 0.0.96.1.3.255, as ASCII converted
                // to hex and packed as data type 9.
                protocol.WriteOrAction = 1;
                protocol.MeterCmd = "0001" + formatdata.OBISToString("0.0.96.1.3.255") + "0200";
                protocol.WriteData = formatdata.PackDlmsFormatData(formatdata.AscToStrHex(sOper), 9);
                bSucess = protocol.Write();

            }
            finally
            {
                // Order matters: the meter session is reset before the port it uses is closed.
                protocol.ResetMeter();
                protocol.CloseCom();

                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Mirrors the write loop without opening a port, so it produces the same command strings
        /// and packed payloads the write path would send.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData _FormatData = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;

                ArrayList strArr = new ArrayList();

                String strSelect = String.Empty;
                String strCmd = String.Empty;
                string sData = string.Empty;


                // The first line is a "#" header holding the control's translated title.
                strArr.Add( "#"+this.Text);

                for (int i = 0; i < 4; i++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    int nCmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckClearEnergy.Checked)
                                continue;
                            nCmdID = 900013;
                            sData = "00";
                            break;

                        case 1:
                            if (!ckClearEvent.Checked)
                                continue;
                            nCmdID = 900012;
                            sData = "00";
                            break;

                        case 2:
                            if (!ckClearAll.Checked)
                                continue;
                            nCmdID = 900015;
                            sData = "00";
                            break;

                        case 3:
                            if (!cbClearTamp.Checked)
                                continue;
                            nCmdID = 900029;
                            sData = "00";
                            break;
                    }

                    strSelect = "Select * From Command_DLMS Where CmdID={0}";
                    strSelect = string.Format(strSelect, nCmdID);
                    DataTable tabCmd = database.GetTable(strSelect);

                    if (tabCmd.Rows.Count == 0)
                        continue;


                    int nDataType = Convert.ToInt16(tabCmd.Rows[0]["DataType"].ToString());
                    strSelect = tabCmd.Rows[0]["Obis"].ToString();
                    strSelect = _FormatData.OBISToString(strSelect);
                    strCmd = tabCmd.Rows[0]["ClassID"].ToString() + strSelect + tabCmd.Rows[0]["Attribute"].ToString();


                    // Each exported line has the form "#*" + command + "*" + packed data, with the
                    // payload packed by the row's DataType exactly as in the write path.
                    sData = _FormatData.PackDlmsFormatData(sData, nDataType);
                    strArr.Add("#*" + strCmd + "*" + sData);

                }

                // If nothing is selected, or no command is found, the list holds only the header
                // line and that is what gets saved.
                CfgFile cfg = new CfgFile();
                cfg.Save(strArr); 

            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }


    }
}
