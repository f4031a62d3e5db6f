/*
 * Builds a WinForms panel that reads and writes two load-profile settings of an electric meter
 * over a serial port: the recording interval and an 8-bit mask choosing which channels are
 * recorded. After Load, a one-shot timer builds a checkbox tree from the hidden menu strip, giving
 * one root tagged "L" and eight children tagged "L0F" to "L7F". The digit in a child's tag is its
 * bit number, and the F/T suffix records whether the child is counted in the mask. Reading, user
 * clicks in the tree and writing all share ConfigForLoadPro and ConfigLoadStr, so a read followed
 * by a write sends the mask back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
namespace PRIRALIO.Dalsanex
{
    public partial class ReadLoadProfileConfig : UserControl
    {
        /// <summary>
        /// Kept as a plain Form but always cast to Main_Dalsanex when logging, so the constructor's
        /// parameter type is what keeps those casts valid.
        /// </summary>
        Form main;      
        Language lang = new Language();
        FormatData format=new FormatData();
        MyDlg dlg = new MyDlg();
        private bool stop = false;
        /// <summary>
        /// Looks up the OBIS command for a command ID in the Command_IEC_L table before each read
        /// or write.
        /// </summary>
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Filled on Load from the MeterKind entry of sys.cfg and passed to every Protocol instance
        /// the buttons create.
        /// </summary>
        private int MeterProtocol = 0;
        private string MeterKind = "";
        /// <summary>
        /// Load-profile channel mask held as a sum of powers of two, from 0 to 255. Bit n belongs
        /// to the tree child whose tag carries digit n.
        /// </summary>
        private double ConfigForLoadPro = 0;
        /// <summary>
        /// The mask as lowercase hex padded to two digits, for example 165 gives "a5". It is the
        /// value that Write sends for the load-profile configuration.
        /// </summary>
        private string ConfigLoadStr = "";
        /// <summary>
        /// Mask built the same way as ConfigForLoadPro, but for tree nodes whose tags start with
        /// "D".
        /// </summary>
        private double ConfigForDailyPro = 0;
        private string ConfigDailyStr = "";
        /// <summary>
        /// One "0" or "1" per mask bit, indexed by bit number, so strObject[0] is the lowest bit of
        /// the value read from the meter.
        /// </summary>
        private string[] strObject = new string[8];
        /// <summary>
        /// canread and canwrite only enable or disable the two buttons. No other rights check is
        /// made later.
        /// </summary>
        public ReadLoadProfileConfig(Main_Dalsanex m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Translates the captions and fills the interval combo box. Load calls it before the tree
        /// exists.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("ReadLoadProfileConfig");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckAll.Text = lang.GetLanguage("ReadLoadProfileConfig");
            // The five interval choices. When a reply is read, it must equal one of the Num values
            // for the combo box to select that entry.
            List<SinglePhaseBasicIEC.DSTset> list = new List<SinglePhaseBasicIEC.DSTset>();
            list.Add(new SinglePhaseBasicIEC.DSTset("5", "05"));
            list.Add(new SinglePhaseBasicIEC.DSTset("10", "10"));
            list.Add(new SinglePhaseBasicIEC.DSTset("15", "15"));
            list.Add(new SinglePhaseBasicIEC.DSTset("30", "30"));
            list.Add(new SinglePhaseBasicIEC.DSTset("60", "60"));
            cmbInterval.DataSource = list;
            cmbInterval.DisplayMember = "ChineseName";
            cmbInterval.ValueMember = "Num";
            ckInterval.Text = lang.GetLanguage("LPInterval");
            label1.Text = lang.GetLanguage("Interval");
            ckLoadConfigSetting.Text = lang.GetLanguage("Setting Configurations for Electric Meter Load Profile");
        }

        /// <summary>
        /// Reads the meter kind on every load and maps it to a protocol number. The tree is built
        /// later, from the timer.
        /// </summary>
        private void ReadLoadProfileConfig_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = (Application.StartupPath + "\\sys.cfg");
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);

            // timer1 runs every 50 ms, but its tick turns it off, so displayTreeView runs once,
            // shortly after Load returns.
            timer1.Enabled = true;
        }

        /// <summary>
        /// Reads the interval and/or the channel mask, as the two checkboxes select. Port, timing
        /// and address settings are read again from sys.cfg on each click, so edits to the file
        /// take effect without reloading the panel.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = (Application.StartupPath + "\\sys.cfg");
            string com = ini.ReadStrValue("COM", "COM", "COM1"); 
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 numOfcommandloop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol mr = new Protocol.Protocol(MeterProtocol);
            mr.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");//表号
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");//上位机地址
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");//表地址
            string Password = ini.ReadStrValue("Config", "Password", "");//密码
            mr.Password_IEC62056 = ini.ReadStrValue("Config", "Password_IEC62056", "");

            mr.SetCom(com, baudrate);
            // Both addresses are padded to two characters, so a stored "5" is sent as "05". The
            // default host address is "17".
            mr.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            mr.Password = Password;
            mr.MeterAddr = MeterAddr;
            mr.EK = null;
            mr.SleeppingTime = SleeppingTime;
            mr.WaittingTime = WaittingTime;
            string sql = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;               
                ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // No command is sent unless the handshake succeeds. On failure, the finally block
                // still resets the meter and closes the port.
                if (mr.ShakingHand(ref sql) == false)
                {                   
                    ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mr.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(mr.ReturnErrorInfo));
                    return;
                }
                else
                {
                    ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string str = string.Empty;
                string strhex = string.Empty;
                int CmdID = 0;
                // Step 0 is the interval (command 387) and step 1 is the mask (command 404). The
                // "continue" inside the switch skips the whole step when its checkbox is clear.
                for (int i=0;i<2;i++)
                {
                    switch (i)
                    { 
                        case 0: 
                            if (ckInterval.Checked == false)
                                continue;
                            CmdID = 387;
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, ckInterval.Text + "...");
                            break;
                        case 1:
                            if (ckLoadConfigSetting.Checked == false)
                                continue;
                            CmdID = 404;
                            ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Setting Configurations for Electric Meter Load Profile") + "...");
                            break;
                    }              

                    // The OBIS code comes from the database row rather than from the code, so the
                    // same ID can map to different registers.
                    str = "Select * From Command_IEC_L Where CmdID={0}";
                    str = string.Format(str, CmdID);
                    DataTable dt = database.GetTable(str);
                    // A missing command row ends the whole read with no log line, and any later
                    // step is skipped.
                    if (dt.Rows.Count == 0)
                        return;
                    mr.MeterCmd = dt.Rows[0]["Obis"].ToString();

                    // An empty or null reply logs the error and stops, so a failed interval read
                    // also skips the mask read.
                    str = mr.Read();
                    if (str == "" || str == null)
                    {
                        ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mr.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    if (i == 0)
                    {                        
                        // The reply string is assigned to the combo box as its value directly,
                        // with no conversion.
                        cmbInterval.SelectedValue = str;
                    }
                    else if (i == 1)
                    {
                        // Anything other than exactly two characters is cut to characters 1 and 2,
                        // so a reply such as "(A5)" gives "A5". A shorter reply throws here.
                        if (str.Length != 2)
                            str = str.Substring(1, 2);
                        // Hex to an 8-bit binary string: "A5" becomes 165, then "10100101". A
                        // non-hex pair throws, which leaves the loop through the finally block.
                        str = Convert.ToString(Convert.ToInt32(str, 16), 2).PadLeft(8, '0');
                        // Reverses the string so that the index equals the bit number. For
                        // "10100101", elements 0, 2, 5 and 7 are "1".
                        for (int j = 0, k = 7; j < 8; j++, k--)
                        {
                            strObject[k] = str.Substring(j, 1);
                        }
                        // The mask is cleared to 0 first because SetChecked only adds. Without
                        // this step, the bits of an earlier read or click would be counted twice.
                        SetCheckboxFalse();
                        SetChecked(strObject);
                        // Rebuilds the hex text from the tree state. "A5" is stored back as "a5",
                        // which is what a later write will send.
                        label3.Text = Convert.ToString((int)ConfigForLoadPro,16).PadLeft(2, '0');
                        ConfigLoadStr = label3.Text;
                    }                    
                }
            }
            finally
            {
                // Runs on success, early return and exception alike, so the port is never left
                // open after a click.
                mr.ResetMeter();
                mr.CloseCom();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Unchecks every node and sets each "L" child's tag back to its F form, keeping its bit
        /// digit: "L3T" becomes "L3F". The mask is then zero, which matches the tree.
        /// </summary>
        private void SetCheckboxFalse()
        {
            foreach (TreeNode node in myTreeView1.Nodes)
            {
                node.Checked = false;
                foreach (TreeNode subnode in node.Nodes)
                {
                    // Only children whose tags start with "L" are reset. Any other child keeps its
                    // tag and check state.
                    if (subnode.Tag.ToString().Substring(0, 1) == "L")
                    {
                        int index = Convert.ToInt32(subnode.Tag.ToString().Substring(1, 1));
                        subnode.Checked = false;
                        subnode.Tag = "L" + index.ToString() + "F";
                    }
                }
            }
            ConfigForLoadPro = 0;
        }
        /// <summary>
        /// Checks each "L" child whose bit is "1" in str, sets its tag suffix to T and adds 2^bit
        /// to ConfigForLoadPro. With bits 0, 2, 5 and 7 set, the sum is 1 + 4 + 32 + 128 = 165.
        /// </summary>
        private void SetChecked(string[] str)
        {
            bool blnSetTrue = false;
            double d;
            foreach (TreeNode node in myTreeView1.Nodes)
            {
                foreach (TreeNode subnode in node.Nodes)
                {
                    blnSetTrue = false;
                    // Children with no tag or a non-"L" tag are left alone. The break on
                    // blnSetTrue stops the bit scan once a child is matched.
                    if (subnode.Tag == null || subnode.Tag.ToString().Substring(0, 1) != "L")
                        continue;
                    for (int i = 0; i < 8; i++)
                    {
                        if (blnSetTrue)
                            break;                    
                        if (str[i] == "0")
                            continue;
                        if (subnode.Tag.ToString().Substring(1, 1) == i.ToString())
                        {
                            // A Checked value set from code raises AfterCheck with an Unknown
                            // action, which myTreeView1_AfterCheck ignores, so the bit is added
                            // only here.
                            subnode.Checked = true;
                            d = Math.Pow(2, i);
                            ConfigForLoadPro = ConfigForLoadPro + d;
                            subnode.Tag = "L" + i.ToString() + "T";
                            blnSetTrue = true;
                        }
                    }
                }
                // The root is checked only when all eight bits are set. It is never unchecked
                // here, because SetCheckboxFalse has already cleared it.
                if (node.Tag.ToString().Substring(0, 1) == "L"&&ConfigForLoadPro==255)
                {
                    node.Checked = true;
                }
            }
        }

        /// <summary>
        /// Writes the selected interval and/or the mask in the same two-step order as the read.
        /// Unlike the read, a failed write is logged and the loop goes on to the next step.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = (Application.StartupPath + "\\sys.cfg");
            string com = ini.ReadStrValue("COM", "COM", "COM1"); 
            int baudrate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 numOfcommandloop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol mr = new Protocol.Protocol(MeterProtocol);
            mr.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");//表号
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");//上位机地址
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");//表地址
            // The stored password needs at least eight characters, or the write is logged as a
            // failure. Write sends only characters 2 to 7, so "12345678" gives "345678", while
            // read sends the whole string.
            string Password = ini.ReadStrValue("Config", "Password", "");//密码
            if (Password.Length < 8)
            {
                ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                return;
            }
            Password = Password.Substring(2, 6);
            mr.Password_IEC62056 = ini.ReadStrValue("Config", "Password_IEC62056", "");

            mr.SetCom(com, baudrate);
            mr.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            mr.Password = Password;
            mr.MeterAddr = MeterAddr;
            mr.EK = null;
            mr.SleeppingTime = SleeppingTime;
            mr.WaittingTime = WaittingTime;
            string sql = "";
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!mr.ShakingHand(ref sql))
                {
                    ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mr.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(mr.ReturnErrorInfo));
                    return;
                }
                else
                {
                    ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string sql2 = string.Empty;
                string result = string.Empty;
                string Data = string.Empty;
                int CmdID = 0;
                // Step 0 sends the combo box value and step 1 sends ConfigLoadStr. A clear
                // checkbox skips its step through the "continue".
                for (int i=0;i<2;i++)
                {
                    switch(i)
                    {
                        case 0:
                             if (ckInterval.Checked == false)
                                continue;
                             CmdID = 387;
                             ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, ckInterval.Text + "...");
                             // Takes the Num value of the selected entry, for example "05" or
                             // "60", not its shown text.
                             Data = cmbInterval.SelectedValue.ToString();
                             break;
                        case 1:
                             if (ckLoadConfigSetting.Checked == false)
                                 continue;
                             CmdID = 404;
                             ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Setting Configurations for Electric Meter Load Profile") + "...");
                             // ConfigLoadStr is set by a meter read or by the mouse handler of
                             // the tree. It stays empty until one of these happens.
                             Data = ConfigLoadStr;
                             break;
                    }
                   
                    sql2 = "Select * From Command_IEC_L Where CmdID={0}";
                    sql2 = string.Format(sql2, CmdID);
                    DataTable dt = database.GetTable(sql2);

                    // As with the read, a missing command row ends the click silently and any
                    // remaining step is not written.
                    if (dt.Rows.Count == 0)
                        return;                    
                    mr.MeterCmd = dt.Rows[0]["Obis"].ToString();

                    mr.WriteData = Data;
                    bool flag = mr.Write();
                    // Failure is only logged, so one bad write does not stop the next setting from
                    // being sent.
                    if (!flag)                        
                        ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(mr.ReturnErrorInfo) + ")\r");
                    else
                        ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

            }

            finally
            {
                // The meter is reset and the port closed whether the writes succeeded, failed or
                // threw.
                mr.ResetMeter();
                mr.CloseCom();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The timer is disabled before the tree is built, because displayTreeView appends nodes
        /// and a second tick would add a second copy.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            displayTreeView();
        }

        /// <summary>
        /// Copies the menu strip into the tree, one root per top menu item and one child per
        /// dropdown item. Tags and names are kept and the texts are translated. The strip stays
        /// hidden and only serves as the source of the nodes.
        /// </summary>
        private void displayTreeView()
        {
            foreach (ToolStripMenuItem item in menuStrip1.Items)
            {
                TreeNode tn = new TreeNode(item.Text);
                tn.Tag = item.Tag;
                tn.Name = item.Name;
                tn.Text = lang.GetLanguage(tn.Text);
                tn.ImageIndex = 1;
                tn.SelectedImageIndex = 1;
                myTreeView1.Nodes.Add(tn);
                CopySub(item, tn);
            }
            // Expands every node of the tree. Nodes[0] requires that the menu strip gave at least
            // one root.
            myTreeView1.Nodes[0].TreeView.ExpandAll();
        }

        /// <summary>
        /// Each child takes its dropdown item's tag, such as "L4F", which the mask code later reads
        /// for its bit digit and check state.
        /// </summary>
        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            foreach (ToolStripItem userItem in item.DropDownItems)
            {
                TreeNode childNode = new TreeNode(userItem.Text);
                childNode.Tag = userItem.Tag;
                childNode.Name = userItem.Name;
                childNode.Text = lang.GetLanguage(childNode.Text);
                childNode.ImageIndex = 2;
                childNode.SelectedImageIndex = 3;
                node.Nodes.Add(childNode);
            }
        }

        /// <summary>
        /// Rebuilds the mask from scratch by summing 2^bit over all checked children, marking each
        /// one with a T tag, and returns the two-digit hex. For example, checked children L1 and L3
        /// give 2 + 8 = 10, returned as "0a". Roots with no tag are skipped.
        /// </summary>
        private string CurrentChecked()
        {
            ConfigForLoadPro = 0;
            double d = 0;
            foreach (TreeNode node in myTreeView1.Nodes)
            {
                if (node.Tag == null)
                    continue;
                foreach (TreeNode subnode in node.Nodes)
                {
                    if (subnode.Checked)
                    {
                        int i = Convert.ToInt32(subnode.Tag.ToString().Substring(1, 1));
                        d = Math.Pow(2, i);
                        ConfigForLoadPro = ConfigForLoadPro + d;
                        subnode.Tag = "L" + i.ToString() + "T";
                    }
                }
            }
            return Convert.ToString((int)ConfigForLoadPro, 16).PadLeft(2,'0');         
        }

        /// <summary>
        /// Keeps ConfigForLoadPro, ConfigLoadStr and the tag suffixes in step with the check state
        /// after a user click or key press. Changes made from code arrive with an Unknown action
        /// and pass through untouched.
        /// </summary>
        private void myTreeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {            
            if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
            {
                int i = 0;
                double iCurrentValue = 0;
                // Toggling the root sets all eight children at once and replaces the mask with 255
                // ("ff") or 0 ("00"). Children changed here raise only ignored events.
                if (e.Node.Level == 0 && e.Node.Tag.ToString() == "L")
                {
                    if (e.Node.Checked == true)
                    {
                        foreach (TreeNode subnode in e.Node.Nodes)
                        {
                            i = Convert.ToInt32(subnode.Tag.ToString().Substring(1, 1));
                            subnode.Checked = true;
                            subnode.Tag = "L" + i.ToString() + "T";
                        }
                        ConfigForLoadPro = 255;
                        ConfigLoadStr = Convert.ToString((int)ConfigForLoadPro, 16).PadLeft(2, '0');
                    }
                    else if (e.Node.Checked == false)
                    {
                        foreach (TreeNode subnode in e.Node.Nodes)
                        {
                            i = Convert.ToInt32(subnode.Tag.ToString().Substring(1, 1));
                            subnode.Checked = false;
                            subnode.Tag = "L" + i.ToString() + "F";
                        }
                        ConfigForLoadPro = 0;
                        ConfigLoadStr = Convert.ToString((int)ConfigForLoadPro, 16).PadLeft(2, '0');
                    }
                }

                // Only child tags such as "L3F" are longer than one character, so the root's tag
                // "L" skips the per-bit update.
                if (e.Node.Tag.ToString().Length > 1)
                {
                    i = (Convert.ToInt32(e.Node.Tag.ToString().Substring(1, 1)));
                    iCurrentValue = Math.Pow(2, i);
                    if (e.Node.Tag.ToString().Substring(0, 1) == "L")
                    {
                        // The old suffix decides the direction. "L3F" means bit 3 was not counted,
                        // so 8 is added and the tag becomes "L3T", while a T suffix subtracts 8. A
                        // suffix that disagrees with the check box would push the mask out of
                        // range.
                        if (e.Node.Tag.ToString().Substring(2) == "F")
                        {

                            ConfigForLoadPro = ConfigForLoadPro + iCurrentValue;
                            e.Node.Tag = "L" + i.ToString() + "T";
                        }
                        else
                        {
                            ConfigForLoadPro = ConfigForLoadPro - iCurrentValue;
                            e.Node.Tag = "L" + i.ToString() + "F";
                        }
                        // label3 is hidden. The value that counts is ConfigLoadStr, which the next
                        // write sends.
                        label3.Text = Convert.ToString((int)ConfigForLoadPro, 16).PadLeft(2, '0');
                        ConfigLoadStr = Convert.ToString((int)ConfigForLoadPro, 16).PadLeft(2, '0');
                    }
                    // Tags starting with "D" toggle bits of ConfigForDailyPro in the same way and
                    // show the result in the hidden label4.
                    if (e.Node.Tag.ToString().Substring(0, 1) == "D")
                    {

                        if (e.Node.Tag.ToString().Substring(2) == "F")
                        {
                            ConfigForDailyPro = ConfigForDailyPro + iCurrentValue;
                            e.Node.Tag = "D" + i.ToString() + "T";
                        }
                        else
                        {
                            ConfigForDailyPro = ConfigForDailyPro - iCurrentValue;
                            e.Node.Tag = "D" + i.ToString() + "F";
                        }

                        label4.Text = Convert.ToString((int)ConfigForDailyPro, 16).PadLeft(2, '0');
                        ConfigDailyStr = Convert.ToString((int)ConfigForLoadPro, 16).PadLeft(2, '0');
                    }
                }
                // Syncs the root with the mask: it is checked at exactly 255 and unchecked
                // otherwise. Setting it from code raises only an ignored event, so the children
                // are not changed again.
                if ((int)ConfigForLoadPro == 255)
                {
                    foreach (TreeNode node in myTreeView1.Nodes)
                    {
                        if (node.Tag.ToString() == "L")
                        {
                            node.Checked = true;
                        }
                    }
                }
                else
                {
                    foreach (TreeNode node in myTreeView1.Nodes)
                    {
                        if (node.Tag.ToString() == "L")
                        {
                            node.Checked = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies ckAll's state to every visible CheckBox in the group, including the two setting
        /// checkboxes. The tree's node checkboxes are not CheckBox controls and are not affected.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control c in gbMeterPara.Controls)
            {
                // ckAll also matches, but it already holds that value, so setting it raises no
                // second CheckedChanged.
                if (c is CheckBox && c.Visible)
                {
                    (c as CheckBox).Checked = ckAll.Checked;
                }
            }
        }
    }
}
