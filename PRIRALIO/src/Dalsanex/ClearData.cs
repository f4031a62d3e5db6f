/*
 * Lets the user pick clearing operations for a meter and sends them over a serial link. The
 * constructor reads the meter kind from sys.cfg in the startup folder and maps it to a protocol
 * number. The Load handler sets localized captions and hides the load-profile option when the
 * bGerman setting is on. Clicking the write button reads port, address and password settings from
 * the same file and handshakes once. It then runs six fixed steps, each tied to a checkbox and a
 * command ID whose OBIS code comes from the Command_IEC_L table, and logs every result to the
 * owning Main_Dalsanex form.
 */
#region

using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using Encrpty;
using IniFiles;
using Protocol;

#endregion

namespace PRIRALIO.Dalsanex
{
    public partial class ClearData : UserControl
    {
        /// <summary>
        /// Held as a plain Form and cast back to Main_Dalsanex for every log call.
        /// </summary>
        private Form main;
        private DataTable tabMeterCmdGroup = new DataTable();
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private Language lang = new Language();
        /// <summary>
        /// Cleared at the start of each write run and checked at the top of every step, so a true
        /// value ends the run before the next command is sent.
        /// </summary>
        private bool stop = false;
        private MyDlg dlg = new MyDlg();
        private FormatData formatdata = new FormatData();
        private string MeterKind = "";
        /// <summary>
        /// Protocol number worked out once in the constructor and handed to each new Protocol
        /// object created by a write run.
        /// </summary>
        private int MeterProtocol = 0;

        /// <summary>
        /// canwrite only sets the button's starting state; the write handler's finally block
        /// enables the button again after any run.
        /// </summary>
        public ClearData(Main_Dalsanex m, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnWriteMeter.Enabled = canwrite;

            IniFiles.IniFiles cIni = new IniFiles.IniFiles();
            cIni.IniFileName = Application.StartupPath + "\\sys.cfg";

            MeterKind = cIni.ReadStrValue("Config", "MeterKind", "");
            // An absent MeterKind key yields an empty string, which is passed on to the protocol
            // lookup unchanged.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
        }

        /// <summary>
        /// Copies the master box's state to every visible checkbox in the group. Options hidden at
        /// design time or on Load are left as they are, so they cannot be ticked by this box.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control ctrl in gbMeterPara.Controls)
            {
                CheckBox control = ctrl as CheckBox;
                if (control != null && control.Visible)
                    (control).Checked = ckAll.Checked;
            }
        }

        private void MeterPara_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            if (PRIRALIO.Properties.Settings.Default.bGerman)
                ckLoad.Visible = false;
        }

        private void GetLocalLanguage()
        {
            // The master checkbox shares the "ClearData" caption with the control itself.
            Text = lang.GetLanguage("ClearData");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckAll.Text = lang.GetLanguage("ClearData");
            ckClearEvent.Text = lang.GetLanguage("ClearAllEvents");
            ckClearAll.Text = lang.GetLanguage("Clear All");
            ckLoad.Text = lang.GetLanguage("Clear Load Profile");
            ckDailyC.Text = lang.GetLanguage("Clear Daily Data");
            ckHistoryC.Text = lang.GetLanguage("Clear History Data");
            ckExitFac.Text = lang.GetLanguage("Exit Factory Mode");
        }

        /// <summary>
        /// Lets only digits and backspace (character 8) through. Every other key is marked handled,
        /// so it never reaches the text box.
        /// </summary>
        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8)
                e.Handled = false;
        }

        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles cIni = new IniFiles.IniFiles();
            cIni.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = cIni.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block. A non-numeric value therefore throws
            // before the cursor or button state changes.
            int baudrate = Convert.ToInt32(cIni.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingtime = Convert.ToInt32(cIni.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(cIni.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(cIni.ReadStrValue("Config", "LoopNums", "1"));
            // Reset here so an earlier stop request does not end this run at once.
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
            protocol.RS485 = Convert.ToBoolean(cIni.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = cIni.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = cIni.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = cIni.ReadStrValue("Config", "MeterAddr", "");
            string Password = cIni.ReadStrValue("Config", "Password", "");
            protocol.Password_IEC62056 = cIni.ReadStrValue("Config", "Password_IEC62056", "");
            protocol.SetCom(com, baudrate);
            // PadLeft turns a one-character address such as "1" into "01". Longer values pass
            // through unchanged, and the default primary address is "17".
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.MeterAddr = MeterAddr;
            protocol.EK = null;
            protocol.SleeppingTime = sleeppingtime;
            protocol.WaittingTime = waittingtime;
            string hex = "";
            FormatData formatData = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;

                ((Main_Dalsanex) main).WriteLogInRichedit(Color.Black,
                                                 "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake the error is logged and shown in a dialog, and the return
                // still passes through the finally block.
                if (!protocol.ShakingHand(ref hex))
                {
                    ((Main_Dalsanex) main).WriteLogInRichedit(Color.Red,
                                                     lang.GetLanguage("Failure") + "(" +
                                                     lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(protocol.ReturnErrorInfo));
                    return;
                }
                ((Main_Dalsanex) main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string CmdSql = string.Empty;
                string CmdName = string.Empty;
                string CmdSource = string.Empty;
                // Step order is fixed: 0 events (ID 395), 1 clear all (396), 2 load profile (397),
                // 3 daily (398), 4 history (399), 5 exit factory mode (401). An unticked box skips
                // its step before any database lookup.
                for (int i = 0; i < 6; i++)
                {
                    // Pumps pending UI messages so log lines are drawn between steps. Other UI
                    // events can also run during the loop.
                    Application.DoEvents();

                    if (stop)
                        return;
                    int ID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckClearEvent.Checked)
                                continue;
                            ID = 395;
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, ckClearEvent.Text + "...");
                            // Most clear commands send "00" as their data, while the clear-all
                            // action sends an empty string.
                            protocol.WriteData = "00";
                            break;
                        case 1:
                            if (!ckClearAll.Checked)
                                continue;
                            ID = 396;
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, ckClearAll.Text + "...");
                            protocol.WriteData = "";
                            break;
                        case 2:
                            if (!ckLoad.Checked)
                                continue;
                            ID = 397;
                            protocol.WriteData = "00";
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, ckLoad.Text + "...");
                            break;
                        case 3:
                            if (!ckDailyC.Checked)
                                continue;
                            ID = 398;
                            protocol.WriteData = "00";
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, ckDailyC.Text + "...");
                            break;
                        case 4:
                            if (!ckHistoryC.Checked)
                                continue;
                            ID = 399;
                            protocol.WriteData = "00";
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, ckHistoryC.Text + "...");
                            break;
                        case 5:
                            if (!ckExitFac.Checked)
                                continue;
                            ID = 401;
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, ckExitFac.Text + "...");
                            break;
                    }
                    // The step's command ID is formatted into the query. When the table has no row
                    // for it, the step is skipped without any Success or Failure line, so the log
                    // entry ending in "..." is left open.
                    CmdSql = "Select * From Command_IEC_L Where CmdID={0}";
                    CmdSql = string.Format(CmdSql, ID);
                    DataTable dtRead = database.GetTable(CmdSql);
                    if (dtRead.Rows.Count == 0)
                        continue;
                    protocol.MeterCmd = dtRead.Rows[0]["Obis"].ToString();
                    bool flag;
                    // Step 1 is sent as an action (WriteOrAction 2) through WriteAction. Step 5 is
                    // performed as a read, and every other step uses a plain Write.
                    if (i == 1)
                    {
                        protocol.WriteOrAction = 2;
                        flag = protocol.WriteAction();
                        if (!flag)
                        {
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red,
                                                     lang.GetLanguage("Failure") + "(" +
                                                     lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                        }
                        else
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    else if (i == 5)
                    {
                        // CmdSql is reused to hold the meter's reply. An empty or null reply logs
                        // a failure and ends the whole run, a reply of "00" logs success, and any
                        // other reply logs nothing.
                        CmdSql = protocol.Read();
                        if (CmdSql == "" || CmdSql == null)
                        {
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red,
                                                     lang.GetLanguage("Failure") + "(" +
                                                     lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                            return;
                        }
                        if (CmdSql == "00")
                        {
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        }
                    }
                    else
                    {
                        // A failed write is logged, but the loop goes on to the next ticked step,
                        // unlike the exit-factory step.
                        flag = protocol.Write();
                        if (!flag)
                        {
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red,
                                                     lang.GetLanguage("Failure") + "(" +
                                                     lang.GetLanguage(protocol.ReturnErrorInfo) + ")" + "\r");
                        }
                        else
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                }
            }
            finally
            {
                // Runs on every way out of the try block: handshake failure, a stop, an early
                // return or an exception. The meter is reset and the port closed before the cursor
                // and button are restored.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }

        }
    }
}
