/*
 * Reads and writes one configuration byte on a meter over a serial link and shows its four low
 * bits as a checkable tree. On Load the panel reads the meter kind from sys.cfg and starts a
 * timer. The timer's first tick builds the tree from a hidden menu strip. The read handler
 * handshakes, looks up the OBIS code for command 405 in Command_IEC_L and parses the hex reply
 * into per-bit strings. It then rebuilds both the tree checks and the running sum ConfigForLoadPro
 * from those strings. Tree clicks adjust the same sum and its hex text ConfigLoadStr, which the
 * write handler sends, and both handlers log through the owning form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using IniFiles;
using System.Threading;
using Protocol;

namespace PRIRALIO.Dalsanex
{
    /// <summary>
    /// Panel that reads and writes the daily energy profile selection as one byte. Bit 0 is import
    /// active, bit 1 export active, bit 2 import reactive and bit 3 export reactive energy.
    /// ConfigForLoadPro holds the byte as a number, and 15 means all four are selected.
    /// </summary>
    public class ReadDailyProfileConfig : UserControl
    {
        /// <summary>
        /// Held as a plain Form and cast at every log call, so each log line depends on the
        /// constructor having received a Main_Dalsanex.
        /// </summary>
        private Form main;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox ckLoadConfigSetting;
        private System.Windows.Forms.ContextMenuStrip Menu_Load;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private MyTreeView myTreeView1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem dailyProfileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importActiveEnergykWhToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exportActiveEnergykWhToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem importReactiveEnergykvarhToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exportReactiveEnergykvarhToolStripMenuItem1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox ckAll;
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        private bool stop = false;
        /// <summary>
        /// Built with DatabaseFunc.Kind and used only to fetch the Command_IEC_L row that supplies
        /// the OBIS code for each read or write.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private int MeterProtocol = 0;
        private string MeterKind = "";
        /// <summary>
        /// Kept as a double but cast to int whenever it is formatted. While every child tag agrees
        /// with its box, only 1, 2, 4 and 8 are ever added, so the value stays between 0 and 15.
        /// </summary>
        private double ConfigForLoadPro = 0;
        /// <summary>
        /// Starts empty and is set only by a successful read or a tree click, so a write before
        /// either of those sends an empty string.
        /// </summary>
        private string ConfigLoadStr = string.Empty;
        private double ConfigForDailyPro = 0;
        private string ConfigDailyStr = string.Empty;
        /// <summary>
        /// Eight entries, one per bit of the read byte, each "0" or "1". The same array is reused,
        /// and every entry is overwritten on each read that reaches the parsing step.
        /// </summary>
        private string[] strObject = new string[8] { "0", "0", "0", "0", "0", "0", "0", "0" };
        /// <summary>
        /// Designer container that owns the timer and the context menu, so Dispose releases them
        /// together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Main must be a Main_Dalsanex, because each log call casts main to it. The flags only
        /// enable or disable the buttons.
        /// </summary>
        public ReadDailyProfileConfig(Main_Dalsanex m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        
        //多语言化
        private void GetLocalLanguage()
        {
            // The control title and ckAll share the same language key, so both show the same
            // translated text.
            this.Text = lang.GetLanguage("ReadDailyProfileConfig");
            ckAll.Text = lang.GetLanguage("ReadDailyProfileConfig");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckLoadConfigSetting.Text = lang.GetLanguage("Setting configurations for Daily Energy Load Profile");
        }

        /// <summary>
        /// Runs once when the control loads. It sets the translated texts, resolves the protocol
        /// and then lets the timer build the tree.
        /// </summary>
        private void ReadDailyProfileConfig_Load(object sender, EventArgs e)
        {
            GetLocalLanguage();
            IniFiles.IniFiles ifile = new IniFiles.IniFiles();
            // sys.cfg is looked up in the application's startup folder. Each button handler reads
            // it again on every click, so edited settings take effect without reloading the panel.
            ifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = ifile.ReadStrValue("Config", "MeterKind", "");
            // MeterKind from sys.cfg selects the protocol number that every Protocol instance in
            // this panel is built with.
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            // Starting the timer defers the tree build to the first tick instead of doing it
            // inside Load.
            timer1.Enabled = true;
        }

        //读表
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Reads the configuration byte: it loads serial settings, configures a fresh Protocol,
            // handshakes, runs command 405 if its box is checked, and maps the reply onto the
            // tree.
            IniFiles.IniFiles ifile = new IniFiles.IniFiles();
            ifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comstr = ifile.ReadStrValue("COM", "COM", "COM1");
            // Convert.ToInt32 throws on a non-numeric setting. This happens before the try block,
            // so no port is opened.
            int baudrate = Convert.ToInt32(ifile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(ifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(ifile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnum = Convert.ToUInt32(ifile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
            // Convert.ToBoolean accepts only "True" or "False" in any case, so any other stored
            // value throws before the port is opened.
            protocol.RS485 = Convert.ToBoolean(ifile.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = ifile.ReadStrValue("Config", "MeterNo", "");
            // With no stored value the primary address defaults to "17".
            string PriAddr = ifile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ifile.ReadStrValue("Config", "MeterAddr", "");
            string Password = ifile.ReadStrValue("Config", "Password", "");
            protocol.Password_IEC62056 = ifile.ReadStrValue("Config", "Password_IEC62056", "");

            protocol.SetCom(comstr, baudrate);
            // Single-digit addresses are padded, so "1" is sent as "01".
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.MeterAddr = MeterAddr;
            protocol.EK = null;
            protocol.SleeppingTime = sleepingtime;
            protocol.WaittingTime = waittingtime;

            string str = string.Empty;
            FormatData format = new FormatData();
            try
            {
                // The wait cursor and the disabled read button are both undone in the finally
                // block, so a second read cannot start while one is running.
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // ShakingHand fills str by reference. The same variable is then reused for the
                // read reply.
                if (!protocol.ShakingHand(ref str))
                {
                    ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure")
                        + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    // A failed handshake is both logged and shown in a dialog before the finally
                    // block closes the port.
                    dlg.ErrorDlg(lang.GetLanguage(protocol.ReturnErrorInfo));
                    return;
                }
                ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string sql = string.Empty;
                int cmdId = 0;

                // A single step. When the setting box is unchecked, continue skips the read, but
                // the handshake has already happened and the finally block still resets the meter.
                for (int i = 0; i < 1; i++)
                {
                    switch (i)
                    {
                        case 0:
                            if (ckLoadConfigSetting.Checked)
                            {
                                cmdId = 405;
                                ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Setting configurations for Daily Energy Load Profile") + "...");
                            }
                            else
                            {
                                continue;
                            }
                            break;
                    }
                    // cmdId is an integer, so only digits are placed in the query text.
                    sql = "Select * From Command_IEC_L Where CmdID={0}";
                    sql = string.Format(sql, cmdId);

                    DataTable dt = database.GetTable(sql);
                    // With no command row for this CmdID, the method returns without a log entry.
                    // The finally block still closes the port.
                    if (dt.Rows.Count == 0) return;

                    // Only the first matching row is used, and its Obis column becomes the meter
                    // command.
                    protocol.MeterCmd = dt.Rows[0]["Obis"].ToString();
                    str = protocol.Read();
                    // An empty or null reply is logged as a failure and leaves the tree unchanged.
                    if ((string.Empty == str) || (null == str))
                    {
                        ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure")
                            + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                        return;
                    }
                    ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // The loop runs only with i equal to 0, so this block runs for every reply
                    // that reaches this point.
                    if (i == 0)
                    {
                        // A reply of any length other than two is treated as having one leading
                        // character before the two hex digits, so only characters 1 and 2 are
                        // kept.
                        if (str.Length != 2)
                            str = str.Substring(1, 2);
                        // Hex to binary, padded to eight digits. For example "0B" gives 11, which
                        // becomes "00001011".
                        str = Convert.ToString(Convert.ToInt32(str, 16), 2);
                        str = str.PadLeft(8, '0');
                        // Reverses the digits so that strObject[p] holds bit p. For "00001011",
                        // entries 0, 1 and 3 are "1" and entry 2 is "0".
                        for (int m = 0, p = 7; m < 8; m++, p--)
                        {
                            strObject[p] = str.Substring(m, 1);
                        }
                        // SetChecked adds onto ConfigForLoadPro, so the tree and the sum must be
                        // cleared first. Otherwise bits from an earlier read would be counted
                        // twice.
                        SetCheckboxFalse();
                        // Processes pending window messages between clearing the tree and checking
                        // it again.
                        Application.DoEvents();
                        // Bits 4 to 7 match no child tag, so they are dropped from
                        // ConfigForLoadPro.
                        SetChecked(strObject);
                        // label3 is hidden. It shows the byte as two hex digits.
                        label3.Text = Convert.ToString((int)ConfigForLoadPro, 16).PadLeft(2, '0');
                        // Storing the read value here means that a write straight after a read
                        // sends the same byte back unless the tree is changed.
                        ConfigLoadStr = Convert.ToString((int)ConfigForLoadPro, 16).PadLeft(2, '0');
                    }
                }
            }
            finally
            {
                // Runs on every exit, including a failed handshake, so the meter is reset and the
                // port released each time.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Clears every check in the tree and zeroes the sum. Checked is set in code, so AfterCheck
        /// receives TreeViewAction.Unknown and ignores these changes.
        /// </summary>
        private void SetCheckboxFalse()
        {
            foreach (TreeNode node1 in myTreeView1.Nodes)
            {
                // Group nodes are unchecked unconditionally, whatever their tag.
                node1.Checked = false;
                foreach (TreeNode node2 in node1.Nodes)
                {
                    if (node2.Checked)
                    {
                        // Only checked child nodes with a "D" tag are reset, and their tag is set
                        // back to the unchecked F form.
                        if (node2.Tag.ToString().Substring(0, 1) == "D")
                        {
                            // The second character of a child tag is its bit index, for example 2
                            // in "D2T".
                            int i = Convert.ToInt32(node2.Tag.ToString().Substring(1, 1));
                            node2.Checked = false;
                            node2.Tag = "D" + i.ToString() + "F";
                        }
                    }
                }
            }
            // Leaves the byte at zero, so SetChecked can rebuild it from the bits it receives.
            ConfigForLoadPro = 0;
        }

        /// <summary>
        /// Checks the child whose tag digit matches each set bit and adds 2 to the power of that
        /// bit to ConfigForLoadPro. For the entries from "00001011", D0 adds 1, D1 adds 2 and D3
        /// adds 8, giving 11. D2 stays clear, and the group stays unchecked because 11 is not 15.
        /// </summary>
        private void SetChecked(string[] str)
        {
            bool matched = false;
            foreach (TreeNode node1 in myTreeView1.Nodes)
            {
                foreach (TreeNode node2 in node1.Nodes)
                {
                    matched = false;
                    if (node2.Tag != null)
                    {
                        if (node2.Tag.ToString().Substring(0, 1) == "D")
                        {
                            for (int i = 0; i < 8; i++)
                            {
                                // Each child takes at most one bit, so the scan stops after the
                                // first match.
                                if (matched)
                                {
                                    break;
                                }
                                // Any entry other than "0" counts as a set bit.
                                if (str[i] != "0")
                                {
                                    if (node2.Tag.ToString().Substring(1, 1) == i.ToString())
                                    {
                                        node2.Checked = true;
                                        double f1 = Math.Pow(2, (double)i);
                                        ConfigForLoadPro += f1;
                                        // The tag is set to the T form, so a later click on this
                                        // node is treated as an uncheck and subtracts the bit.
                                        node2.Tag = "D" + i.ToString() + "T";
                                        matched = true;
                                    }
                                }
                            }
                        }
                    }
                }
                if (node1.Tag.ToString().Substring(0, 1) == "D")
                {
                    // Uses the running total after all children of this group are processed.
                    if (ConfigForLoadPro == 15)
                    {
                        node1.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Writes ConfigLoadStr to the meter. Setup matches the read, except for the password
        /// handling, and unlike the read this handler leaves its button enabled while it runs.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ifile = new IniFiles.IniFiles();
            ifile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comstr = ifile.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(ifile.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingtime = Convert.ToInt32(ifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(ifile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnum = Convert.ToUInt32(ifile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
            protocol.RS485 = Convert.ToBoolean(ifile.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = ifile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ifile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ifile.ReadStrValue("Config", "MeterAddr", "");
            // Only characters 2 to 7 of the stored password are sent. A stored value shorter than
            // 8 characters is logged as a failure here, before the port is opened.
            string Password = ifile.ReadStrValue("Config", "Password", "");
            if (Password.Length < 8)
            {
                ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                return;
            }
            // Keeps the six characters starting at index 2. For example, a stored "AB123456CD"
            // sends "123456".
            Password = Password.Substring(2, 6);
            protocol.Password_IEC62056 = ifile.ReadStrValue("Config", "Password_IEC62056", "");

            protocol.SetCom(comstr, baudrate);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.MeterAddr = MeterAddr;
            protocol.EK = null;
            protocol.SleeppingTime = sleepingtime;
            protocol.WaittingTime = waittingtime;

            string str = string.Empty;
            FormatData format = new FormatData();
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref str))
                {
                    ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure")
                        + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(protocol.ReturnErrorInfo));
                    return;
                }
                ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string sql = string.Empty;
                string Meterstr = string.Empty;
                string command = string.Empty;
                int cmdId = 0;
                // Same single-step layout as the read. A failed write is logged and does not stop
                // the method.
                for (int i = 0; i < 1; i++)
                {
                    switch (i)
                    {
                        case 0:
                            if (ckLoadConfigSetting.Checked)
                            {
                                cmdId = 405;
                                ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Setting configurations for Daily Energy Load Profile") + "...");
                                // The value sent is whatever the last read or tree click left in
                                // ConfigLoadStr.
                                command = ConfigLoadStr;
                            }
                            else
                            {
                                continue;
                            }
                            break;
                    }
                    sql = "Select * From Command_IEC_L Where CmdID={0}";
                    sql = string.Format(sql, cmdId);

                    DataTable dt = database.GetTable(sql);
                    // With no command row the method returns without a log entry, and the finally
                    // block still resets the meter and closes the port.
                    if (dt.Rows.Count == 0) return;

                    protocol.MeterCmd = dt.Rows[0]["Obis"].ToString();
                    // Sends the two hex digits last built by a tree click.
                    protocol.WriteData = command;
                    // Write reports success as a bool. On failure the log gets the protocol's
                    // error text, but no dialog is shown.
                    bool bl = protocol.Write();
                    if (!bl) ((Main_Dalsanex)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure")
                            + "(" + lang.GetLanguage(protocol.ReturnErrorInfo) + ")\r");
                    else ((Main_Dalsanex)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                // Reached on every exit from the try block, including a failed handshake or a
                // missing command row.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
        

       
        /// <summary>
        /// The timer fires once after Load. It disables itself first, so the tree is built only
        /// once.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            displayTreeView();
        }

        /// <summary>
        /// Copies each top-level item of the hidden menu strip into a root node, together with its
        /// tag, name and translated text.
        /// </summary>
        private void displayTreeView()
        {

            // menuStrip1 is hidden and serves only as the template for the tree. The menu item
            // tags ("D", "D0F" to "D3F") carry the bit encoding that the check handlers use.
            foreach (ToolStripMenuItem item in this.menuStrip1.Items)
            {
                TreeNode node = new TreeNode(item.Text);
                node.Tag = item.Tag;
                node.Name = item.Name;
                // The text is translated only after the Tag has been copied, so the tag keeps the
                // untranslated encoding that the check handlers parse.
                node.Text = lang.GetLanguage(node.Text);
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
                myTreeView1.Nodes.Add(node);
                // Child items are added right after their group node is added to the tree.
                CopySub(item, node);
            }
            // Requires at least one menu item, or indexing Nodes[0] throws.
            myTreeView1.Nodes[0].TreeView.ExpandAll();
        }

        /// <summary>
        /// Copies only the direct drop-down items of one menu item into child nodes, one level
        /// deep. Each child keeps its menu tag such as "D0F", which holds its bit index and its
        /// unchecked state.
        /// </summary>
        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            foreach (ToolStripItem subItem in item.DropDownItems)
            {
                TreeNode subNode = new TreeNode(subItem.Text);
                subNode.Tag = subItem.Tag;
                subNode.Name = subItem.Name;
                subNode.Text = lang.GetLanguage(subNode.Text);
                subNode.ImageIndex = 2;
                // Children show one image normally and another image when selected, while group
                // nodes use image 1 in both states.
                subNode.SelectedImageIndex = 3;
                node.Nodes.Add(subNode);
            }
        }

        /// <summary>
        /// Keeps ConfigForLoadPro, ConfigLoadStr, the child tags and the group check in step after
        /// a user click. A group click sets all bits at once, and a child click adds or removes a
        /// single bit.
        /// </summary>
        private void myTreeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Setting Checked in code raises AfterCheck with TreeViewAction.Unknown. This guard
            // ignores those calls, so the loops below that check nodes do not re-enter this logic.
            if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
            {
                int i;
                double f = 0;
                // Checking the group node sets all four children and the byte to 15. Unchecking it
                // clears them and sets the byte to 0.
                if ((e.Node.Level == 0) && (e.Node.Tag.ToString() == "D"))
                {
                    if (e.Node.Checked == true)
                    {
                        foreach (TreeNode item in e.Node.Nodes)
                        {
                            // Every child's tag is rewritten to its T form, whatever it held
                            // before, so later child clicks subtract correctly.
                            i = Convert.ToInt32(item.Tag.ToString().Substring(1, 1));
                            item.Checked = true;
                            item.Tag = "D" + i.ToString() + "T";
                        }
                        // 15 is 1 + 2 + 4 + 8, the four child bits.
                        ConfigForLoadPro = 15;
                        // Convert.ToString(15, 16) gives lowercase "f", which is padded to "0f".
                        ConfigLoadStr = Convert.ToString((int)ConfigForLoadPro, 16).PadLeft(2, '0');
                    }
                    else if (e.Node.Checked == false)
                    {
                        foreach (TreeNode item in e.Node.Nodes)
                        {
                            i = Convert.ToInt32(item.Tag.ToString().Substring(1, 1));
                            item.Checked = false;
                            item.Tag = "D" + i.ToString() + "F";
                        }
                        ConfigForLoadPro = 0;
                        // Zero is formatted and padded to "00".
                        ConfigLoadStr = Convert.ToString((int)ConfigForLoadPro, 16).PadLeft(2, '0');
                    }
                }

                // Only child tags such as "D2F" are longer than one character. The group tag "D"
                // skips this block.
                if (e.Node.Tag.ToString().Length > 1)
                {
                    i = Convert.ToInt32(e.Node.Tag.ToString().Substring(1, 1));
                    // The bit's weight, for example 8 for a tag with index 3.
                    f = Math.Pow(2, (double)i);
                    if (e.Node.Tag.ToString().Substring(0, 1) == "D")
                    {
                       
                        // The F or T suffix in the tag records the state before this click. It is
                        // not read from Checked. The tag must stay in step with the box, or the
                        // bit is added or removed twice.
                        if (e.Node.Tag.ToString().Substring(2) == "F")
                        {
                            ConfigForLoadPro += f;
                            e.Node.Tag = "D" + i.ToString() + "T";
                        }
                        else
                        {
                            ConfigForLoadPro -= f;
                            e.Node.Tag = "D" + i.ToString() + "F";
                        }
                        // Two hex digits. For example, checking bits 0 and 2 gives 1 + 4 = 5,
                        // written as "05". ConfigLoadStr is what a later write sends.
                        label3.Text = Convert.ToString((int)ConfigForLoadPro, 16).PadLeft(2, '0');
                        ConfigLoadStr = Convert.ToString((int)ConfigForLoadPro, 16).PadLeft(2, '0');
                    }
                }
                // The group node is checked only when all four bits are set.
                if ((int)ConfigForLoadPro == 15)
                {
                    foreach (TreeNode item in myTreeView1.Nodes)
                    {
                        if (item.Tag.ToString() == "D")
                        {
                            item.Checked = true;
                        }
                    }
                }
                else
                {
                    foreach (TreeNode item in myTreeView1.Nodes)
                    {
                        if (item.Tag.ToString() == "D")
                        {
                            item.Checked = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The tree's checkboxes are not child controls, so the visible checkboxes in the group box
        /// that this reaches are ckAll and ckLoadConfigSetting. Toggling ckAll therefore turns the
        /// command 405 step of read and write on or off.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control control in gbMeterPara.Controls)
            {
                // ckAll is itself a visible checkbox in this group. Setting it to its own value
                // changes nothing, so the handler does not recurse.
                if ((control is System.Windows.Forms.CheckBox) && (control.Visible == true))
                {
                    ((System.Windows.Forms.CheckBox)control).Checked = ckAll.Checked;
                }
            }
        }

        /// <summary>
        /// Disposes the designer container, and with it the timer and the context menu, before the
        /// base control is disposed.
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
        /// Designer layout code. Among other things, it creates the hidden menuStrip1 whose item
        /// tags "D" and "D0F" to "D3F" define the tree, the hidden label3 and label4, the 50 ms
        /// timer, and the Load, AfterCheck, CheckedChanged and Click wiring that drives the
        /// handlers above. The initial button texts set here are replaced by GetLocalLanguage when
        /// the control loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.myTreeView1 = new MyTreeView();
            this.ckLoadConfigSetting = new System.Windows.Forms.CheckBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.dailyProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importActiveEnergykWhToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exportActiveEnergykWhToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.importReactiveEnergykvarhToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exportReactiveEnergykvarhToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.Menu_Load = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.Menu_Load.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMeterPara);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(988, 708);
            this.panel1.TabIndex = 3;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Controls.Add(this.label4);
            this.gbMeterPara.Controls.Add(this.label3);
            this.gbMeterPara.Controls.Add(this.myTreeView1);
            this.gbMeterPara.Controls.Add(this.ckLoadConfigSetting);
            this.gbMeterPara.Controls.Add(this.menuStrip1);
            this.gbMeterPara.Location = new System.Drawing.Point(0, 61);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(988, 646);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Location = new System.Drawing.Point(7, 0);
            this.ckAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(85, 19);
            this.ckAll.TabIndex = 10;
            this.ckAll.Text = "checkBox1";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(497, 301);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 15);
            this.label4.TabIndex = 9;
            this.label4.Text = "label4";
            this.label4.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(495, 262);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 15);
            this.label3.TabIndex = 8;
            this.label3.Text = "label3";
            this.label3.Visible = false;
            // 
            // myTreeView1
            // 
            this.myTreeView1.CheckBoxes = true;
            this.myTreeView1.Location = new System.Drawing.Point(77, 74);
            this.myTreeView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.myTreeView1.Name = "myTreeView1";
            this.myTreeView1.Size = new System.Drawing.Size(349, 145);
            this.myTreeView1.TabIndex = 6;
            this.myTreeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.myTreeView1_AfterCheck);
            // 
            // ckLoadConfigSetting
            // 
            this.ckLoadConfigSetting.AutoSize = true;
            this.ckLoadConfigSetting.Location = new System.Drawing.Point(56, 46);
            this.ckLoadConfigSetting.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLoadConfigSetting.Name = "ckLoadConfigSetting";
            this.ckLoadConfigSetting.Size = new System.Drawing.Size(302, 19);
            this.ckLoadConfigSetting.TabIndex = 4;
            this.ckLoadConfigSetting.Tag = "Setting configurations for Daily Energy Load Profile";
            this.ckLoadConfigSetting.Text = "Setting configurations for Daily Energy Load Profile";
            this.ckLoadConfigSetting.UseVisualStyleBackColor = true;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dailyProfileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(3, 21);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(981, 31);
            this.menuStrip1.TabIndex = 7;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // dailyProfileToolStripMenuItem
            // 
            this.dailyProfileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importActiveEnergykWhToolStripMenuItem1,
            this.exportActiveEnergykWhToolStripMenuItem1,
            this.importReactiveEnergykvarhToolStripMenuItem1,
            this.exportReactiveEnergykvarhToolStripMenuItem1});
            this.dailyProfileToolStripMenuItem.Name = "dailyProfileToolStripMenuItem";
            this.dailyProfileToolStripMenuItem.Size = new System.Drawing.Size(153, 27);
            this.dailyProfileToolStripMenuItem.Tag = "D";
            this.dailyProfileToolStripMenuItem.Text = "ReadDailyProfileConfig";
            // 
            // importActiveEnergykWhToolStripMenuItem1
            // 
            this.importActiveEnergykWhToolStripMenuItem1.Name = "importActiveEnergykWhToolStripMenuItem1";
            this.importActiveEnergykWhToolStripMenuItem1.Size = new System.Drawing.Size(249, 22);
            this.importActiveEnergykWhToolStripMenuItem1.Tag = "D0F";
            this.importActiveEnergykWhToolStripMenuItem1.Text = "Import active energy(kWh)";
            // 
            // exportActiveEnergykWhToolStripMenuItem1
            // 
            this.exportActiveEnergykWhToolStripMenuItem1.Name = "exportActiveEnergykWhToolStripMenuItem1";
            this.exportActiveEnergykWhToolStripMenuItem1.Size = new System.Drawing.Size(249, 22);
            this.exportActiveEnergykWhToolStripMenuItem1.Tag = "D1F";
            this.exportActiveEnergykWhToolStripMenuItem1.Text = "Export active energy(kWh)";
            // 
            // importReactiveEnergykvarhToolStripMenuItem1
            // 
            this.importReactiveEnergykvarhToolStripMenuItem1.Name = "importReactiveEnergykvarhToolStripMenuItem1";
            this.importReactiveEnergykvarhToolStripMenuItem1.Size = new System.Drawing.Size(249, 22);
            this.importReactiveEnergykvarhToolStripMenuItem1.Tag = "D2F";
            this.importReactiveEnergykvarhToolStripMenuItem1.Text = "Import reactive energy(kvarh)";
            // 
            // exportReactiveEnergykvarhToolStripMenuItem1
            // 
            this.exportReactiveEnergykvarhToolStripMenuItem1.Name = "exportReactiveEnergykvarhToolStripMenuItem1";
            this.exportReactiveEnergykvarhToolStripMenuItem1.Size = new System.Drawing.Size(249, 22);
            this.exportReactiveEnergykvarhToolStripMenuItem1.Tag = "D3F";
            this.exportReactiveEnergykvarhToolStripMenuItem1.Text = "Export reactive energy(kvarh)";
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(988, 61);
            this.panel2.TabIndex = 0;
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(134, 15);
            this.btnWriteMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 32);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(14, 15);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 32);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // Menu_Load
            // 
            this.Menu_Load.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.toolStripMenuItem8,
            this.toolStripMenuItem9});
            this.Menu_Load.Name = "Menu_Load";
            this.Menu_Load.Size = new System.Drawing.Size(251, 180);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItem2.Text = "Import active demand(kW)";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItem3.Text = "Export active demand(kW)";
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItem4.Text = "Import reactive demand(kvar)";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItem5.Text = "Export reactive demand(kvar)";
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItem6.Text = "Import active energy(kWh)";
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItem7.Text = "Export active energy(kWh)";
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItem8.Text = "Import reactive energy(kvarh)";
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItem9.Text = "Export reactive energy(kvarh)";
            // 
            // timer1
            // 
            this.timer1.Interval = 50;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ReadDailyProfileConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ReadDailyProfileConfig";
            this.Size = new System.Drawing.Size(988, 708);
            this.Tag = "ReadDailyProfileConfig";
            this.Load += new System.EventHandler(this.ReadDailyProfileConfig_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.Menu_Load.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
