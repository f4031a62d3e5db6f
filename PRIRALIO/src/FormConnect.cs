/*
 * Lets the user pick a meter protocol, keeps that choice and the connection settings in the
 * sys.cfg ini file, and identifies the connected meter when Connect is pressed. Load fills the
 * combo box from the View_MeterProtocol table and restores the saved index. The selection handler
 * saves the index again and caches the display text in strSelectedMeterType. btnConnect_Click
 * rereads every setting from the ini file, does a handshake and, for protocols 3 and 5, reads and
 * checks the meter's model string against that cached text. On a match it writes the meter kind
 * back to the ini file and closes the form, and FormClosing asks for confirmation only while
 * bConnected is still false.
 */
using System;
using PRIRALIO.SinglePhaseBasicIEC;
using System.Windows.Forms;
using Protocol;
using IniFiles;
using System.Data;
using Database;
using Encrpty;
using System.Globalization;
using System.Threading;
using System.Collections.Generic;


namespace PRIRALIO
{
    /// <summary>
    /// Pairs a display text with a protocol number kept as a string, and both properties can only
    /// be set by the constructor.
    /// </summary>
    internal class DSTset
    {

        public DSTset(string chineseName, string strNum)
        {
            ChineseName = chineseName;
            Num = strNum;
        }

        public string ChineseName { get; private set; }

        public string Num { get; private set; }
    }

    public partial class FormConnect : Form
    {
        private Language lang = new Language();
        /// <summary>
        /// Is set to true only after a handshake and, where the protocol asks for it, a model check
        /// have passed; FormClosing skips its confirmation prompt when it is true.
        /// </summary>
        public bool bConnected = false;
        private Int32 clickCount = 0;
        /// <summary>
        /// Is bound to sys.cfg in the constructor and is used by the connect and selection handlers
        /// to read and write settings.
        /// </summary>
        private IniFiles.IniFiles f = new IniFiles.IniFiles();
        /// <summary>
        /// Is true while the combo box is being bound, so that CmbProtocol_SelectedIndexChanged
        /// ignores the events that binding raises.
        /// </summary>
        private bool bLoading = false;

        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Holds the display text of the selected protocol entry; the model checks in
        /// btnConnect_Click compare it with the model string the meter reports.
        /// </summary>
        private string strSelectedMeterType = "";

        public FormConnect()
        {
            InitializeComponent();
            f.IniFileName = Application.StartupPath + "\\sys.cfg";
        }

        private void FormConnect_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles f = new IniFiles.IniFiles();
            f.IniFileName = Application.StartupPath + "\\sys.cfg";

            bLoading = true;
            // Only rows whose Hide flag is false are listed, in orderno order; MeterDesc becomes
            // the display text and MeterProtocol the protocol number.
            var sql = "Select * From View_MeterProtocol Where Hide=False order by orderno asc";
            DataTable dt = database.GetTable(sql);
            List<SinglePhaseBasicIEC.DSTset> datas = new List<SinglePhaseBasicIEC.DSTset>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                datas.Add(new SinglePhaseBasicIEC.DSTset(dt.Rows[i]["MeterDesc"].ToString(), dt.Rows[i]["MeterProtocol"].ToString()));
            }
            // Binding can select the first item and raise SelectedIndexChanged; bLoading is still
            // true here, so that event cannot overwrite the saved ProtocolKind with 0.
            cmbProtocol.DataSource = datas;
            cmbProtocol.DisplayMember = "ChineseName";
            cmbProtocol.ValueMember = "Num";



            // bLoading is cleared before the saved index is applied so the handler runs for it,
            // rewriting ProtocolKind and filling strSelectedMeterType.
            bLoading = false;
            // ProtocolKind stores a list position, not a protocol number; the default "2" selects
            // the third row, and a saved value outside the list makes the SelectedIndex assignment
            // throw.
            int savedIndex = Convert.ToInt32(f.ReadStrValue("Config", "ProtocolKind", "2"));
            bool sameIndex = cmbProtocol.SelectedIndex == savedIndex;
            cmbProtocol.SelectedIndex = savedIndex;
            // Setting the index it already has raises no event, so run the handler directly.
            if (sameIndex) CmbProtocol_SelectedIndexChanged(cmbProtocol, EventArgs.Empty);

            // Runs last, so the translated texts replace the designer's fixed captions.
            getLocalLang();
        }

        private void getLocalLang()
        {
            this.Text = lang.GetLanguage("PreConnect");
            label1.Text = lang.GetLanguage("PreConnectHint1");
            label4.Text = lang.GetLanguage("PreConnectHint2");
            label2.Text = lang.GetLanguage("PreConnectHint3");
            label3.Text = lang.GetLanguage("PreConnectHint4");
            btnSetting.Text = lang.GetLanguage("PreConnectCommSet");
            btnConnect.Text = lang.GetLanguage("PreConnectConnect");
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            // Protocol 1 opens the SetCom17 dialog; every other number first puts the selected
            // value into the static SetComSPODE.Protocol and then opens SetComSPODE.
            switch (Convert.ToInt16((cmbProtocol.SelectedItem as SinglePhaseBasicIEC.DSTset).Num))
            {
                case 1:
                    SetCom17 fcom1 = new SetCom17();
                    fcom1.ShowDialog(this);
                    break;
                default:
                    SetComSPODE.Protocol = Convert.ToInt16(cmbProtocol.SelectedValue);
                    SetComSPODE fcom = new SetComSPODE();
                    fcom.ShowDialog(this);
                    break;
            }
        }

        private void showInfor(string txt)
        {
            lbInfo.Text = txt;
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {

            // Clears the flag and status first, so a failed attempt leaves the form unconnected
            // and closing it still asks for confirmation.
            bConnected = false;
            showInfor("");


            // Settings are reread on each click, so changes saved by the settings dialogs apply
            // without reopening the form; the defaults are COM1, 1200 baud, 200 ms sleep and 1500
            // ms wait.
            f.IniFileName = Application.StartupPath + "\\sys.cfg";


            string com = f.ReadStrValue("COM", "COM", "COM1");
            int baudRate =Convert.ToInt32(f.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(f.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(f.ReadStrValue("COM", "WaittingTime", "1500"));

            uint LoopNums = Convert.ToUInt32(f.ReadStrValue("Config", "LoopNums", "1"));


            Protocol.Protocol protocol = new Protocol.Protocol(Convert.ToInt16((cmbProtocol.SelectedItem as SinglePhaseBasicIEC.DSTset).Num));


            protocol.RS485 = Convert.ToBoolean(f.ReadStrValue("COM", "RS485", "False"));

            var meterNo = f.ReadStrValue("Config", "MeterNo", "");
            var priAddr = f.ReadStrValue("Config", "PriAddr", "17");
            var meterAddr = f.ReadStrValue("Config", "MeterAddr", "");
            var password = f.ReadStrValue("Config", "Password", "");
            protocol.Password_IEC62056 = f.ReadStrValue("Config", "Password_IEC62056", "");
            protocol.SetCom(com, baudRate);
            // PadLeft only pads and never truncates: "7" becomes "07", "" becomes "00", and "17"
            // stays as it is.
            protocol.SetPara(priAddr.PadLeft(2, '0'),  meterAddr.PadLeft(2, '0') , meterNo );
          

            protocol.Password = password;
            protocol.HLSkey = null;


            protocol.SleeppingTime = sleepTime;
            protocol.WaittingTime = waitTime;

            string shakeHandInfo = "";
            string meterKind = "";

            FormatData data = new FormatData();
            string meterType = "";
                
            // The finally block resets the meter, closes the port and restores the cursor on every
            // exit path, including each early return below.
            try
            {
             

                this.Cursor = Cursors.WaitCursor;
                showInfor(lang.GetLanguage("ShakeHand") + "......");

                if (protocol.ShakingHand(ref shakeHandInfo))
                {
                    string strMessage = string.Empty;
                    string str = string.Empty;
                    string str_temp = string.Empty;
                    // Protocol 1 counts as connected right after the handshake, with a fixed kind
                    // code. Protocols 3 and 5 must identify the model. Any other number leaves
                    // bConnected false, so nothing is saved and the form stays open.
                    switch (Convert.ToInt16((cmbProtocol.SelectedItem as SinglePhaseBasicIEC.DSTset).Num))
                    {
                        case 1:
                                    bConnected = true;
                                    str_temp = "MT302";
                                    break ;


                        case 3:
                            // Makes at most two passes, one for each read command. An empty reply
                            // shows the failure and moves on to the second command. Once a model
                            // string has been handled, the break at the end of this pass leaves
                            // the loop.
                            for (int i = 0; i < 2; i++)
                            {
                                // Lets the status label repaint before the blocking read.
                                Application.DoEvents();
                                switch (i)
                                {
                                    case 0:
                                        protocol.MeterCmd = "00010000600101FF0200";
                                        break;
                                    case 1:
                                        protocol.MeterCmd = "000100002A0000FF0200";
                                        break;
                                }

                                strMessage = protocol.Read();
                                if (strMessage == "" || strMessage == null)
                                {
                                    showInfor(lang.GetLanguage("Failure") + " (" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                                    continue;
                                }

                                // The reply is decoded into text; a known model string counts only
                                // if strSelectedMeterType names the matching family, and then
                                // str_temp is set to that family's kind code, otherwise it is
                                // cleared.
                                str_temp = data.GetDetailDataWithScalerAndUnit(500011, strMessage, 0, "");
                                if (!string.IsNullOrEmpty(str_temp))
                                {
                                    meterType = str_temp.ToUpper();
                                    switch (str_temp.ToUpper())
                                    {
                                        case "SKAT115 SIROD":
                                        case "SKAT115 SIRD":
                                            // For this family, CfgFile.iIntervalUnit starts at 0
                                            // and becomes 1 when the text read next contains
                                            // neither "V01.00" nor "V01.01"; an empty reply skips
                                            // to the next loop pass without connecting.
                                            if (strSelectedMeterType.Equals("SKAT 115E SIRD/SIROD"))
                                            {
                                                str_temp = "BH10005";
                                                CfgFile.iIntervalUnit = 0;

                                                protocol.MeterCmd = "00010100000200FF0200";
                                                strMessage = protocol.Read();
                                                if (strMessage == "" || strMessage == null)
                                                {
                                                    continue;
                                                }

                                                strMessage = data.GetDetailDataWithScalerAndUnit(500006, strMessage, 0, "");

                                                if (!strMessage.ToUpper().Contains("V01.00") && !strMessage.ToUpper().Contains("V01.01"))
                                                {
                                                    CfgFile.iIntervalUnit = 1;
                                                }
                                            }
                                            else
                                                str_temp = "";
                                            break;

                                        case "SKAT115 STIROD":
                                            if (strSelectedMeterType.Equals("SKAT 115E STIROD") )
                                            {
                                                str_temp = "SELTEVIA";
                                            }
                                            else
                                            {
                                                str_temp = "";
                                            }
                                            break;
                                        case "SKAT 315E SIRD":
                                            if (strSelectedMeterType.Equals("SKAT 315E SIRD") )
                                            {
                                                str_temp = "CN8N403";
                                            }
                                            else
                                            {
                                                str_temp = "";
                                            }
                                            break;
                                        case "SKAT 315E SIRP":
                                            if (strSelectedMeterType.Equals("SKAT 315E SIRP"))
                                            {
                                                str_temp = "VALRARA";
                                            }
                                            else
                                            {
                                                str_temp = "";
                                            }
                                            break;
                                        case "SKAT 315E TIRP":
                                            if (strSelectedMeterType.Equals("SKAT 315E TIRP") )
                                            {
                                                str_temp = "CN8N503";
                                            }
                                            else
                                            {
                                                str_temp = "";
                                            }

                                            break;
                                        case "SKAT315E STIROD":
                                            if (strSelectedMeterType.Equals("SKAT 315E STIROD"))
                                            {
                                                str_temp = "ZALDEREX";
                                            }
                                            else
                                            {
                                                str_temp = "";
                                            }
                                         
                                            break;
                                        default:
                                            // After the first command, an unknown model string
                                            // moves on to the second command; after the second
                                            // command it clears str_temp, which leads to the type
                                            // error below.
                                            if (protocol.MeterCmd == "000100002A0000FF0200") 
                                                    str_temp = "";
                                            else
                                                    continue;
                                            break;
                                    }
                                    // An empty str_temp shows the reported model in upper case and
                                    // stops the attempt; the finally block still closes the port.
                                    if (str_temp.Equals(""))
                                    {
                                        showInfor(lang.GetLanguage("MeterTypeFault") + ":[" + meterType + "]");
                                        return;
                                    }
                                    else
                                        bConnected = true;

                                    break;
                                }
                            }
                            break;
                        case 5:
                            // Rows 1 to 4 of the Base table give the four values passed to
                            // chechData; a missing row makes Select(...)[0] throw, and the outer
                            // catch shows the message.
                            var dtX = database.GetTable("Select * From Base");
                            string ak = dtX.Select("ID=1")[0]["Val"].ToString();
                            string ek = dtX.Select("ID=2")[0]["Val"].ToString();
                            string iv = dtX.Select("ID=3")[0]["Val"].ToString();
                            string auth = dtX.Select("ID=4")[0]["Val"].ToString();
                            // The second pass exists so that, after a clock write, the meter's
                            // clock can be read again; if that pass also ends in a clock write,
                            // the loop ends without connecting.
                            for (int i = 0; i < 2; i++)
                            {
                                showInfor(lang.GetLanguage("Reading") + "......");
                                Application.DoEvents();
                                protocol.MeterCmd = "0001000060017FFF0200";
                                strMessage = protocol.Read();

                                if (strMessage == "" || strMessage == null)
                                {
                                    showInfor(lang.GetLanguage("Failure") + " (" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                                    return;
                                }

                                // The decoded reply must split into exactly two parts: the meter's
                                // time text in sss[0] and a value in sss[1] that chechData
                                // compares against.
                                strMessage = data.GetDetailData_DLMS(strMessage);
                                if (!strMessage.Contains(","))
                                {
                                    showInfor(lang.GetLanguage("Failure") + " (" + lang.GetLanguage("NotSupportMeter") + ")\r");
                                    return;
                                }
                                string[] sss = strMessage.Split(',');
                                if (sss.Length != 2)
                                {
                                    showInfor(lang.GetLanguage("Failure") + " (" + lang.GetLanguage("NotSupportMeter") + ")\r");
                                    return;
                                }
                                // A time text that FormatDateTime does not turn into dd/MM/yyyy
                                // HH:mm:ss throws a FormatException, which the outer catch shows.
                                DateTime dt =
                                    DateTime.ParseExact(
                                        data.FormatDateTime(sss[0], true, false), "dd/MM/yyyy HH:mm:ss",
                                        DateTimeFormatInfo.InvariantInfo);
                                
                                // The difference counts in both directions: a meter 11 minutes
                                // ahead or behind gives 660 s, which is over the 600 s limit. Yes
                                // writes the PC clock and rereads; No shows a hint and stops.
                                if (Math.Abs((dt -  DateTime.Now).TotalSeconds)>600)
                                {
                                    if (MessageBox.Show(lang.GetLanguage("DoTimeSyncHint"), lang.GetLanguage("Information"),
                                                                MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                                    {
                                        showInfor(lang.GetLanguage("TimeSync") + "......");
                                        Application.DoEvents();
                                        protocol.MeterCmd = "00080000010000FF0200";
                                        string str8 = string.Empty;

                                        string str7 = DateTime.Now.ToString("ddMMyyyy");
                                        // Turns the ddMMyyyy text into yyyyMMdd, so the slices
                                        // below take the year, month and day in that order.
                                        strMessage = str7.Substring(4, 4) + str7.Substring(2, 2) + str7.Substring(0, 2);
                                        // The year becomes four hex digits, and month, day, hour,
                                        // minute and second become two hex digits each (15 gives
                                        // "0F"). The weekday is 0 to 6 padded to two digits, and
                                        // Replace turns Sunday's "00" into "07".
                                        string[] values = new string[] { Convert.ToUInt32(strMessage.Substring(0, 4)).ToString("X4"), Convert.ToByte(strMessage.Substring(4, 2)).ToString("X2"), Convert.ToByte(strMessage.Substring(6, 2)).ToString("X2"), DateTime.Now.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07"), DateTime.Now.Hour.ToString("X2"), DateTime.Now.Minute.ToString("X2"), DateTime.Now.Second.ToString("X2") };
                                        string str9 = string.Concat(values);
                                        str8 = str9 + "FFFF4C00";
                                        // Appends a fixed suffix to the time and packs the value
                                        // with PackDlmsFormatData type 9; WriteOrAction 1 then
                                        // makes Write send it as a write.
                                        protocol.WriteData = data.PackDlmsFormatData(str8, 9);
                                        protocol.WriteOrAction = 1;
                                        bool flag2 = protocol.Write();
                                        if (!flag2)
                                        {
                                            showInfor(lang.GetLanguage("Failure") + " (" + protocol.ReturnErrorInfo + ")\r");
                                            return;
                                        }
                                        // Waits briefly before continue starts the next pass,
                                        // which reads the updated clock.
                                        Thread.Sleep(100);
                                        continue;
                                    }
                                    else
                                    {
                                        showInfor(lang.GetLanguage("TimeSyncFirst"));
                                        return;
                                    }
                                }
                                
                                
                                
                                // When chechData returns false, the code skips past this block to
                                // the NotSupportMeter message and stops.
                                if (chechData(sss[1], sss[0], ak, ek, iv, auth))
                                {
                                    protocol.MeterCmd = "00010000600101FF0200";
                                    strMessage = protocol.Read();
                                    if (strMessage == "" || strMessage == null)
                                    {
                                        showInfor(lang.GetLanguage("Failure") + " (" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                                        return;
                                    }

                                    str_temp = data.GetDetailDataWithScalerAndUnit(500011, strMessage, 0, "");
                                    if (string.IsNullOrEmpty(str_temp))
                                    {
                                        showInfor(lang.GetLanguage("NotSupportMeter"));
                                        return;
                                    }
                                    meterType = str_temp.ToUpper();
                                    // This branch recognises only one model string; any other
                                    // string returns at once, leaving the "Reading" status text on
                                    // screen.
                                    switch (str_temp.ToUpper())
                                    {

                                        case "SKAT115 STIRODS":
                                            if (strSelectedMeterType.Equals("SKAT 115E STIROD - SPODES"))
                                            {
                                                str_temp = "BN90001";
                                            }
                                            else
                                            {
                                                str_temp = "";
                                            }
                                            break;
                                        default:
                                            str_temp = "";
                                            return;
                                    }

                                    if (str_temp.Equals(""))
                                    {
                                        showInfor(lang.GetLanguage("MeterTypeFault") + ":[" + meterType + "]");
                                        return;
                                    }
                                    else
                                        bConnected = true;

                                    // Leaves the loop after a successful match, so the kind code
                                    // in str_temp is what gets saved below.
                                    break;
                                }

                                showInfor(lang.GetLanguage("NotSupportMeter"));
                                return;
                            }
                            break;
                    }


                    // Looks up the description for the kind code in str_temp. If no row matches,
                    // an empty description is stored. Close then runs without a prompt because
                    // bConnected is already true.
                    if (bConnected)
                    {
                        showInfor(lang.GetLanguage("ConnectedSuccess"));

                        DataTable dti = database.GetTable("Select * From View_MeterProtocol Where Hide=False and MeterType='" + str_temp + "' order by orderno asc");
                        string strMeterKindDesc = "";
                        if (dti.Rows.Count > 0)
                        {
                            strMeterKindDesc = dti.Rows[0]["MeterDesc"].ToString();
                        }
                        CfgFile.MeterKindDesc = strMeterKindDesc;
                        f.WriteStrValue("Config", "MeterDesc", strMeterKindDesc);
                        f.WriteStrValue("Config", "MeterKind", str_temp);
                        MessageBox.Show(lbInfo.Text, lang.GetLanguage("tips"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        Close();
                    }
                }
                else
                {
                    showInfor(lang.GetLanguage("Failure") + " (" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                }
            }
            catch (Exception exe)
            {
                // Parse, database and port errors all end here, and only their message is shown.
                showInfor(exe.Message + "\r");
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Passes byteString and the four key values to Encrpty_AES128 and compares the result with
        /// meterCalString using string.Equals, which is ordinal and case-sensitive; any exception
        /// from the encryption counts as a mismatch.
        /// </summary>
        private bool chechData(string meterCalString, string byteString, string ak, string ek, string iv, string auth)
        {
            bool flag = false;
            Encrpty.Encrpty encrpty = new Encrpty.Encrpty();
            try
            {
                string str2 = encrpty.Encrpty_AES128(byteString, ak, ek, iv, auth);
                flag = meterCalString.Equals(str2);
            }
            catch (Exception)
            {
                flag = false;
            }
            return flag;
        }


        /// <summary>
        /// Inserts value after every interval characters: "ABCDEF" with interval 2 and " " becomes
        /// "AB CD EF". The interval+1 step assumes value is a single character.
        /// </summary>
        private static string insertFormat(string input, Int32 interval, string value)
        {
            for (int i = interval; i < input.Length; i += interval + 1)
            {
                input = input.Insert(i, value);
            }
            return input;
        }

        private void FormConnect_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!bConnected)
            {
                string s = lang.GetLanguage("PreHaveNotConnectHint");
                // A '@' in the translated text marks a line break, and each part gets a CRLF after
                // it, so "A@B" becomes "A\r\nB\r\n".
                if (s.Contains("@"))
                {
                    string[] strs = s.Split('@');
                    s = "";
                    foreach (string s1 in strs)
                        s += s1 + "\r\n";
                }
                // Choosing No cancels the close, so the user can stay and try to connect again.
                if (MessageBox.Show(s, lang.GetLanguage("tips"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
        }

        private void label3_DoubleClick(object sender, EventArgs e)
        {
            clickCount++;
        }

        private void CmbProtocol_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores the events raised while the list is being bound in Load.
            if (bLoading) return;
            // Stores the list position rather than the protocol number, so reordering rows in
            // View_MeterProtocol changes which protocol a saved value restores.
            f.WriteStrValue("Config", "ProtocolKind", cmbProtocol.SelectedIndex.ToString());
            strSelectedMeterType = (cmbProtocol.SelectedItem as SinglePhaseBasicIEC.DSTset).ChineseName;
            // Protocols 3 and 5 set the static SetComSPODE.Protocol used by the settings dialog.
            // Admin users also get PriAddr overwritten with 17 or 48, which btnConnect_Click reads
            // on its next run.
            switch ((cmbProtocol.SelectedItem as SinglePhaseBasicIEC.DSTset).Num)
            {
                case "3":
                    SetComSPODE.Protocol = 3;
                    if (Login.flag == Login.UserLevel.admin)
                    {
                        f.WriteStrValue("Config", "PriAddr", "17");
                    }
                    break;
                case "5":
                    SetComSPODE.Protocol =5 ;
                    if (Login.flag == Login.UserLevel.admin)
                        f.WriteStrValue("Config", "PriAddr", "48");
                    break;
            }
        }


    }
}
