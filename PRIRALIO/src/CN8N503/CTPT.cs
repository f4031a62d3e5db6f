/*
 * A WinForms user control that reads and writes a meter's voltage transformer (VT) and current
 * transformer (CT) ratios over a serial link, using a DLMS protocol object. On load it applies
 * font settings, fills the VT and CT combo lists from the "CTPT" section of sys.cfg, and sets
 * flags saying whether those lists carry unit letters or hold plain ratios. Read and write each
 * build a fresh protocol session from the "COM" and "Config" settings, shake hands, then walk four
 * fixed steps whose command rows come from the Command_DLMS table, logging every step to the
 * owning form. Writing turns the chosen list entry or the custom numeric boxes into integers,
 * checks them and sends them. Reading fills the numeric boxes and then selects the list entry
 * whose text matches. The stop flag, the list flags and the controls are shared by these handlers,
 * while the remaining handlers only switch panels, labels and dependent combo lists.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using PRIRALIO;
using PRIRALIO.Properties;

namespace PRIRALIO.CN8N503
{
	/// <summary>
	/// Summary description for CTPT.
	/// </summary>
	public class CTPT : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Looks up display text by key. Every caption, log entry and error dialog in this control
        /// goes through it, and the handshake failure path also uses the text returned by the
        /// protocol as a key.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Shared formatter. The write handler packs values through this field as this.format. The
        /// read handler declares a local FormatData with the same name, which hides this field
        /// inside that method.
        /// </summary>
        FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialogs. In both the read and write paths each dialog is followed by a
        /// return, so showing one always ends that click's run.
        /// </summary>
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Reset to false at the start of each read and write. The step loops test it right after
        /// Application.DoEvents and return when it is true. The finally blocks still reset the
        /// meter and close the port after that return.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Reader for sys.cfg. The constructor sets its file name. GetLocalLanguage and the write
        /// handler read through this instance, while the read handler and Load each create their
        /// own reader for the same file.
        /// </summary>
        IniFiles.IniFiles f = new IniFiles.IniFiles();
        /// <summary>
        /// The owning form, kept as the base Form type and cast back to Main_CN8N503 each time a
        /// line is added to its log view.
        /// </summary>
        System.Windows.Forms.Form main;

        #region "数据库操作"
        /// <summary>
        /// Runs the Command_DLMS lookups for both read and write. Only Rows[0] of a result is used,
        /// and an empty result makes that step be skipped.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        #endregion
        /// <summary>
        /// Starting CT list. GetLocalLanguage replaces it in both its try and catch branches before
        /// binding it to cmbCT, so these values only hold until Load runs.
        /// </summary>
        string[] CT_High = new string[] { "1/1", "150/5", "250/5", "300/5", "500/5", "600/5", "800/5", "1000/5", "1200/5", "1500/5", "2000/5", "2500/5", "3000/5", "4000/5", "5000/5", "6000/5" };
        string[] CT_Low = new string[] { "1/1", "30/5", "40/5", "50/5", "60/5", "75/5", "100/5", "120/5", "150/5", "200/5", "300/5", "400/5", "500/5", "600/5", "800/5" };
        /// <summary>
        /// Starting VT list, equal to the designer's cmbVT items. Like CT_High, it is always
        /// replaced in GetLocalLanguage, either by the configured list or by the one-entry
        /// fallback.
        /// </summary>
        string[] VT = new string[] { "1/1", "10kV/110V", "11kV/110V", "20kV/110V", "22kV/110V", "33kV/110V", "35kV/110V", "66kV/110V", "110kV/110V" };
        /// <summary>
        /// True when the VT list text contains a 'V'. It decides whether a primary maximum is
        /// parsed from the list, and how the text rebuilt after a read looks. Example: 33000 and
        /// 110 give "33kV/110V" with units and "33/110" without them.
        /// </summary>
        bool bPTHaveUnit = true;
        /// <summary>
        /// True when the CT list text contains an 'A'. After a read, 150 and 5 then rebuild as
        /// "150A/5A" rather than "150/5", and the primary maximum is parsed from the last list
        /// entry.
        /// </summary>
        bool bCTHaveUnit = true;

        /// <summary>
        /// True when the VT list has no '/' at all. Read and write then skip the VT secondary step,
        /// and a read matches the primary value straight against the list entries.
        /// </summary>
        bool bPTRatio = false;
        /// <summary>
        /// The CT counterpart of bPTRatio. It makes read and write skip the CT secondary step
        /// (500067).
        /// </summary>
        bool bCTRatio = false;

        int bCurrentVT = 0;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Custom VT secondary in volts. Its designer range is 0 to 500, so it can be 0. This is
        /// why the write check tests it for zero before taking the remainder.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numPT2;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Custom VT primary in volts. The designer maximum of 110000 is replaced at load by the
        /// value parsed from the list, or by 750000.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numPT1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Custom CT secondary in amps, with a designer range of 1 to 50. Since it can never be 0,
        /// the CT remainder check needs no zero test.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numCT2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Custom CT primary in amps. Its minimum is 1, and its maximum is set at load from the
        /// last list entry, or 6000.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numCT1;
        /// <summary>
        /// Master checkbox. Its handler copies its state to ckCT and ckVT.
        /// </summary>
        private System.Windows.Forms.CheckBox ckCTPT;
        /// <summary>
        /// Holds the VT radio buttons and their two panels. The designer starts it hidden.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Holds the CT radio buttons and their two panels. The designer starts it hidden.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// A DropDownList combo bound to VT at load. A read selects an entry here only after
        /// Items.Contains finds the rebuilt text.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbVT;
        /// <summary>
        /// A DropDownList combo bound to CT_High at load. It gets no designer items, so it stays
        /// empty until GetLocalLanguage binds the list.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbCT;
        /// <summary>
        /// When checked, the CT values come from numCT1 and numCT2 instead of the list entry. Its
        /// handler swaps the CT panels.
        /// </summary>
        private System.Windows.Forms.RadioButton rbtnCT2;
        /// <summary>
        /// Checked in the designer, so the parsed cmbCT entry is used unless the user picks custom
        /// input.
        /// </summary>
        private System.Windows.Forms.RadioButton rbtnCT1;
        /// <summary>
        /// When checked, the VT values come from numPT1 and numPT2. Its handler swaps the VT
        /// panels.
        /// </summary>
        private System.Windows.Forms.RadioButton rbtnVT2;
        /// <summary>
        /// Checked in the designer, so the parsed cmbVT entry is used by default.
        /// </summary>
        private System.Windows.Forms.RadioButton rbtnVT1;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Holds numCT1 and numCT2. It is shown only while rbtnCT2 is checked.
        /// </summary>
        private System.Windows.Forms.Panel panelCT;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Holds only a caption label. It is shown while list mode is active.
        /// </summary>
        private System.Windows.Forms.Panel panelCT2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panelVT;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel panelVT2;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// Offers "CT connected" and "CT&amp;VT connected". Its handler refills cmbVT_PS and
        /// cmbVT_SS with different value sets.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbConected;
        private System.Windows.Forms.Label label11;
        /// <summary>
        /// Offers "3P3W" and "3P4W". Its handler switches the side labels between line-to-line and
        /// line-to-neutral.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbPW;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.ComboBox comboBox4;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Read-only. It is reset to "1" whenever the connection type changes.
        /// </summary>
        private System.Windows.Forms.TextBox txtVTRatio;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox cmbVT_PS;
        private System.Windows.Forms.ComboBox cmbVT_SS;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.NumericUpDown nudVT;
        private System.Windows.Forms.NumericUpDown nudCT;
        /// <summary>
        /// Gates both VT steps (500068 and 500069) in read and write.
        /// </summary>
        private System.Windows.Forms.CheckBox ckVT;
        /// <summary>
        /// Gates both CT steps (500066 and 500067) in read and write.
        /// </summary>
        private System.Windows.Forms.CheckBox ckCT;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown numericUpDown2;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Created by the main form. canread and canwrite set the initial Enabled state of the Read
        /// and Write buttons.
        /// </summary>
        public CTPT(Main_CN8N503 m, bool canread, bool canwrite)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Kept for logging. Every handler casts it back to Main_CN8N503 before writing to its
			// log.
			main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;

            // The configuration file is looked up in the application's startup folder, not the
            // working directory.
            f.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
        }
        /// <summary>
        /// Fills the VT and CT lists from the "CTPT" section of sys.cfg and sets the primary-side
        /// maximums. If reading a section throws, built-in defaults are used. Runs from Load, after
        /// the font settings.
        /// </summary>
        private void GetLocalLanguage()
        {
            // The control's Text and both button captions come from language keys and replace the
            // designer text, such as "抄表" and "编程".
            this.Text = lang.GetLanguage("CTPT");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            // The master checkbox shows the same text as the control title.
            ckCTPT.Text = lang.GetLanguage("CTPT");
            try
            {
                // The third argument is used when the key is absent. That default list ends at
                // 750kV and uses 100 V secondaries, unlike the 110 V entries of the starting list.
                string str = f.ReadStrValue("CTPT", "PT", "1/1,10kV/100V,35kV/100V,66kV/100V,110kV/100V,220kV/100V,500kV/100V,750kV/100V");
                // Entries are kept exactly as split, spaces included, so " 10kV/100V" would never
                // match a rebuilt "10kV/100V". An empty setting yields one empty entry.
                VT = str.Split(',');
                // The unit check ignores case. Any 'v' anywhere in the configured list counts as
                // having a unit.
                bPTHaveUnit = str.ToUpper().Contains("V");
                // A list with no '/' at all holds plain ratios. The secondary-side read and write
                // steps are then skipped.
                bPTRatio = !str.Contains("/");
            }
            catch
            {
                // The one-entry fallback still satisfies the SelectedIndex = 0 below.
                VT = new string[] { "1/1" };
                bPTHaveUnit = true;
                bPTRatio = false;
            }
            // Binding a DataSource replaces the designer's Items. Index 0 needs at least one
            // entry, and a split list always has one.
            cmbVT.DataSource = VT;
            // Selects the first entry, which is "1/1" in both the default and the fallback list.
            cmbVT.SelectedIndex = 0;
            // Only a list with unit letters has its last entry parsed for a maximum. A plain-ratio
            // list gets the fixed ceiling.
            if (bPTHaveUnit)
            {
                try
                {
                    // The maximum comes from the last list entry, so the list is expected to be in
                    // ascending order. Example: "110kV/110V" gives "110KV", then "110000", so the
                    // maximum is 110000. "KV" must be replaced before "V"; otherwise "110KV" would
                    // become "110K" and fail to parse.
                    numPT1.Maximum = Convert.ToInt32(VT[VT.Length - 1].Split('/')[0].ToUpper().Replace("KV", "000").Replace("V", ""));
                }
                catch
                {
                    // Used when the last entry does not parse. It equals what the default list's
                    // last entry, "750kV/100V", would give.
                    numPT1.Maximum = 750000;
                }
            }
            else
            {
                // A plain-ratio list has no volts to parse, so the custom primary may go up to
                // 750000.
                numPT1.Maximum = 750000;
            }

            try
            {
                // The default runs from 1/1 through 30 A up to 6000 A, all with a 5 A secondary.
                string str = f.ReadStrValue("CTPT", "CT", "1/1,30A/5A,40A/5A,50A/5A,60A/5A,75A/5A,100A/5A,120A/5A,150A/5A,200A/5A,300A/5A,400A/5A,500A/5A,600A/5A,800A/5A,1000A/5A,1200A/5A,1500A/5A,2000A/5A,2500A/5A,3000A/5A,4000A/5A,5000A/5A,6000A/5A");
                // Each comma-separated entry becomes a combo item exactly as written. Read-back
                // values are matched against this text.
                CT_High = str.Split(',');
                // The unit check ignores case, as for the VT list.
                bCTHaveUnit = str.ToUpper().Contains("A");
                // As with the VT list, a list with no '/' marks plain ratios, and the CT secondary
                // step is then skipped in both read and write.
                bCTRatio = !str.Contains("/");
            }
            catch
            {
                // The fallback is the same text as the default, so a failed section read behaves
                // like a missing key.
                CT_High = ("1/1,30A/5A,40A/5A,50A/5A,60A/5A,75A/5A,100A/5A,120A/5A,150A/5A,200A/5A,300A/5A,400A/5A,500A/5A,600A/5A,800A/5A,1000A/5A,1200A/5A,1500A/5A,2000A/5A,2500A/5A,3000A/5A,4000A/5A,5000A/5A,6000A/5A").Split(',');
                bCTHaveUnit = true;
                bCTRatio = false;
            }
            // Binding replaces any Items. The read handler's Items.Contains then compares against
            // these exact strings.
            cmbCT.DataSource = CT_High;
            // Selects "1/1" with the shipped lists.
            cmbCT.SelectedIndex = 0;
            if (bCTHaveUnit)
            {
                try
                {
                    // Example: a last entry of "6000A/5A" gives "6000", so the maximum is 6000.
                    // The fallback below matches the designer's maximum.
                    numCT1.Maximum = Convert.ToInt32(CT_High[CT_High.Length - 1].Split('/')[0].ToUpper().Replace("A", ""));
                }
                catch
                {
                    // Used when the last entry lacks a number, for example "5000A/5A ".
                    numCT1.Maximum = 6000;
                }
            }
            else
            {
                // A plain-ratio CT list uses the designer ceiling of 6000.
                numCT1.Maximum = 6000;
            }

            // Captions for the two ratio checkboxes, taken from language keys.
            ckCT.Text = lang.GetLanguage("CurrentTransformerRatio");
            ckVT.Text = lang.GetLanguage("VoltageTransformerRatio");

        }

        private void btnWriteMeter_Click_1(object sender, System.EventArgs e)
        {
            IniFiles.IniFiles f = new IniFiles.IniFiles();
            f.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COM = f.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(f.ReadStrValue("COM", "BaudRate", "1200"));
            int Sleeptime = Convert.ToInt32(f.ReadStrValue("COM", "SleeppingTime", "200"));
            int Waittime = Convert.ToInt32(f.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 nums = Convert.ToUInt32(f.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(f.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = f.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = f.ReadStrValue("Config", "PriAddr", "17");
            string DevAddr = f.ReadStrValue("Config", "MeterAddr", "");
            string password = f.ReadStrValue("Config", "Password", "");
            protocol.SetCom(COM, BaudRate);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), DevAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = password;
            protocol.SleeppingTime = Sleeptime;
            protocol.WaittingTime = Waittime;

            string strRead = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                (main as Main_CN8N503).WriteLogInRichedit(Color.Black, System.Environment.NewLine + lang.GetLanguage("ShakeHand") + "......");

                if (!protocol.ShakingHand(ref strRead))
                {
                    (main as Main_CN8N503).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + System.Environment.NewLine);
                    dlg.ErrorDlg(lang.GetLanguage(strRead));
                    return;
                }
                (main as Main_CN8N503).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + System.Environment.NewLine);
                string sql = string.Empty;
                string strCommand = string.Empty;
                string strCmdName = string.Empty;
                int nCommand = 0;
                for (nCommand = 1; nCommand < 3; nCommand++)
                {
                    Application.DoEvents();
                    if (stop) return;

                    int CmdId = 0;
                    switch (nCommand)
                    {
                        case 0:
                            if (!ckCTPT.Checked) continue;
                            CmdId = 500071;
                            (main as Main_CN8N503).WriteLogInRichedit(Color.Black, ckCTPT.Text + "......");
                            break;
                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, CmdId);
                    DataTable dtCmd = database.GetTable(sql);
                    if (dtCmd.Rows.Count == 0) continue;
                    string DataUnits = "";
                    int nScaler = 0;
                    sql = dtCmd.Rows[0]["Obis"].ToString();
                    int nCmdId = Convert.ToInt32(dtCmd.Rows[0]["CmdID"].ToString());
                    string[] Obis = sql.Split('.');
                    sql = "";
                    for (int i = 0; i < Obis.Length; i++) sql = sql + Convert.ToByte(Obis[i]).ToString("X2");
                    strCommand = dtCmd.Rows[0]["ClassID"].ToString() + sql + dtCmd.Rows[0]["Attribute"].ToString();
                    nScaler = Convert.ToInt16(dtCmd.Rows[0]["scaler"].ToString());
                    DataUnits = dtCmd.Rows[0]["DataUnits"].ToString();

                    string cls = dtCmd.Rows[0]["ClassID"].ToString();
                    if ((cls == "0003" || cls == "0004") && dtCmd.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string attrCmd = dtCmd.Rows[0]["ClassID"].ToString() + sql + "0300";
                        protocol.MeterCmd = attrCmd;
                        sql = protocol.Read();
                        if (sql == "" || sql == null)
                        {
                            (main as Main_CN8N503).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + System.Environment.NewLine);
                            continue;
                        }
                        sql = format.GetDetailData_DLMS(sql);
                        string[] units = sql.Split(',');
                        nScaler = Convert.ToInt16(units[0]);
                        DataUnits = format.GetDlmsUnit(Convert.ToByte(units[1]));
                    }
                    protocol.MeterCmd = strCommand;
                    sql = protocol.Read();
                    if (sql == "" || sql == null)
                    {
                        (main as Main_CN8N503).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + System.Environment.NewLine);
                        continue;
                    }
                    (main as Main_CN8N503).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + System.Environment.NewLine);
                    string strRetdata = "";
                    switch (nCommand)
                    {
                        case 0:
                            strRetdata = sql.Substring(4);
                            numCT1.Value = Convert.ToInt32(strRetdata.Substring(0, 8), 16);
                            numCT2.Value = Convert.ToInt32(strRetdata.Substring(8, 4), 16) / 10.0M;
                            if (this.rbtnCT1.Checked)
                            {
                                string strCT = numCT1.Value.ToString() + "A/" + numCT2.Value.ToString() + "A";
                                if (this.cmbCT.Items.Contains(strCT))
                                {
                                    this.cmbCT.Text = strCT;
                                }
                                else
                                {
                                    rbtnCT2.Checked = true;
                                }
                            }
                            if (groupBox2.Enabled)
                            {
                                numPT1.Value = Convert.ToInt32(strRetdata.Substring(12, 8), 16);
                                numPT2.Value = Convert.ToInt32(strRetdata.Substring(20, 4), 16) / 10.0M;
                                string strVT = numPT1.Value.ToString() + "kV/" + numPT2.Value.ToString() + "V";
                                if (numPT1.Value == 1 && numPT2.Value == 1) strVT = "1/1";
                                if (this.cmbVT.Items.Contains(strVT))
                                {
                                    this.cmbVT.Text = strVT;
                                }
                                else
                                {
                                    rbtnVT2.Checked = true;
                                }
                            }
                            break;

                    }

                }
            }
            catch (Exception ex)
            {
                (main as Main_CN8N503).WriteLogInRichedit(Color.Black, ex.Message + System.Environment.NewLine);
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes the ticked ratios to the meter. Inputs are checked before the serial port is
        /// opened, so a rejected ratio never touches the meter.
        /// </summary>
        private void btnWriteMeter_Click(object sender, System.EventArgs e)
        {
            // An entry such as "33kV/110V" splits into two parts. A plain ratio such as "1" has
            // only one part, so reading part [1] throws and the secondary falls back to 1.
            string[] strVT = cmbVT.Text.Split('/');
            // "150A/5A" splits into "150A" and "5A". A plain "30" gives just one part.
            string[] strCT = cmbCT.Text.Split('/');
            // Each value starts at 1. Only the secondaries can keep that 1, when their part is
            // missing or does not parse.
            int intVT1 = 1;
            int intVT2 = 1;
            int intCT1 = 1;
            int intCT2 = 1;
            try
            {
                // "33kV" becomes "33000", so the primary is in volts. An unparsable primary stops
                // the write with an error dialog.
                intVT1 = Convert.ToInt32(strVT[0].ToUpper().Replace("KV", "000").Replace("V", ""));
            }
            catch
            {
                // An unparsable primary, such as an empty entry, ends the click before any COM
                // setting is read.
                dlg.ErrorDlg(lang.GetLanguage("VTRatioError"));
                return;
            }
            try
            {
                // "110V" becomes 110.
                intVT2 = Convert.ToInt32(strVT[1].ToUpper().Replace("KV", "000").Replace("V", ""));
            }
            catch
            {
                // Example: the entry "1" alone keeps the secondary at 1, which makes the ratio
                // 1/1.
                intVT2 = 1;
            }
            try
            {
                // "150A" becomes 150. An unparsable primary stops the write.
                intCT1 = Convert.ToInt32(strCT[0].ToUpper().Replace("A", ""));
            }
            catch
            {
                // An entry such as "30" still parses, because Replace("A", "") leaves "30".
                dlg.ErrorDlg(lang.GetLanguage("CTRatioError"));
                return;
            }
            try
            {
                intCT2 = Convert.ToInt32(strCT[1].ToUpper().Replace("A", ""));
            }
            catch
            {
                // Example: "30" has no second part, so the secondary stays 1 and the ratio is 30.
                intCT2 = 1;
            }

            // The VT checks run only when the VT box is ticked, so an unticked side is never
            // validated. "1/1" passes with 1 % 1 = 0.
            if (ckVT.Checked)
            {
                // && binds tighter than ||, so each radio button is tested only against its own
                // inputs. Example from the list: 33000 % 110 = 0, so "33kV/110V" passes.
                if (rbtnVT2.Checked && (numPT2.Value == 0 || numPT1.Value % numPT2.Value != 0) || rbtnVT1.Checked && intVT1 % intVT2 != 0)
                {
                    // Nothing has been sent yet and the port has not been opened.
                    dlg.ErrorDlg(lang.GetLanguage("VTRatioShouldBeInteger"));
                    return;
                }
            }
            // The CT checks run only when the CT box is ticked. The remainder check comes first,
            // then the ratio limit.
            if (ckCT.Checked)
            {
                // Example from the list: 150 % 5 = 0, so "150A/5A" passes.
                if (rbtnCT2.Checked && numCT1.Value % numCT2.Value != 0 || rbtnCT1.Checked && intCT1 % intCT2 != 0)
                {
                    // Example: custom 100 A over 3 A gives 100 % 3 = 1, so the write stops here.
                    dlg.ErrorDlg(lang.GetLanguage("CTRatioShouldBeInteger"));
                    return;
                }
                else if (intCT1 / intCT2 > 2000)
                {
                    // The limit uses integer division of the parsed list values. Example:
                    // "3000A/5A" gives 600 and passes, while "12000A/5A" would give 2400 and stop.
                    dlg.ErrorDlg(lang.GetLanguage("CTRatioShouldBeLessThan2000"));
                    return;
                }
            }
            // These conversions run outside the try. A non-numeric setting throws out of the
            // handler before the port is opened, so the finally block is not reached.
            string COM = f.ReadStrValue("COM", "COM", "COM1");
            // Baud rate and the two timing values must parse as integers. The defaults are 1200,
            // 200 and 1500.
            int BaudRate = Convert.ToInt32(f.ReadStrValue("COM", "BaudRate", "1200"));
            int Sleeptime = Convert.ToInt32(f.ReadStrValue("COM", "SleeppingTime", "200"));
            int Waittime = Convert.ToInt32(f.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 nums = Convert.ToUInt32(f.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared before the run so that an earlier stop does not end this one.
            stop = false;
            // A new protocol object is built on each click, so nothing but the settings read here
            // carries over between runs.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts "True" or "False" in any case. Any other text throws.
            protocol.RS485 = Convert.ToBoolean(f.ReadStrValue("COM", "RS485", "False"));
            // Keys that are absent give empty strings. An empty MeterAddr is padded to "00" below.
            string MeterNo = f.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = f.ReadStrValue("Config", "PriAddr", "17");
            string DevAddr = f.ReadStrValue("Config", "MeterAddr", "");
            string password = f.ReadStrValue("Config", "Password", "");
            // The port name and baud rate, then addresses, password and timings, are all set
            // before the handshake.
            protocol.SetCom(COM, BaudRate);
            // Addresses are left-padded to at least two characters, so "1" becomes "01". The
            // default "17" is unchanged.
            protocol.SetPara(PriAddr.PadLeft(2, '0'), DevAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = password;
            // Both timing values go to the protocol as read from the config.
            protocol.SleeppingTime = Sleeptime;
            protocol.WaittingTime = Waittime;

            string strRead = "";
            FormatData format = new FormatData();
            try
            {
                // The wait cursor and the disabled Write button last for the whole run. Both are
                // restored in the finally block.
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                (main as Main_CN8N503).WriteLogInRichedit(Color.Black, System.Environment.NewLine + lang.GetLanguage("ShakeHand") + "......");

                // On failure, strRead is used as a language key for the dialog. The finally block
                // still resets the meter and closes the port.
                if (!protocol.ShakingHand(ref strRead))
                {
                    (main as Main_CN8N503).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + System.Environment.NewLine);
                    dlg.ErrorDlg(lang.GetLanguage(strRead));
                    return;
                }
                (main as Main_CN8N503).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + System.Environment.NewLine);
                // sql is reused in turn for the query text, the dotted OBIS text and its hex form.
                string sql = string.Empty;
                string strCommand = string.Empty;
                string strCmdName = string.Empty;
                // Holds the decimal text of the value for the current step. Each case sets it
                // before the value is packed.
                string strParameter = string.Empty;
                int nCommand = 0;
                // Four steps run in a fixed order: VT primary (500068), VT secondary (500069), CT
                // primary (500066), CT secondary (500067). A step is skipped when its box is
                // unticked. The secondary steps are also skipped for ratio-only lists. A failed
                // write is logged and the next step still runs.
                for (nCommand = 0; nCommand < 4; nCommand++)
                {
                    // DoEvents keeps the window responsive between meter exchanges. The stop flag
                    // is checked right after it.
                    Application.DoEvents();
                    // Returns inside the try, so the finally block still runs.
                    if (stop) return;

                    int CmdId = 0;
                    switch (nCommand)
                    {
                        case 0:
                            if (!ckVT.Checked) continue;
                            // Step 0 writes the VT primary in volts. Example: the list entry
                            // "33kV/110V" sends "33000".
                            CmdId = 500068;
                            if (rbtnVT1.Checked)
                            {
                                strParameter = intVT1.ToString();
                            }
                            else
                            {
                                // The int cast drops any fractional part of a custom primary
                                // value.
                                strParameter = ((int)numPT1.Value).ToString();
                            }
                            (main as Main_CN8N503).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500068") + "...");
                            break;
                        case 1:
                            if (!ckVT.Checked) continue;
                            if (bPTRatio) continue;
                            // Step 1 writes the VT secondary. Example: "33kV/110V" sends "110".
                            // Custom mode sends numPT2's text.
                            CmdId = 500069;
                            if (rbtnVT1.Checked)
                            {
                                strParameter = intVT2.ToString();
                            }
                            else
                            {
                                strParameter = numPT2.Value.ToString();
                            }
                            (main as Main_CN8N503).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500069") + "...");
                            break;
                        case 2:
                            if (!ckCT.Checked) continue;
                            // Step 2 writes the CT primary in amps. Example: "150A/5A" sends
                            // "150".
                            CmdId = 500066;
                            if (rbtnCT1.Checked)
                            {
                                strParameter = intCT1.ToString();
                            }
                            else
                            {
                                strParameter = ((int)numCT1.Value).ToString();
                            }
                            (main as Main_CN8N503).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500066") + "...");
                            break;
                        case 3:
                            if (!ckCT.Checked) continue;
                            if (bCTRatio) continue;
                            // Step 3 writes the CT secondary. Example: "150A/5A" sends "5".
                            CmdId = 500067;
                            if (rbtnCT1.Checked)
                            {
                                strParameter = intCT2.ToString();
                            }
                            else
                            {
                                strParameter = ((int)numCT2.Value).ToString();
                            }
                            (main as Main_CN8N503).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500067") + "...");
                            break;
                    }
                    // CmdId is an integer, so the query only ever contains digits. If no row is
                    // found, the step is skipped without a success or failure entry after its
                    // "..." log.
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    // CmdId is set by whichever case ran. Steps whose case used continue never
                    // reach this query.
                    sql = string.Format(sql, CmdId);
                    DataTable dtCmd = database.GetTable(sql);
                    // A missing command row skips the step without touching the meter.
                    if (dtCmd.Rows.Count == 0) continue;
                    // Obis holds dotted-decimal text, which is converted to hex below.
                    sql = dtCmd.Rows[0]["Obis"].ToString();
                    // The DataType column is passed to PackDlmsFormatData as the length or format
                    // of the written value.
                    int nDataLen = Convert.ToInt16(dtCmd.Rows[0]["DataType"].ToString());
                    string[] Obis = sql.Split('.');
                    sql = "";
                    // Dotted-decimal OBIS becomes hex, e.g. "1.0.0.4.2.255" becomes
                    // "0100000402FF". Each part must be 0 to 255. Otherwise Convert.ToByte throws
                    // and the outer catch ends the whole run.
                    for (int i = 0; i < Obis.Length; i++) sql = sql + Convert.ToByte(Obis[i]).ToString("X2");
                    // Write_YN is passed straight to WriteOrAction.
                    protocol.WriteOrAction = (int)Convert.ToInt16(dtCmd.Rows[0]["Write_YN"].ToString());
                    // The command is ClassID, then OBIS hex, then Attribute, e.g. "0003" +
                    // "0100000402FF" + "0200".
                    protocol.MeterCmd = dtCmd.Rows[0]["ClassID"].ToString() + sql + dtCmd.Rows[0]["Attribute"].ToString();
                    // The step's decimal text is packed into the meter's data format according to
                    // the DataType column.
                    protocol.WriteData = this.format.PackDlmsFormatData(strParameter, nDataLen);
                    // Write reports failure through its return value. ReturnErrorInfo then
                    // supplies the logged reason.
                    if (!protocol.Write())
                    {
                        (main as Main_CN8N503).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + System.Environment.NewLine);
                        // A failed step does not stop the loop, so later steps are still
                        // attempted.
                        continue;
                    }
                    (main as Main_CN8N503).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + System.Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
                (main as Main_CN8N503).WriteLogInRichedit(Color.Black, ex.Message + System.Environment.NewLine);
            }
            finally
            {
                // Always runs, including after a handshake failure or an early return. It leaves
                // the meter reset and the port closed.
                protocol.ResetMeter();
                protocol.CloseCom();
                // Restores the cursor and re-enables the Write button, even after a
                // validation-free early return or an exception.
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

	

		/// <summary>
		/// Reads the ticked ratios from the meter into the numeric boxes and selects the matching
		/// list entry. The step order and skip rules are the same as for writing.
		/// </summary>
		private void btnReadMeter_Click(object sender, System.EventArgs e)
		{
			// The read handler uses its own reader for the same sys.cfg, not the field.
			IniFiles.IniFiles f = new IniFiles.IniFiles();
			f.IniFileName = Application.StartupPath + "\\sys.cfg";
			string COM = f.ReadStrValue("COM","COM","COM1");
			int BaudRate = Convert.ToInt32(f.ReadStrValue("COM","BaudRate","1200"));
			int Sleeptime = Convert.ToInt32(f.ReadStrValue("COM","SleeppingTime","200"));
			int Waittime = Convert.ToInt32(f.ReadStrValue("COM","WaittingTime","1500"));
			UInt32 nums = Convert.ToUInt32(f.ReadStrValue("Config","LoopNums","1"));
			// Cleared so that a stop left over from an earlier run does not end this one at once.
			stop = false;
			// A fresh DLMS protocol object per click, configured the same way as in the write
			// path.
			Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(f.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = f.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = f.ReadStrValue("Config", "PriAddr", "17");
            string DevAddr = f.ReadStrValue("Config", "MeterAddr", "");
            string password = f.ReadStrValue("Config", "Password", "");
            protocol.SetCom(COM, BaudRate);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), DevAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = password;
			protocol.SleeppingTime = Sleeptime;
			protocol.WaittingTime = Waittime;
            
			string strRead = "";
			FormatData format = new FormatData();
            string strRetUint = string.Empty;
            string strCmdName = string.Empty;
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Disabled for the whole run and re-enabled in the finally block.
				btnReadMeter.Enabled = false;
				(main as Main_CN8N503).WriteLogInRichedit(Color.Black,System.Environment.NewLine + lang.GetLanguage("ShakeHand") + "......");
				
				// No step runs until the handshake succeeds. On failure, the dialog text is the
				// protocol's returned text looked up as a language key.
				if (!protocol.ShakingHand(ref strRead))
				{
					(main as Main_CN8N503).WriteLogInRichedit(Color.Red,lang.GetLanguage("Failure") + "("+ protocol.ReturnErrorInfo +")"+System.Environment.NewLine);
					dlg.ErrorDlg(lang.GetLanguage(strRead));
					return;
				}
                (main as Main_CN8N503).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + System.Environment.NewLine);
                string sql = string.Empty;
                string strCommand = string.Empty;
                int nCommand = 0;
                // Steps 0 and 2 must run before 1 and 3. The secondary steps build the combo text
                // from the primary value already in the numeric box.
                for (nCommand = 0; nCommand < 4; nCommand++)
                {
                    // As in the write loop, the window stays responsive and a stop request ends
                    // the run inside the try.
                    Application.DoEvents();
                    if (stop) return;

                    int CmdId = 0;
                    switch (nCommand)
                    {
                        case 0:
                            if (!ckVT.Checked) continue;
                            // Step 0 reads the VT primary. It uses the same command IDs as the
                            // write path, so both paths address the same objects.
                            CmdId = 500068;
                            (main as Main_CN8N503).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500068") + "...");
                            break;
                        case 1:
                            if (!ckVT.Checked) continue;
                            if (bPTRatio) continue;
                            // Step 1 reads the VT secondary and then matches the VT list.
                            CmdId = 500069;
                            (main as Main_CN8N503).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500069") + "...");
                            break;
                        case 2:
                            if (!ckCT.Checked) continue;
                            // Step 2 reads the CT primary.
                            CmdId = 500066;
                            (main as Main_CN8N503).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500066") + "...");
                            break;
                        case 3:
                            if (!ckCT.Checked) continue;
                            if (bCTRatio) continue;
                            // Step 3 reads the CT secondary and then matches the CT list.
                            CmdId = 500067;
                            (main as Main_CN8N503).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd500067") + "...");
                            break;
                    }
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, CmdId);
                    DataTable dtCmd = database.GetTable(sql);
                    // A missing row skips the step with no result logged after its "..." line.
                    if (dtCmd.Rows.Count == 0) continue;
                    // Scaler and unit start from the database columns. The register branch below
                    // can replace them with the meter's own values.
                    string DataUnits = "";
                    int nScaler = 0;
                    sql = dtCmd.Rows[0]["Obis"].ToString();
                    // Passed to GetDetailDataWithScalerAndUnit together with the raw reply.
                    int nCmdId = Convert.ToInt32(dtCmd.Rows[0]["CmdID"].ToString());
                    string[] Obis = sql.Split('.');
                    sql = "";
                    // The same OBIS-to-hex conversion as in the write path. A part outside 0 to
                    // 255 throws to the outer catch.
                    for (int i = 0; i < Obis.Length; i++) sql = sql + Convert.ToByte(Obis[i]).ToString("X2");
                    // Value command: ClassID, then OBIS hex, then Attribute. It is kept here
                    // because sql is overwritten below.
                    strCommand = dtCmd.Rows[0]["ClassID"].ToString() + sql + dtCmd.Rows[0]["Attribute"].ToString();
                    nScaler = Convert.ToInt16(dtCmd.Rows[0]["scaler"].ToString());
                    DataUnits = dtCmd.Rows[0]["DataUnits"].ToString();

                    string cls = dtCmd.Rows[0]["ClassID"].ToString();
                    // For a Register (class 3) or Extended Register (class 4) value attribute,
                    // attribute 3 (scaler_unit) is read first. The meter's own scaler and unit
                    // then replace the database columns.
                    if ((cls == "0003" || cls == "0004") && dtCmd.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        // sql still holds the OBIS hex here, so it is reused to build the
                        // attribute 3 command.
                        string attrCmd = dtCmd.Rows[0]["ClassID"].ToString() + sql + "0300";
                        // Sets the attribute 3 command for the scaler and unit read.
                        protocol.MeterCmd = attrCmd;
                        sql = protocol.Read();
                        if (sql == "" || sql == null)
                        {
                            (main as Main_CN8N503).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + System.Environment.NewLine);
                            // Unlike the write loop, a failed read ends the whole run, not just
                            // this step. The finally block still closes the port.
                            return;
                        }
                        // Turns the raw scaler_unit reply into detail text.
                        sql = format.GetDetailData_DLMS(sql);
                        // The detail text is expected as "scaler,unit". The unit code must fit in
                        // a byte.
                        string[] units = sql.Split(',');
                        nScaler = Convert.ToInt16(units[0]);
                        DataUnits = format.GetDlmsUnit(Convert.ToByte(units[1]));
                    }
                    // After the optional scaler_unit read, the value command built earlier is
                    // sent.
                    protocol.MeterCmd = strCommand;
                    sql = protocol.Read();
                    if (sql == "" || sql == null)
                    {
                        (main as Main_CN8N503).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + System.Environment.NewLine);
                        // A failed value read also ends the whole run. The finally block still
                        // closes the port.
                        return;
                    }
                    // The result must parse as a plain decimal in the cases below.
                    sql = format.GetDetailDataWithScalerAndUnit(nCmdId, sql, nScaler, DataUnits);
                    // Built fresh for each step and compared with the list entries.
                    string strVT = "";
                    string strCT = "";
                    switch (nCommand)
                    {
                        case 0:
                            try
                            {
                                // This catch handles both a non-numeric result and a value outside
                                // the control's Minimum or Maximum. The box is reset to 1, which
                                // is within every range here. The step ends without a "Success"
                                // log.
                                numPT1.Value = Convert.ToDecimal(sql);
                            }
                            catch(Exception ex)
                            {
                                // 1 is within the range of every numeric box here, so this reset
                                // cannot throw itself.
                                numPT1.Value = 1;
                                (main as Main_CN8N503).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ex.Message + ")" + System.Environment.NewLine);
                                continue;
                            }
                            // With a ratio-only list, the primary value alone is the ratio, so it
                            // is matched directly.
                            if (bPTRatio)
                            {
                                // Example: with a list "1,10,20" and a reply of 10, the text "10"
                                // is found and selected.
                                strVT = numPT1.Value.ToString();
                                if (this.cmbVT.Items.Contains(strVT))
                                {
                                    this.cmbVT.Text = strVT;
                                }
                                else
                                {
                                    // Index -1 clears the combo so an earlier selection is not
                                    // shown as the meter's value.
                                    cmbVT.SelectedIndex = -1;
                                    (main as Main_CN8N503).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + strVT + ")" + System.Environment.NewLine);
                                }
                            }
                            // For a list with '/', nothing is matched yet. Step 1 builds the full
                            // text once the secondary is known.
                            break;
                        case 1:
                            try
                            {
                                // A reply above numPT2's maximum of 500 lands in the catch below.
                                numPT2.Value = Convert.ToDecimal(sql);
                            }
                            catch (Exception ex)
                            {
                                // Resets only the secondary box. The primary from step 0 stays as
                                // read.
                                numPT2.Value = 1;
                                (main as Main_CN8N503).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ex.Message + ")" + System.Environment.NewLine);
                                continue;
                            }
                            // The text is built only after the secondary is known, using the
                            // primary read in step 0.
                            strVT = "1/1";
                            // Defaults to "1/1" before the branches below replace it.
                            if (!bPTRatio)
                            {
                                // Example: 33000 and 110 give "33kV/110V". The result must match a
                                // list entry character for character.
                                strVT = (numPT1.Value / 1000).ToString() + (bPTHaveUnit ? "kV/" : "/") + numPT2.Value.ToString() + (bPTHaveUnit ? "V" : "");
                            }
                            else
                            {
                                // Example: 1000 and 100 give "10".
                                strVT = numPT2.Value == 0 ? "" : (numPT1.Value / numPT2.Value).ToString();
                            }
                            // Without this line, 1 and 1 would render as "0.001kV/1V" and never
                            // match "1/1".
                            if (numPT1.Value == 1 && numPT2.Value == 1) strVT = !bPTRatio ? "1/1" : "1";

                            // Items.Contains compares against the bound strings, so the match is
                            // on exact text.
                            if (this.cmbVT.Items.Contains(strVT))
                            {
                                this.cmbVT.Text = strVT;
                            }
                            else
                            {
                                cmbVT.SelectedIndex = -1;
                                (main as Main_CN8N503).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + strVT + ")" + System.Environment.NewLine);
                            }
                            // The "Success" line after the switch is also written when a match
                            // fails.
                            break;
                        case 2:
                            try
                            {
                                // A reply outside 1 to numCT1's maximum lands in the catch below.
                                numCT1.Value = Convert.ToDecimal(sql);
                            }
                            catch (Exception ex)
                            {
                                // 1 is numCT1's minimum, so the reset stays in range.
                                numCT1.Value = 1;
                                (main as Main_CN8N503).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ex.Message + ")" + System.Environment.NewLine);
                                continue;
                            }
                            // For a plain-ratio CT list, the primary reply is the ratio itself and
                            // is matched at once.
                            if (bCTRatio)
                            {
                                // Example: a list "1,30,40" and a reply of 30 give "30", which is
                                // selected.
                                strCT = numCT1.Value.ToString();
                                if (this.cmbCT.Items.Contains(strCT))
                                {
                                    this.cmbCT.Text = strCT;
                                }
                                else
                                {
                                    cmbCT.SelectedIndex = -1;
                                    (main as Main_CN8N503).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + strCT + ")" + System.Environment.NewLine);
                                }
                            }
                            // For a CT list with '/', matching waits for step 3.
                            break;
                        case 3:
                            try
                            {
                                // A reply above numCT2's maximum of 50, or below 1, lands in the
                                // catch below.
                                numCT2.Value = Convert.ToDecimal(sql);
                            }
                            catch (Exception ex)
                            {
                                // 1 is both numCT2's minimum and its designer default.
                                numCT2.Value = 1;
                                (main as Main_CN8N503).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ex.Message + ")" + System.Environment.NewLine);
                                continue;
                            }
                            // Defaults to "1/1" before the branches replace it.
                            strCT = "1/1";
                            if (!bCTRatio)
                            {
                                // Example: 150 and 5 give "150A/5A". No division by 1000 is needed
                                // because the list holds amps directly.
                                strCT = numCT1.Value.ToString() + (bCTHaveUnit ? "A/" : "/") + numCT2.Value.ToString() + (bCTHaveUnit ? "A" : "");
                            }
                            else
                            {
                                // Example: 150 and 5 give "30".
                                strCT = (numCT1.Value / numCT2.Value).ToString();
                            }
                            // Keeps a 1:1 transformer matching the "1/1" or "1" entry.
                            if (numCT1.Value == 1 && numCT2.Value == 1) strCT = !bCTRatio ? "1/1" : "1";
                            // Compares against the bound CT strings by exact text.
                            if (this.cmbCT.Items.Contains(strCT))
                            {
                                this.cmbCT.Text = strCT;
                            }
                            else
                            {
                                // Clears the selection so that an earlier entry is not taken for
                                // the meter's value.
                                cmbCT.SelectedIndex = -1;
                                (main as Main_CN8N503).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + strCT + ")" + System.Environment.NewLine);
                            }

                            // Ends the CT secondary step. Control then falls through to the
                            // "Success" line.
                            break;
                    }

                    (main as Main_CN8N503).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + System.Environment.NewLine);
                }

                
            }
            catch(Exception ex)
            {
                (main as Main_CN8N503).WriteLogInRichedit(Color.Black,ex.Message + System.Environment.NewLine);
                // The finally block still resets the meter and closes the port after this return.
                return;
            }
            finally
            {
                // Resets the meter and closes the port on every exit path.
                protocol.ResetMeter();
                protocol.CloseCom();
                // Restores the cursor and re-enables the Read button.
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }

            
        }

        /// <summary>
        /// Fonts are applied before the language texts and lists are loaded.
        /// </summary>
        private void CTPT_Load(object sender, EventArgs e)
        {
            // Load uses its own reader for sys.cfg, with the same path as the constructor's.
            IniFiles.IniFiles f = new IniFiles.IniFiles();
            f.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";
            // FontSettingHelper applies the configured font settings to this control and its
            // children.
            FontSettingHelper.FontSettings(f, this);
            // Fills the captions and lists, and sets the flags that the read and write handlers
            // depend on.
            GetLocalLanguage();
        }

        private void cmbVT_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The custom-input panel shows with rbtnCT2, and the list panel shows otherwise. The radio
        /// buttons share a group, so unchecking rbtnCT2 also fires this handler.
        /// </summary>
        private void rbtnCT2_CheckedChanged(object sender, EventArgs e)
        {
            // Checked shows panelCT with the custom numbers and hides panelCT2, which holds only a
            // caption.
            if (rbtnCT2.Checked)
            {
                panelCT.Visible = true;
                panelCT2.Visible = false;
            }
            else
            {
                panelCT.Visible = false;
                panelCT2.Visible = true;
            }
        }

        /// <summary>
        /// Same as the CT handler, for the voltage side.
        /// </summary>
        private void rbtnVT2_CheckedChanged(object sender, EventArgs e)
        {
            // Checked shows panelVT with numPT1 and numPT2 and hides the caption-only panelVT2.
            if (rbtnVT2.Checked)
            {
                panelVT.Visible = true;
                panelVT2.Visible = false;
            }
            else
            {
                panelVT.Visible = false;
                panelVT2.Visible = true;
            }
        }

        /// <summary>
        /// Index 0 ("3P3W") labels the sides line-to-line. Any other index, including -1, labels
        /// them line-to-neutral.
        /// </summary>
        private void CmbPW_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 until the user picks an entry, and that case falls to the
            // line-to-neutral labels.
            switch (cmbPW.SelectedIndex)
            {
                case 0:
                    label13.Text = lang.GetLanguage("PrimarySide") + "(LL)";
                    label14.Text = lang.GetLanguage("SecondarySide") + "(LL)";
                    break;
                default:
                    label13.Text = lang.GetLanguage("PrimarySide") + "(LN)";
                    label14.Text = lang.GetLanguage("SecondarySide") + "(LN)";
                    break;
            }
        }

        /// <summary>
        /// Index 0 ("CT connected") offers low-voltage values on both sides, and other indexes
        /// offer high-voltage values. The two combos get separate arrays. Combos bound to one
        /// shared list in the same BindingContext would move their selections together.
        /// </summary>
        private void CmbConected_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Low-voltage values appear on both sides, so the ratio for these entries is 1.
            string[] LV1 = new string[] { "380V", "400V", "415V" };
            string[] LV2 = new string[] { "380V", "400V", "415V" };
            // High-voltage primaries run from 10 kV to 1000 kV.
            string[] HV1 = new string[] { "10kV", "11kV", "20kV", "22kV", "33kV", "35kV", "110kV", "220kV", "500kV", "800kV", "1000kV" };
            // Only 100 V and 110 V are offered as the high-voltage secondary.
            string[] HV2 = new string[] { "100V", "110V" };
            switch (cmbConected.SelectedIndex)
            {
                case 0:
                    // Binding replaces any Items. Index 0 then selects "380V" on both sides.
                    cmbVT_PS.DataSource = LV1;
                    cmbVT_SS.DataSource = LV2;
                    cmbVT_PS.SelectedIndex = 0;
                    cmbVT_SS.SelectedIndex = 0;
                    // The shown ratio is reset whenever the connection type changes.
                    txtVTRatio.Text = "1";
                    break;
                default:
                    // Index 0 selects "10kV" on the primary side and "100V" on the secondary side.
                    cmbVT_PS.DataSource = HV1;
                    cmbVT_SS.DataSource = HV2;
                    cmbVT_PS.SelectedIndex = 0;
                    cmbVT_SS.SelectedIndex = 0;
                    // The ratio box does not follow the selected pair. It always shows "1" after a
                    // connection change.
                    txtVTRatio.Text = "1";
                    break;
            }
        }

        /// <summary>
        /// Ticks or clears both ratio boxes together. Changing either one by hand does not update
        /// this box.
        /// </summary>
        private void CkCTPT_CheckedChanged(object sender, EventArgs e)
        {
            // ckCT and ckVT have no CheckedChanged handler, so setting them starts nothing else.
            ckCT.Checked = ckCTPT.Checked;
            ckVT.Checked = ckCTPT.Checked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // disposal runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base UserControl disposal also disposes the child controls added in
            // InitializeComponent.
            base.Dispose(disposing);
        }
     
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.nudVT = new System.Windows.Forms.NumericUpDown();
            this.nudCT = new System.Windows.Forms.NumericUpDown();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.cmbPW = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtVTRatio = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.cmbVT_PS = new System.Windows.Forms.ComboBox();
            this.cmbVT_SS = new System.Windows.Forms.ComboBox();
            this.cmbConected = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panelVT2 = new System.Windows.Forms.Panel();
            this.cmbVT = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.panelVT = new System.Windows.Forms.Panel();
            this.numPT2 = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numPT1 = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.rbtnVT2 = new System.Windows.Forms.RadioButton();
            this.rbtnVT1 = new System.Windows.Forms.RadioButton();
            this.ckVT = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panelCT2 = new System.Windows.Forms.Panel();
            this.cmbCT = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.panelCT = new System.Windows.Forms.Panel();
            this.numCT2 = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.numCT1 = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.rbtnCT2 = new System.Windows.Forms.RadioButton();
            this.rbtnCT1 = new System.Windows.Forms.RadioButton();
            this.ckCT = new System.Windows.Forms.CheckBox();
            this.ckCTPT = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCT)).BeginInit();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panelVT2.SuspendLayout();
            this.panelVT.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPT2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPT1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.panelCT2.SuspendLayout();
            this.panelCT.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCT2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCT1)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.cmbCT);
            this.gbMeterPara.Controls.Add(this.cmbVT);
            this.gbMeterPara.Controls.Add(this.label19);
            this.gbMeterPara.Controls.Add(this.label12);
            this.gbMeterPara.Controls.Add(this.numericUpDown2);
            this.gbMeterPara.Controls.Add(this.ckCT);
            this.gbMeterPara.Controls.Add(this.numericUpDown1);
            this.gbMeterPara.Controls.Add(this.ckVT);
            this.gbMeterPara.Controls.Add(this.nudVT);
            this.gbMeterPara.Controls.Add(this.nudCT);
            this.gbMeterPara.Controls.Add(this.groupBox5);
            this.gbMeterPara.Controls.Add(this.groupBox2);
            this.gbMeterPara.Controls.Add(this.groupBox1);
            this.gbMeterPara.Controls.Add(this.ckCTPT);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Size = new System.Drawing.Size(1076, 625);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(838, 78);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(11, 12);
            this.label19.TabIndex = 109;
            this.label19.Text = ":";
            this.label19.Visible = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(838, 49);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(11, 12);
            this.label12.TabIndex = 108;
            this.label12.Text = ":";
            this.label12.Visible = false;
            // 
            // numericUpDown2
            // 
            this.numericUpDown2.Location = new System.Drawing.Point(857, 76);
            this.numericUpDown2.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numericUpDown2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown2.Name = "numericUpDown2";
            this.numericUpDown2.ReadOnly = true;
            this.numericUpDown2.Size = new System.Drawing.Size(118, 21);
            this.numericUpDown2.TabIndex = 107;
            this.numericUpDown2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown2.Visible = false;
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(857, 45);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.ReadOnly = true;
            this.numericUpDown1.Size = new System.Drawing.Size(118, 21);
            this.numericUpDown1.TabIndex = 106;
            this.numericUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.Visible = false;
            // 
            // nudVT
            // 
            this.nudVT.Location = new System.Drawing.Point(714, 76);
            this.nudVT.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.nudVT.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudVT.Name = "nudVT";
            this.nudVT.Size = new System.Drawing.Size(118, 21);
            this.nudVT.TabIndex = 105;
            this.nudVT.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudVT.Visible = false;
            // 
            // nudCT
            // 
            this.nudCT.Location = new System.Drawing.Point(714, 45);
            this.nudCT.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.nudCT.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudCT.Name = "nudCT";
            this.nudCT.Size = new System.Drawing.Size(118, 21);
            this.nudCT.TabIndex = 104;
            this.nudCT.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudCT.Visible = false;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label11);
            this.groupBox5.Controls.Add(this.groupBox4);
            this.groupBox5.Controls.Add(this.cmbPW);
            this.groupBox5.Controls.Add(this.groupBox3);
            this.groupBox5.Controls.Add(this.cmbConected);
            this.groupBox5.Location = new System.Drawing.Point(807, 238);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(229, 355);
            this.groupBox5.TabIndex = 101;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "groupBox5";
            this.groupBox5.Visible = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(50, 17);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(77, 12);
            this.label11.TabIndex = 91;
            this.label11.Text = "Connect Type";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label16);
            this.groupBox4.Controls.Add(this.textBox1);
            this.groupBox4.Controls.Add(this.label17);
            this.groupBox4.Controls.Add(this.label18);
            this.groupBox4.Controls.Add(this.comboBox3);
            this.groupBox4.Controls.Add(this.comboBox4);
            this.groupBox4.Location = new System.Drawing.Point(30, 209);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(406, 131);
            this.groupBox4.TabIndex = 100;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "CT Ratio";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(18, 27);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(77, 12);
            this.label16.TabIndex = 93;
            this.label16.Text = "Primary side";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(182, 98);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(151, 21);
            this.textBox1.TabIndex = 98;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(18, 64);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(89, 12);
            this.label17.TabIndex = 94;
            this.label17.Text = "Secondary side";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(18, 101);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(53, 12);
            this.label18.TabIndex = 97;
            this.label18.Text = "CT Ratio";
            // 
            // comboBox3
            // 
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.Location = new System.Drawing.Point(182, 24);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(151, 20);
            this.comboBox3.TabIndex = 95;
            // 
            // comboBox4
            // 
            this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox4.FormattingEnabled = true;
            this.comboBox4.Location = new System.Drawing.Point(182, 61);
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size(151, 20);
            this.comboBox4.TabIndex = 96;
            // 
            // cmbPW
            // 
            this.cmbPW.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPW.FormattingEnabled = true;
            this.cmbPW.Items.AddRange(new object[] {
            "3P3W",
            "3P4W"});
            this.cmbPW.Location = new System.Drawing.Point(212, 14);
            this.cmbPW.Name = "cmbPW";
            this.cmbPW.Size = new System.Drawing.Size(151, 20);
            this.cmbPW.TabIndex = 90;
            this.cmbPW.SelectedIndexChanged += new System.EventHandler(this.CmbPW_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.txtVTRatio);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.cmbVT_PS);
            this.groupBox3.Controls.Add(this.cmbVT_SS);
            this.groupBox3.Location = new System.Drawing.Point(39, 72);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(406, 131);
            this.groupBox3.TabIndex = 99;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "VT Ratio";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(18, 26);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(101, 12);
            this.label13.TabIndex = 93;
            this.label13.Text = "Primary side(LN)";
            // 
            // txtVTRatio
            // 
            this.txtVTRatio.Location = new System.Drawing.Point(182, 97);
            this.txtVTRatio.Name = "txtVTRatio";
            this.txtVTRatio.ReadOnly = true;
            this.txtVTRatio.Size = new System.Drawing.Size(151, 21);
            this.txtVTRatio.TabIndex = 98;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(18, 63);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(113, 12);
            this.label14.TabIndex = 94;
            this.label14.Text = "Secondary side(LN)";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(18, 100);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(53, 12);
            this.label15.TabIndex = 97;
            this.label15.Text = "VT Ratio";
            // 
            // cmbVT_PS
            // 
            this.cmbVT_PS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVT_PS.FormattingEnabled = true;
            this.cmbVT_PS.Location = new System.Drawing.Point(182, 23);
            this.cmbVT_PS.Name = "cmbVT_PS";
            this.cmbVT_PS.Size = new System.Drawing.Size(151, 20);
            this.cmbVT_PS.TabIndex = 95;
            // 
            // cmbVT_SS
            // 
            this.cmbVT_SS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVT_SS.FormattingEnabled = true;
            this.cmbVT_SS.Location = new System.Drawing.Point(182, 60);
            this.cmbVT_SS.Name = "cmbVT_SS";
            this.cmbVT_SS.Size = new System.Drawing.Size(151, 20);
            this.cmbVT_SS.TabIndex = 96;
            // 
            // cmbConected
            // 
            this.cmbConected.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbConected.FormattingEnabled = true;
            this.cmbConected.Items.AddRange(new object[] {
            "CT connected",
            "CT&VT connected"});
            this.cmbConected.Location = new System.Drawing.Point(212, 48);
            this.cmbConected.Name = "cmbConected";
            this.cmbConected.Size = new System.Drawing.Size(151, 20);
            this.cmbConected.TabIndex = 92;
            this.cmbConected.SelectedIndexChanged += new System.EventHandler(this.CmbConected_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.panelVT2);
            this.groupBox2.Controls.Add(this.panelVT);
            this.groupBox2.Controls.Add(this.rbtnVT2);
            this.groupBox2.Controls.Add(this.rbtnVT1);
            this.groupBox2.Location = new System.Drawing.Point(202, 182);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(538, 171);
            this.groupBox2.TabIndex = 87;
            this.groupBox2.TabStop = false;
            this.groupBox2.Visible = false;
            // 
            // panelVT2
            // 
            this.panelVT2.Controls.Add(this.label10);
            this.panelVT2.Location = new System.Drawing.Point(52, 47);
            this.panelVT2.Name = "panelVT2";
            this.panelVT2.Size = new System.Drawing.Size(477, 40);
            this.panelVT2.TabIndex = 89;
            // 
            // cmbVT
            // 
            this.cmbVT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVT.FormattingEnabled = true;
            this.cmbVT.Items.AddRange(new object[] {
            "1/1",
            "10kV/110V",
            "11kV/110V",
            "20kV/110V",
            "22kV/110V",
            "33kV/110V",
            "35kV/110V",
            "66kV/110V",
            "110kV/110V"});
            this.cmbVT.Location = new System.Drawing.Point(93, 57);
            this.cmbVT.Name = "cmbVT";
            this.cmbVT.Size = new System.Drawing.Size(151, 20);
            this.cmbVT.TabIndex = 85;
            this.cmbVT.SelectedIndexChanged += new System.EventHandler(this.cmbVT_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(20, 13);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(167, 12);
            this.label10.TabIndex = 75;
            this.label10.Text = "Primary side/Secondary side";
            // 
            // panelVT
            // 
            this.panelVT.Controls.Add(this.numPT2);
            this.panelVT.Controls.Add(this.label3);
            this.panelVT.Controls.Add(this.numPT1);
            this.panelVT.Controls.Add(this.label4);
            this.panelVT.Controls.Add(this.label9);
            this.panelVT.Controls.Add(this.label8);
            this.panelVT.Location = new System.Drawing.Point(52, 115);
            this.panelVT.Name = "panelVT";
            this.panelVT.Size = new System.Drawing.Size(477, 40);
            this.panelVT.TabIndex = 88;
            this.panelVT.Visible = false;
            // 
            // numPT2
            // 
            this.numPT2.Location = new System.Drawing.Point(362, 9);
            this.numPT2.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numPT2.Name = "numPT2";
            this.numPT2.Size = new System.Drawing.Size(83, 21);
            this.numPT2.TabIndex = 81;
            this.numPT2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(451, 13);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 82;
            this.label3.Text = "V";
            // 
            // numPT1
            // 
            this.numPT1.Location = new System.Drawing.Point(103, 9);
            this.numPT1.Maximum = new decimal(new int[] {
            110000,
            0,
            0,
            0});
            this.numPT1.Name = "numPT1";
            this.numPT1.Size = new System.Drawing.Size(118, 21);
            this.numPT1.TabIndex = 79;
            this.numPT1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(227, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 12);
            this.label4.TabIndex = 80;
            this.label4.Text = "V";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(267, 12);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(89, 12);
            this.label9.TabIndex = 75;
            this.label9.Text = "Secondary side";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(20, 12);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 12);
            this.label8.TabIndex = 75;
            this.label8.Text = "Primary side";
            // 
            // rbtnVT2
            // 
            this.rbtnVT2.AutoSize = true;
            this.rbtnVT2.Location = new System.Drawing.Point(30, 93);
            this.rbtnVT2.Name = "rbtnVT2";
            this.rbtnVT2.Size = new System.Drawing.Size(137, 16);
            this.rbtnVT2.TabIndex = 87;
            this.rbtnVT2.Text = "Set by custom input";
            this.rbtnVT2.UseVisualStyleBackColor = true;
            this.rbtnVT2.CheckedChanged += new System.EventHandler(this.rbtnVT2_CheckedChanged);
            // 
            // rbtnVT1
            // 
            this.rbtnVT1.AutoSize = true;
            this.rbtnVT1.Checked = true;
            this.rbtnVT1.Location = new System.Drawing.Point(30, 25);
            this.rbtnVT1.Name = "rbtnVT1";
            this.rbtnVT1.Size = new System.Drawing.Size(137, 16);
            this.rbtnVT1.TabIndex = 87;
            this.rbtnVT1.TabStop = true;
            this.rbtnVT1.Text = "Set ratio from list";
            this.rbtnVT1.UseVisualStyleBackColor = true;
            // 
            // ckVT
            // 
            this.ckVT.AutoSize = true;
            this.ckVT.Location = new System.Drawing.Point(34, 35);
            this.ckVT.Name = "ckVT";
            this.ckVT.Size = new System.Drawing.Size(174, 16);
            this.ckVT.TabIndex = 103;
            this.ckVT.Text = "Voltage Transformer Ratio";
            this.ckVT.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panelCT2);
            this.groupBox1.Controls.Add(this.panelCT);
            this.groupBox1.Controls.Add(this.rbtnCT2);
            this.groupBox1.Controls.Add(this.rbtnCT1);
            this.groupBox1.Location = new System.Drawing.Point(202, 370);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(538, 171);
            this.groupBox1.TabIndex = 86;
            this.groupBox1.TabStop = false;
            this.groupBox1.Visible = false;
            // 
            // panelCT2
            // 
            this.panelCT2.Controls.Add(this.label7);
            this.panelCT2.Location = new System.Drawing.Point(52, 47);
            this.panelCT2.Name = "panelCT2";
            this.panelCT2.Size = new System.Drawing.Size(477, 40);
            this.panelCT2.TabIndex = 88;
            // 
            // cmbCT
            // 
            this.cmbCT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCT.FormattingEnabled = true;
            this.cmbCT.Location = new System.Drawing.Point(93, 116);
            this.cmbCT.Name = "cmbCT";
            this.cmbCT.Size = new System.Drawing.Size(151, 20);
            this.cmbCT.TabIndex = 86;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(20, 13);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(167, 12);
            this.label7.TabIndex = 75;
            this.label7.Text = "Primary side/Secondary side";
            // 
            // panelCT
            // 
            this.panelCT.Controls.Add(this.numCT2);
            this.panelCT.Controls.Add(this.label2);
            this.panelCT.Controls.Add(this.label6);
            this.panelCT.Controls.Add(this.label5);
            this.panelCT.Controls.Add(this.numCT1);
            this.panelCT.Controls.Add(this.label1);
            this.panelCT.Location = new System.Drawing.Point(52, 115);
            this.panelCT.Name = "panelCT";
            this.panelCT.Size = new System.Drawing.Size(477, 40);
            this.panelCT.TabIndex = 88;
            this.panelCT.Visible = false;
            // 
            // numCT2
            // 
            this.numCT2.Location = new System.Drawing.Point(362, 12);
            this.numCT2.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numCT2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCT2.Name = "numCT2";
            this.numCT2.Size = new System.Drawing.Size(83, 21);
            this.numCT2.TabIndex = 76;
            this.numCT2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(451, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 12);
            this.label2.TabIndex = 77;
            this.label2.Text = "A";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(267, 15);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(89, 12);
            this.label6.TabIndex = 75;
            this.label6.Text = "Secondary side";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 75;
            this.label5.Text = "Primary side";
            // 
            // numCT1
            // 
            this.numCT1.Location = new System.Drawing.Point(103, 12);
            this.numCT1.Maximum = new decimal(new int[] {
            6000,
            0,
            0,
            0});
            this.numCT1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCT1.Name = "numCT1";
            this.numCT1.Size = new System.Drawing.Size(118, 21);
            this.numCT1.TabIndex = 74;
            this.numCT1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(227, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 75;
            this.label1.Text = "A";
            // 
            // rbtnCT2
            // 
            this.rbtnCT2.AutoSize = true;
            this.rbtnCT2.Location = new System.Drawing.Point(30, 93);
            this.rbtnCT2.Name = "rbtnCT2";
            this.rbtnCT2.Size = new System.Drawing.Size(137, 16);
            this.rbtnCT2.TabIndex = 87;
            this.rbtnCT2.Text = "Set by custom input";
            this.rbtnCT2.UseVisualStyleBackColor = true;
            this.rbtnCT2.CheckedChanged += new System.EventHandler(this.rbtnCT2_CheckedChanged);
            // 
            // rbtnCT1
            // 
            this.rbtnCT1.AutoSize = true;
            this.rbtnCT1.Checked = true;
            this.rbtnCT1.Location = new System.Drawing.Point(30, 25);
            this.rbtnCT1.Name = "rbtnCT1";
            this.rbtnCT1.Size = new System.Drawing.Size(137, 16);
            this.rbtnCT1.TabIndex = 87;
            this.rbtnCT1.TabStop = true;
            this.rbtnCT1.Text = "Set ratio from list";
            this.rbtnCT1.UseVisualStyleBackColor = true;
            // 
            // ckCT
            // 
            this.ckCT.AutoSize = true;
            this.ckCT.Location = new System.Drawing.Point(34, 94);
            this.ckCT.Name = "ckCT";
            this.ckCT.Size = new System.Drawing.Size(174, 16);
            this.ckCT.TabIndex = 102;
            this.ckCT.Text = "Current Transformer Ratio";
            this.ckCT.UseVisualStyleBackColor = true;
            // 
            // ckCTPT
            // 
            this.ckCTPT.AutoSize = true;
            this.ckCTPT.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckCTPT.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.ckCTPT.Location = new System.Drawing.Point(12, 3);
            this.ckCTPT.Name = "ckCTPT";
            this.ckCTPT.Size = new System.Drawing.Size(59, 16);
            this.ckCTPT.TabIndex = 85;
            this.ckCTPT.Text = "CT/PT";
            this.ckCTPT.UseVisualStyleBackColor = true;
            this.ckCTPT.CheckedChanged += new System.EventHandler(this.CkCTPT_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1076, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(130, 11);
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
            this.btnReadMeter.Location = new System.Drawing.Point(11, 11);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 37);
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
            this.panel1.Size = new System.Drawing.Size(1076, 680);
            this.panel1.TabIndex = 2;
            // 
            // CTPT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Name = "CTPT";
            this.Size = new System.Drawing.Size(1076, 680);
            this.Load += new System.EventHandler(this.CTPT_Load);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCT)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panelVT2.ResumeLayout(false);
            this.panelVT2.PerformLayout();
            this.panelVT.ResumeLayout(false);
            this.panelVT.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPT2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPT1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelCT2.ResumeLayout(false);
            this.panelCT2.PerformLayout();
            this.panelCT.ResumeLayout(false);
            this.panelCT.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCT2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCT1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    
    }
}
