/*
 * Reads and writes a fixed set of meter parameters over the DLMS protocol, driven by the
 * checkboxes of this control. A background thread copies the hidden menu strip into a checkable
 * tree of Import and Export entries labelled +Q1 to +Q4, and ticking those entries keeps two bit
 * masks, iReverseImport and iReverseExport. The Read and Write handlers take port, address and
 * password settings from sys.cfg and shake hands with the meter. They then walk a fixed list that
 * pairs each checkbox with a command id, look that id up in Command_DLMS to build a class + OBIS +
 * attribute command, and copy values between the controls and the meter. A hidden button dumps two
 * command tables to an XML file.
 */
using System;
using System.Data;
using System.Threading;
using System.Text.RegularExpressions;
using System.IO;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Database;
using IniFiles;
using Protocol;
using myControl;

namespace PRIRALIO.CN8N503
{
	public partial class MeterPara : UserControl
	{
        /// <summary>
        /// Owning form, kept as Form and cast to Main_CN8N503 whenever a handler needs its log
        /// window.
        /// </summary>
        private Form main;
        private DataTable tabMeterCmdGroup = new DataTable();
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        private Language lang = new Language();
        /// <summary>
        /// Cleared at the start of each read or write, and checked once per parameter after
        /// Application.DoEvents, so setting it while a loop runs ends that loop before the next
        /// parameter.
        /// </summary>
        private bool stop = false;
        private MyDlg dlg = new MyDlg();
        private FormatData formatdata = new FormatData();
        /// <summary>
        /// Taken from the Config/MeterKind key of sys.cfg on load; if it contains PLC (in any
        /// case), the accumulation-way checkbox and its combo are forced visible.
        /// </summary>
        private string MeterKind = "";
        /// <summary>
        /// Rebuilt on every click of the hidden export button, so each XML file holds only the
        /// tables of that click.
        /// </summary>
        private DataSet dataSet = new DataSet();
        /// <summary>
        /// Runs displayTreeView so the tree is filled off the UI thread; every change to the tree
        /// itself is marshalled back through Invoke.
        /// </summary>
        private Thread LoadTreeThread = null;
        /// <summary>
        /// Bit masks of the ticked tree entries. Each child tag carries a bit number, and ticking
        /// adds 2^bit here. The Write button sends iReverseExport + iReverseImport as one value.
        /// </summary>
        private int iReverseImport = 0;
        private int iReverseExport = 0;
        /// <summary>
        /// Set by the Read handler when the meter's import or export nibble is F, and copied onto
        /// the matching root checkbox by SetChecked.
        /// </summary>
        private bool bImportALL = false;
        private bool bExportAll = false;
        /// <summary>
        /// Mask values that mean every entry is ticked. The enabled Import items carry bits 0 to 3
        /// (1+2+4+8 = 15) and the enabled Export items carry bits 4 to 7 (16+32+64+128 = 240).
        /// </summary>
        private int iReverseImportSum = 15;
        private int iReverseExportSum = 240;
        /// <summary>
        /// Number of bytes per direction; the bit-string arrays are sized 4 times this, so 4 slots
        /// each with the value 1.
        /// </summary>
        private int iByteForImport = 1;
        private int iByteForExport = 1;
        /// <summary>
        /// One "0" or "1" per bit, with index 0 holding the least significant bit of the nibble
        /// read from the meter. SetChecked matches these indexes against the tag bit numbers.
        /// </summary>
        private string[] StrBinImport = null;
        private string[] StrBinExport = null;

        /// <summary>
        /// The two flags only set the starting Enabled state of the Read and Write buttons. Each
        /// handler's finally block sets its button back to enabled after a run.
        /// </summary>
        public MeterPara(Main_CN8N503 m, bool canread, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Uses the invisible menu strip as a template. Every enabled top-level item becomes a root
        /// node and every enabled drop-down item becomes a child, with Tag and Name copied, so tags
        /// such as I00F drive all later mask arithmetic. Disabled items, such as the -Q entries,
        /// never enter the tree.
        /// </summary>
        private void displayTreeView()
        {
            foreach (ToolStripMenuItem menuItem in menuStrip1.Items)
            {
                if (!menuItem.Enabled)
                    continue;
                TreeNode node = new TreeNode(menuItem.Text);
                node.Tag = menuItem.Tag;
                node.Name = menuItem.Name;
                node.Text = lang.GetLanguage(node.Text);
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
                // Runs on LoadTreeThread, so any node addition has to go through Invoke when the
                // handle belongs to another thread.
                if (this.InvokeRequired)
                    this.Invoke(new MethodInvoker(() => { myTreeView1.Nodes.Add(node); }));
                else
                    myTreeView1.Nodes.Add(node);
                // Children are added after the root is already in the tree, each through its own
                // Invoke.
                CopySub(menuItem, node);
            }
            // Expanding through Nodes[0] needs at least one enabled top-level menu item; the call
            // expands every root, not only the first.
            if (this.InvokeRequired)
                this.Invoke(new MethodInvoker(() => { myTreeView1.Nodes[0].TreeView.ExpandAll(); }));
            else
                myTreeView1.Nodes[0].TreeView.ExpandAll();
        }

        /// <summary>
        /// Copies the enabled drop-down items of one menu item under the given node. Child nodes
        /// get image 2, or image 3 when selected.
        /// </summary>
        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            foreach (ToolStripItem subItem in item.DropDownItems)
            {
                if (!subItem.Enabled)
                    continue;
                TreeNode subnode = new TreeNode(subItem.Text);
                subnode.Tag = subItem.Tag;
                subnode.Name = subItem.Name;
                subnode.Text = lang.GetLanguage(subnode.Text);
                subnode.ImageIndex = 2;
                subnode.SelectedImageIndex = 3;
                if (this.InvokeRequired)
                    this.Invoke(new MethodInvoker(() => { node.Nodes.Add(subnode); }));
                else
                    node.Nodes.Add(subnode);
            }
        }

        /// <summary>
        /// For a root tag (one character), finds the first root with a different tag and returns
        /// false if any of its children is ticked, true otherwise. For a child tag, it reads the
        /// bit number and searches the roots of the other prefix for a child whose tag contains
        /// that bit as two digits, returning the opposite of that child's Checked state. It returns
        /// false when nothing matches or a tag fails to parse.
        /// </summary>
        private bool CheckValid(TreeNode node)
        {
            int tagLength = node.Tag.ToString().Length;
            string tag = node.Tag.ToString();
            int bit = 0;
            if (tagLength == 1)
            {
                try
                {
                    foreach (TreeNode root in myTreeView1.Nodes)
                    {
                        if (root.Tag.ToString() == tag)
                            continue;
                        foreach (TreeNode child in root.Nodes)
                        {
                            if (child.Checked)
                                return false;
                        }
                        return true;
                    }
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                // Tag layout is prefix letter, bit number, then a state letter. So "I3F" gives bit
                // 3 from one digit, and "E05F" gives bit 5 from two digits.
                if (tagLength == 3)
                    bit = Convert.ToInt16(tag.Substring(1, 1));
                else
                    bit = Convert.ToInt16(tag.Substring(1, 2));
                try
                {
                    foreach (TreeNode root in myTreeView1.Nodes)
                    {
                        if (root.Tag.ToString() == tag.Substring(0, 1))
                            continue;
                        foreach (TreeNode child in root.Nodes)
                        {
                            // Formats the bit with d2, so bit 5 becomes "05", which matches inside
                            // a tag such as "E05F".
                            if (child.Tag.ToString().Contains(bit.ToString("d2")))
                                return !child.Checked;
                        }
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }

        private void myTreeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Only mouse clicks and keyboard ticks are handled. The Checked assignments made here, in
            // SetChecked and in SetCheckboxFalse raise AfterCheck again with another action. This return
            // keeps those events from changing the masks a second time.
            if (e.Action != TreeViewAction.ByMouse && e.Action != TreeViewAction.ByKeyboard)
                return;
            string tag = "";
            int bit;
            int value = 0;
            int weight = 0;
            // Compares the whole tag with "I", so this is true only for the Import root; child
            // clicks take the prefix from the first tag letter instead.
            bool isImport = e.Node.Tag.ToString() == "I";
            try
            {
                // A root click ticks or clears all of its children at once; a child click adds or
                // removes only its own weight.
                if (e.Node.Level == 0)
                {
                    if (e.Node.Checked)
                    {
                        foreach (TreeNode child in e.Node.Nodes)
                        {
                            // TreeNode.IsVisible is false for a child hidden by a collapsed parent
                            // or scrolled out of view, and such children are left unchanged.
                            if (!child.IsVisible)
                                continue;
                            tag = child.Tag.ToString();
                            // A trailing T marks a child whose weight is already in the mask, so
                            // it is skipped; this stops the weight being added twice. For example,
                            // with +Q2 (I01F) already ticked, ticking the Import root adds 1, 4
                            // and 8, giving 15.
                            if (tag.Contains("T"))
                                continue;
                            if (tag.Length == 3)
                                bit = Convert.ToInt16(tag.Substring(1, 1));
                            else
                                bit = Convert.ToInt16(tag.Substring(1, 2));
                            child.Checked = true;
                            if (isImport)
                                iReverseImport += (int)Math.Pow(2d, bit);
                            else
                                iReverseExport += (int)Math.Pow(2d, bit);
                            // Flips the state letter, so "I02F" becomes "I02T" and the next clear
                            // pass knows to uncheck it.
                            child.Tag = child.Tag.ToString().Replace('F', 'T');
                        }
                        // The hidden labels show both masks as two hex digits, for example 0F and
                        // F0 when everything is ticked.
                        label1.Text = iReverseImport.ToString("X2");
                        label2.Text = iReverseExport.ToString("X2");
                    }
                    else
                    {
                        foreach (TreeNode child in e.Node.Nodes)
                        {
                            if (!child.IsVisible)
                                continue;
                            tag = child.Tag.ToString();
                            // Skips children that are already clear; the mask is then zeroed as a
                            // whole instead of subtracting each weight.
                            if (tag.Contains("F"))
                                continue;
                            if (tag.Length == 3)
                                bit = Convert.ToInt16(tag.Substring(1, 1));
                            else
                                bit = Convert.ToInt16(tag.Substring(1, 2));
                            child.Checked = false;
                            child.Tag = child.Tag.ToString().Replace('T', 'F');
                        }
                        if (isImport)
                        {
                            iReverseImport = 0;
                            label1.Text = iReverseImport.ToString("X2");
                        }
                        else
                        {
                            iReverseExport = 0;
                            label2.Text = iReverseExport.ToString("X2");
                        }
                    }
                }
                else
                {
                    tag = e.Node.Tag.ToString();
                    if (tag.Length == 3)
                        bit = Convert.ToInt16(tag.Substring(1, 1));
                    else
                        bit = Convert.ToInt16(tag.Substring(1, 2));
                    if (tag.Substring(0, 1) == "I")
                        value = iReverseImport;
                    else
                        value = iReverseExport;
                    weight = (int)Math.Pow(2d, bit);
                    // The state letter decides the direction, not e.Node.Checked. F means the
                    // weight is not yet counted, so it is added; T means it is subtracted. For
                    // example, unticking +Q3 (E06T) removes 64 from the export mask.
                    if (tag.Contains("F"))
                    {
                        value += weight;
                        e.Node.Tag = e.Node.Tag.ToString().Replace('F', 'T');
                    }
                    else
                    {
                        value -= weight;
                        e.Node.Tag = e.Node.Tag.ToString().Replace('T', 'F');
                    }
                    if (tag.Substring(0, 1) == "I")
                    {
                        iReverseImport = value;
                        label1.Text = iReverseImport.ToString("X2");
                    }
                    else
                    {
                        iReverseExport = value;
                        label2.Text = iReverseExport.ToString("X2");
                    }
                }

                // Keeps each root's tick in step with its mask: the root is ticked only when all
                // four bits are set (15 for Import, 240 for Export).
                foreach (TreeNode root in myTreeView1.Nodes)
                {
                    if (root.Tag.ToString() == "I")
                        root.Checked = iReverseImport == iReverseImportSum;
                }
                foreach (TreeNode root in myTreeView1.Nodes)
                {
                    if (root.Tag.ToString() == "E")
                        root.Checked = iReverseExport == iReverseExportSum;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Ticks the children of the Import or Export root whose bits are "1" in str and adds their
        /// weights to the matching mask. The masks are expected to be zero first, so the caller
        /// runs SetCheckboxFalse before it.
        /// </summary>
        private void SetChecked(string[] str, bool bImport = true)
        {
            bool allChecked = bImport ? bImportALL : bExportAll;
            string prefix = bImport ? "I" : "E";
            foreach (TreeNode root in myTreeView1.Nodes)
            {
                // Only roots whose tag starts with the requested prefix are touched.
                if (root.Tag.ToString().Substring(0, 1) != prefix)
                    continue;
                foreach (TreeNode child in root.Nodes)
                {
                    // A child without a tag is left out, because its bit number cannot be read.
                    if (child.Tag == null)
                        continue;
                    string tag = child.Tag.ToString();
                    int bit = 0;
                    if (tag.Length == 4)
                        bit = Convert.ToInt32(tag.Substring(1, 2));
                    else if (tag.Length == 3)
                        bit = Convert.ToInt32(tag.Substring(1, 1));
                    // Export tags use bits 4 to 7, so 4 is taken off to index the 4-slot array.
                    // The weight is then computed from the restored bit, so E05F, matched at index
                    // 1, adds 2^5 = 32.
                    bit = bImport ? bit : bit - 4;
                    for (int index = 0; index < str.Length; index++)
                    {
                        // Only "1" slots can tick a child; each child is ticked at most once
                        // because the loop breaks on the first match.
                        if (str[index] == "0")
                            continue;
                        if (bit == index)
                        {
                            child.Checked = true;
                            // Restores the export bit before the weight is computed.
                            bit = bImport ? bit : bit + 4;
                            double weight = Math.Pow(2d, bit);
                            if (bImport)
                                iReverseImport += (int)weight;
                            else
                                iReverseExport += (int)weight;
                            child.Tag = child.Tag.ToString().Replace("F", "T");
                            break;
                        }
                    }
                }
                // The root tick comes from the F-nibble flag of the last read, not from the
                // recomputed mask.
                root.Checked = allChecked;
            }
        }

        /// <summary>
        /// Unticks every root and every ticked child, resets their tags to F, and zeroes both
        /// masks, so a following SetChecked rebuilds the masks from nothing.
        /// </summary>
        private void SetCheckboxFalse()
        {
            foreach (TreeNode root in myTreeView1.Nodes)
            {
                root.Checked = false;
                foreach (TreeNode child in root.Nodes)
                {
                    if (!child.Checked)
                        continue;
                    child.Checked = false;
                    child.Tag = child.Tag.ToString().Replace('T', 'F');
                }
            }
            iReverseExport = 0;
            iReverseImport = 0;
        }

        /// <summary>
        /// Copies the master tick onto every visible CheckBox placed directly in panel3. The
        /// reactive accumulation checkbox sits inside groupBox2, not directly in panel3, so it is
        /// set separately.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control control in panel3.Controls)
            {
                CheckBox checkBox = control as CheckBox;
                if (checkBox != null && checkBox.Visible)
                    checkBox.Checked = ckAll.Checked;
            }
            ckCountWay_WG.Checked = ckAll.Checked;
        }

        /// <summary>
        /// Sizes the bit arrays, applies fonts and texts from sys.cfg and the language table, fills
        /// the combos, and then starts the tree-building thread. The arrays must exist before any
        /// read fills them.
        /// </summary>
        private void MeterPara_Load(object sender, EventArgs e)
        {
            StrBinImport = new string[4 * iByteForImport];
            StrBinExport = new string[4 * iByteForExport];
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(ini, this);
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            GetLocalLanguage();
            cbCalcWay.Items.Clear();
            cbCalcWay.Items.Add(lang.GetLanguage("Pre-payment"));
            cbCalcWay.Items.Add(lang.GetLanguage("Post-payment"));
            cbCalcWay.SelectedIndex = 0;
            // The PLC-only controls are only ever made visible here; no other line in this file
            // hides them.
            if (MeterKind.ToUpper().Contains("PLC"))
            {
                ckCountWay_ZXYG.Visible = true;
                cbCountWay_ZXYG.Visible = true;
            }
            // IsBackground lets the process exit even if this thread is still filling the tree.
            LoadTreeThread = new Thread(new ThreadStart(displayTreeView));
            LoadTreeThread.IsBackground = true;
            LoadTreeThread.Start();
        }

        /// <summary>
        /// Sets the localized captions and adds the combo items, so calling it again would add
        /// every combo item a second time. Each combo starts on index 0, and the Read and Write
        /// handlers treat these indexes as the values sent to or read from the meter.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("BasicParameter");
            btnStop.Text = lang.GetLanguage("Stop");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            ckAll.Text = lang.GetLanguage("BasicParameter");
            ckMeterNumber.Text = lang.GetLanguage("DlmsCmd500000");
            ckCountWay_ZXYG.Text = lang.GetLanguage("DlmsCmd500063");
            ckCountWay_DL.Text = lang.GetLanguage("DlmsCmd500064");
            ckCountWay_WG.Text = lang.GetLanguage("DlmsCmd500065");
            ckDigiNums.Text = lang.GetLanguage("DlmsCmd500015");
            cbDevice.Text = lang.GetLanguage("DlmsCmd500054");
            cbCountWay_ZXYG.Items.Add(lang.GetLanguage("Calc5"));
            cbCountWay_ZXYG.Items.Add(lang.GetLanguage("Calc4"));
            cbCountWay_ZXYG.Items.Add(lang.GetLanguage("Calc3"));
            cbCountWay_ZXYG.SelectedIndex = 0;
            cbCountWay_DL.Items.Add(lang.GetLanguage("WayDSH"));
            cbCountWay_DL.Items.Add(lang.GetLanguage("WayJDZ"));
            cbCountWay_DL.SelectedIndex = 0;
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay0"));
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay1"));
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay2"));
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay3"));
            cbCountWay_WG.SelectedIndex = 0;
            cbDigiNums.SelectedIndex = 0;
            lbIRE.Text = lang.GetLanguage("IRE");
            lbERE.Text = lang.GetLanguage("ERE");
            ckAesKey.Text = lang.GetLanguage("AES128Key") + "(" + lang.GetLanguage("WriteOnly") + ")";
            lbPwdInfo.Text = lang.GetLanguage("Need16Password");
            ckCalcWay.Text = lang.GetLanguage("DlmsCmd513021");
            cbPulse.Text = lang.GetLanguage("DlmsCmd500097");
            cmbPulse.Items.Add(lang.GetLanguage("Active"));
            cmbPulse.Items.Add(lang.GetLanguage("Reactive"));
            cmbPulse.SelectedIndex = 0;
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Blocks every key except 0-9, A-Z and backspace (code 8), so lower-case letters cannot be
        /// typed.
        /// </summary>
        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
            bool isDigit = e.KeyChar >= '0' && e.KeyChar <= '9';
            bool isUpper = e.KeyChar >= 'A' && e.KeyChar <= 'Z';
            if (isDigit || isUpper || e.KeyChar == 8)
                e.Handled = false;
        }

        /// <summary>
        /// Handshakes once, then reads each ticked parameter in the fixed order of the switch. A
        /// failed read is logged and the loop moves to the next parameter, while a failed handshake
        /// ends the whole run. Decoded values go straight into the matching controls.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comPort = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(comPort, baudRate);
            // Both addresses are padded to at least two characters, so "7" is sent as "07". The
            // primary address falls back to 17 when sys.cfg has no value.
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleepingTime;
            protocol.WaittingTime = waitingTime;
            string errorKey = "";
            FormatData format = new FormatData();
            Main_CN8N503 mainForm = (Main_CN8N503)main;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                mainForm.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake the error key is shown through the language table, and the
                // finally block still resets the meter and closes the port.
                if (!protocol.ShakingHand(ref errorKey))
                {
                    mainForm.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errorKey));
                    return;
                }
                mainForm.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                // Indexes 0 to 7 pair each checkbox with its command id; this list has no AES key
                // entry, unlike the write list.
                for (int index = 0; index < 8; index++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;

                    CheckBox item = null;
                    int cmdId = 0;
                    switch (index)
                    {
                        case 0: item = ckMeterNumber; cmdId = 500000; break;
                        case 1: item = ckCountWay_ZXYG; cmdId = 500063; break;
                        case 2: item = ckCountWay_DL; cmdId = 500064; break;
                        case 3: item = ckCountWay_WG; cmdId = 500065; break;
                        case 4: item = ckDigiNums; cmdId = 500015; break;
                        case 5: item = ckCalcWay; cmdId = 513021; break;
                        case 6: item = cbPulse; cmdId = 500197; break;
                        case 7: item = cbDevice; cmdId = 500054; break;
                    }
                    // Unticked parameters are skipped before any log line or database query.
                    if (!item.Checked)
                        continue;
                    mainForm.WriteLogInRichedit(Color.Black, item.Text + "......");

                    string sql = string.Format("Select * From Command_DLMS Where CmdID={0}", cmdId);
                    DataTable table = database.GetTable(sql);
                    // A command id missing from Command_DLMS is skipped without a log entry, which
                    // leaves the pending "......" line in the log unfinished.
                    if (table.Rows.Count == 0)
                        continue;

                    DataRow row = table.Rows[0];
                    string obis = row["Obis"].ToString();
                    int rowCmdId = Convert.ToInt32(row["CmdID"].ToString());
                    // Each dotted OBIS field becomes two hex digits, so "1.2.3.4.5.255" turns into
                    // "0102030405FF". A field over 255 makes Convert.ToByte throw.
                    string[] obisParts = obis.Split('.');
                    string obisHex = "";
                    for (int k = 0; k < obisParts.Length; k++)
                        obisHex += Convert.ToByte(obisParts[k]).ToString("X2");
                    string command = row["ClassID"].ToString() + obisHex + row["Attribute"].ToString();
                    int scaler = Convert.ToInt16(row["scaler"].ToString());
                    string unit = row["DataUnits"].ToString();
                    string classId = row["ClassID"].ToString();

                    // For class 0003 or 0004 attribute 0200 values, attribute 0300 is read first,
                    // and its first two comma-separated fields replace the scaler and the unit
                    // code taken from the database row.
                    if ((classId == "0003" || classId == "0004") && row["Attribute"].ToString() == "0200")
                    {
                        protocol.MeterCmd = classId + obisHex + "0300";
                        string scalerUnit = protocol.Read();
                        if (string.IsNullOrEmpty(scalerUnit))
                        {
                            mainForm.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        scalerUnit = format.GetDetailData_DLMS(scalerUnit);
                        string[] scalerParts = scalerUnit.Split(',');
                        scaler = Convert.ToInt16(scalerParts[0]);
                        unit = format.GetDlmsUnit(Convert.ToByte(scalerParts[1]));
                    }

                    protocol.MeterCmd = command;
                    string data = protocol.Read();
                    if (string.IsNullOrEmpty(data))
                    {
                        mainForm.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    mainForm.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // The second switch decodes the reply with the same index as the first, so
                    // both switches must change together.
                    switch (index)
                    {
                        case 0:
                            txtMeterNo.Text = format.GetDetailDataWithScalerAndUnit(rowCmdId, data, scaler, unit);
                            break;
                        case 1:
                            // Takes the fourth character of the reply as a decimal digit and uses
                            // it directly as the combo index.
                            cbCountWay_ZXYG.SelectedIndex = Convert.ToInt16(data.Substring(3, 1));
                            break;
                        case 2:
                            cbCountWay_DL.SelectedIndex = Convert.ToInt16(data.Substring(3, 1));
                            break;
                        case 3:
                            // Character 2 of the reply is read as the export nibble and character
                            // 3 as the import nibble. For example, with export "A": "1010" is
                            // stored reversed, so slots 1 and 3 are "1", and +Q2 and +Q4 of Export
                            // are ticked with mask 32+128 = 160.
                            string exportHex = data.Substring(2, 1);
                            string importHex = data.Substring(3, 1);
                            bImportALL = importHex.ToUpper() == "F";
                            bExportAll = exportHex.ToUpper() == "F";
                            // PadLeft keeps four digits, so a nibble of 2 becomes "0010" and not
                            // "10".
                            string exportBin = Convert.ToString(Convert.ToInt32(exportHex, 16), 2).PadLeft(4 * iByteForExport, '0');
                            string importBin = Convert.ToString(Convert.ToInt32(importHex, 16), 2).PadLeft(4 * iByteForImport, '0');
                            if (iByteForImport == iByteForExport)
                            {
                                // Writes the binary string back to front, so the rightmost (least
                                // significant) digit lands in slot 0.
                                for (int k = 0, pos = 4 * iByteForImport - 1; k < 4 * iByteForImport; k++, pos--)
                                {
                                    StrBinExport[pos] = exportBin.Substring(k, 1);
                                    StrBinImport[pos] = importBin.Substring(k, 1);
                                }
                            }
                            else
                            {
                                for (int k = 0, pos = 4 * iByteForImport - 1; k < 4 * iByteForImport; k++, pos--)
                                    StrBinImport[pos] = importBin.Substring(k, 1);
                                for (int k = 0, pos = 4 * iByteForExport - 1; k < 4 * iByteForExport; k++, pos--)
                                    StrBinExport[pos] = exportBin.Substring(k, 1);
                            }
                            // Clears the old ticks and zeroes the masks first, because SetChecked
                            // only adds weights; reading twice would otherwise double them.
                            SetCheckboxFalse();
                            SetChecked(StrBinExport, false);
                            SetChecked(StrBinImport, true);
                            break;
                        case 4:
                            cbDigiNums.SelectedIndex = Convert.ToInt16(data.Substring(3, 1));
                            break;
                        case 5:
                            data = format.GetDetailDataWithScalerAndUnit(rowCmdId, data, scaler, "");
                            // The decoded byte 85 selects the first payment mode; any other value
                            // selects the second. This mirrors the 85/170 mapping in the write
                            // handler.
                            cbCalcWay.SelectedIndex = Convert.ToByte(data) == 85 ? 0 : 1;
                            break;
                        case 6:
                            data = format.GetDetailDataWithScalerAndUnit(rowCmdId, data, scaler, "");
                            cmbPulse.SelectedIndex = Convert.ToByte(data) == 1 ? 1 : 0;
                            break;
                        case 7:
                            // Skips the first two characters and parses the rest as hex. The
                            // control throws if the result lies outside 16 to 16381.
                            nudDevice.Value = Convert.ToInt32(data.Substring(2), 16);
                            break;
                    }
                }
            }
            finally
            {
                // Runs on every exit: after a failed handshake, after the stop flag, after an
                // exception, or after the last parameter.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Mirrors the read handler, but runs nine steps that include the AES key. It packs each
        /// value with the DataType of its command row and logs success or failure per parameter
        /// without stopping.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // The key is checked before the port is opened, so a key of the wrong length causes no
            // traffic at all.
            if (ckAesKey.Checked && txtAesKey.Text.Length != 16)
            {
                dlg.ErrorDlg(lang.GetLanguage("Need16Password"));
                return;
            }
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comPort = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string priAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(comPort, baudRate);
            protocol.SetPara(priAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleepingTime;
            protocol.WaittingTime = waitingTime;
            string errorKey = "";
            FormatData format = new FormatData();
            Main_CN8N503 mainForm = (Main_CN8N503)main;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                mainForm.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref errorKey))
                {
                    mainForm.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errorKey));
                    return;
                }
                mainForm.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                for (int index = 0; index < 9; index++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;

                    CheckBox item = null;
                    int cmdId = 0;
                    switch (index)
                    {
                        case 0: item = ckMeterNumber; cmdId = 500000; break;
                        case 1: item = ckCountWay_ZXYG; cmdId = 500063; break;
                        case 2: item = ckCountWay_DL; cmdId = 500064; break;
                        case 3: item = ckCountWay_WG; cmdId = 500065; break;
                        case 4: item = ckDigiNums; cmdId = 500015; break;
                        case 5: item = ckAesKey; cmdId = 512007; break;
                        case 6: item = ckCalcWay; cmdId = 513021; break;
                        case 7: item = cbPulse; cmdId = 500197; break;
                        case 8: item = cbDevice; cmdId = 500054; break;
                    }
                    if (!item.Checked)
                        continue;
                    mainForm.WriteLogInRichedit(Color.Black, item.Text + "......");

                    // Every value is first built as a string, and PackDlmsFormatData turns it into
                    // the wire form for the row's DataType.
                    string value = string.Empty;
                    switch (index)
                    {
                        case 0: value = format.AscToStrHex(txtMeterNo.Text); break;
                        case 1: value = cbCountWay_ZXYG.SelectedIndex.ToString(); break;
                        case 2: value = cbCountWay_DL.SelectedIndex.ToString(); break;
                        // The two masks use bits 4-7 and 0-3, so adding them gives one byte. All
                        // ticked gives 240 + 15 = 255, sent as the text "255".
                        case 3: value = (iReverseExport + iReverseImport).ToString(); break;
                        case 4: value = cbDigiNums.SelectedIndex.ToString(); break;
                        case 5: value = formatdata.AscToStrHex(txtAesKey.Text); break;
                        // The first payment mode is written as 85 and the second as 170.
                        case 6: value = cbCalcWay.SelectedIndex == 0 ? 85.ToString() : 170.ToString(); break;
                        case 7: value = cmbPulse.SelectedIndex.ToString(); break;
                        case 8: value = nudDevice.Value.ToString(); break;
                    }

                    string sql = string.Format("Select * From Command_DLMS Where CmdID={0}", cmdId);
                    DataTable table = database.GetTable(sql);
                    if (table.Rows.Count == 0)
                        continue;

                    DataRow row = table.Rows[0];
                    // DataType and Write_YN come from the same Command_DLMS row that supplies the
                    // OBIS, so the database decides how a value is packed and whether it is
                    // written or run as an action.
                    int dataType = Convert.ToInt16(row["DataType"].ToString());
                    string[] obisParts = row["Obis"].ToString().Split('.');
                    string obisHex = "";
                    for (int k = 0; k < obisParts.Length; k++)
                        obisHex += Convert.ToByte(obisParts[k]).ToString("X2");
                    string command = row["ClassID"].ToString() + obisHex + row["Attribute"].ToString();
                    protocol.WriteOrAction = Convert.ToInt16(row["Write_YN"].ToString());
                    protocol.MeterCmd = command;
                    protocol.WriteData = formatdata.PackDlmsFormatData(value, dataType);
                    if (!protocol.Write())
                        mainForm.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    else
                        mainForm.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Splits the text into its non-digits and its digits, upper-cases the letters, and
        /// left-pads the digits with zeros so the total fills MaxLength (13). For example, "ab123"
        /// becomes "AB00000000123".
        /// </summary>
        private void txtMeterNo_Leave(object sender, EventArgs e)
        {
            // This removes every digit, so any letters found after digits also move to the front.
            string letters = Regex.Replace(txtMeterNo.Text, "\\d", "");
            string digits = Regex.Replace(txtMeterNo.Text, "[^\\d]*", "");
            txtMeterNo.Text = letters.ToUpper() + digits.PadLeft(txtMeterNo.MaxLength - letters.Length, '0');
        }

        /// <summary>
        /// Derives a default device address from the last four digits of the meter number. For
        /// example, "AB12345" gives "2345" + 16 = 2361.
        /// </summary>
        private void TxtMeterNo_TextChanged(object sender, EventArgs e)
        {
            string text = txtMeterNo.Text.Trim();
            string digits = string.Empty;
            foreach (char ch in text)
            {
                if (ch >= '0' && ch <= '9')
                    digits += ch.ToString();
            }
            // Keeping four digits caps the sum at 9999 + 16 = 10015, which stays below Maximum
            // (16381).
            if (digits.Length > 4)
                digits = digits.Substring(digits.Length - 4);
            try
            {
                // With no digits, decimal.Parse("") throws, and the catch sets the address to
                // Maximum.
                nudDevice.Value = (decimal.Parse(digits) + 16m) % nudDevice.Maximum;
            }
            catch
            {
                nudDevice.Value = nudDevice.Maximum;
            }
            if (nudDevice.Value == decimal.Zero)
                nudDevice.Value = nudDevice.Maximum;
        }

        /// <summary>
        /// Writes the DLMS command and event tables as XML to 123.xml in the startup folder,
        /// replacing any earlier file. An error while opening the file surfaces here as a message
        /// box.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            dataSet = new DataSet();
            dataSet.DataSetName = "TableList";
            NormalDataIntoLoadSet("Select * From Command_DLMS", "DLMS");
            NormalDataIntoLoadSet("Select * From Command_DLMS_Event", "DLMS_Event");
            try
            {
                LoadDataSetToXML(dataSet, Application.StartupPath + "/123.xml");
            }
            catch (Exception ex)
            {
                MessageBox.Show("导出错误: " + ex.Message);
            }
        }

        /// <summary>
        /// Clone copies only the schema, so each row is added from its ItemArray. The copy gets its
        /// own name, which becomes its element name in the XML.
        /// </summary>
        private void NormalDataIntoLoadSet(string sql, string tableName)
        {
            DataTable source = database.GetTable(sql);
            DataTable copy = source.Clone();
            copy.TableName = tableName;
            foreach (DataRow row in source.Rows)
            {
                copy.Rows.Add(row.ItemArray);
            }
            dataSet.Tables.Add(copy);
        }

        /// <summary>
        /// Builds the whole document in memory and writes it in one call. The FileStream is opened
        /// before the try, so an open failure reaches the caller, while errors after it are
        /// swallowed and the file may be left empty.
        /// </summary>
        public static void LoadDataSetToXML(DataSet dataSet, string PathFile)
        {
            StringBuilder builder = new StringBuilder();
            FileStream stream = new FileStream(PathFile, FileMode.Create);
            StreamWriter writer = new StreamWriter(stream, Encoding.UTF8);
            try
            {
                builder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\r\n");
                // A set named TableList puts all of its tables under one TableList root. Any other
                // set writes only its first table, wrapped again in its own name, so that name
                // appears twice in a row.
                if (dataSet.DataSetName == "TableList")
                {
                    builder.Append("<TableList>\r\n");
                    foreach (DataTable table in dataSet.Tables)
                    {
                        builder.Append(DataTableToXml(table) + "\r\n");
                    }
                    builder.Append("</TableList>\r\n");
                }
                else
                {
                    builder.Append("<" + dataSet.Tables[0].TableName + ">");
                    builder.Append(DataTableToXml(dataSet.Tables[0]));
                    builder.Append("</" + dataSet.Tables[0].TableName + ">");
                }
                writer.Write(builder.ToString());
                writer.Flush();
            }
            catch (Exception)
            {
            }
            finally
            {
                writer.Close();
                stream.Close();
            }
        }

        /// <summary>
        /// Writes each row as a RecordList element holding one element per column, named after the
        /// column. Values are inserted as their ToString text.
        /// </summary>
        public static string DataTableToXml(DataTable dt)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<" + dt.TableName + ">\r\n");
            for (int row = 0; row < dt.Rows.Count; row++)
            {
                builder.Append("<RecordList>\r\n");
                for (int col = 0; col < dt.Columns.Count; col++)
                {
                    string columnName = dt.Columns[col].ColumnName;
                    string value = dt.Rows[row][col].ToString();
                    // An empty string or DBNull value becomes a self-closing element, so every
                    // column appears in every record.
                    if (!string.IsNullOrEmpty(value))
                        builder.Append("<" + columnName + ">" + value + "</" + columnName + ">\r\n");
                    else
                        builder.Append("<" + columnName + "/>\r\n");
                }
                builder.Append("</RecordList>\r\n");
            }
            builder.Append("</" + dt.TableName + ">\r\n");
            return builder.ToString();
        }
	}
}
