/*
 * Reads and writes a fixed list of meter parameters over a DLMS serial link, taking port and
 * address settings from sys.cfg and each command's class, OBIS code and attribute from the
 * Command_DLMS table. On load it translates the labels and, on a worker thread, builds a checkbox
 * tree of Import and Export quadrants from a hidden menu strip. Ticking tree nodes keeps two bit
 * masks, iReverseImport for bits 0–3 and iReverseExport for bits 4–7, in step with node tags
 * ending in F or T. A read turns the meter's reactive-mode reply back into those masks and boxes,
 * and a write sends their sum as one value. A hidden button exports both command tables to an XML
 * file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;


namespace PRIRALIO.ZALDEREX
{
    /// <summary>
    /// Basic meter parameter panel. Each read or write opens the serial port and handshakes. It
    /// then works through the ticked items one command at a time, looking each up by CmdID in
    /// Command_DLMS.
    /// </summary>
    public class MeterPara : UserControl
    {
        private Form main;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMeterPara;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// ckAll ticks or clears the visible checkboxes placed directly in panel3, plus
        /// ckCountWay_WG, through ckAll_CheckedChanged.
        /// </summary>
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnReadMeter;
        /// <summary>
        /// txtMeterNo has MaxLength 13. KeyPress filters typed keys, Leave reorders and pads the
        /// text, and every change to the text recomputes nudDevice.
        /// </summary>
        private System.Windows.Forms.TextBox txtMeterNo;
        private System.Windows.Forms.CheckBox ckMeterNumber;
        private System.Windows.Forms.CheckBox ckCountWay_ZXYG;
        /// <summary>
        /// cbDigiNums gets its four entries, "8+0" to "5+3", from the designer. Its index is what
        /// the write sends and what the read sets from the reply.
        /// </summary>
        private System.Windows.Forms.ComboBox cbDigiNums;
        private System.Windows.Forms.CheckBox ckDigiNums;
        private System.Windows.Forms.ComboBox cbCountWay_WG;
        private System.Windows.Forms.CheckBox ckCountWay_WG;
        private System.Windows.Forms.ComboBox cbCountWay_DL;
        private System.Windows.Forms.CheckBox ckCountWay_DL;
        private System.Windows.Forms.ComboBox cbCountWay_ZXYG;
        private System.Windows.Forms.Button btnWriteMeter;
        private DataTable tabMeterCmdGroup = new DataTable();
        private MyTreeView myTreeView1;
        private Label lbERE;
        private Label lbIRE;
        private TextBox txtAesKey;
        private CheckBox ckAesKey;
        private Label lbPwdInfo;
        private ComboBox cbCalcWay;
        private CheckBox ckCalcWay;
        private Label label2;
        private Label label1;
        /// <summary>
        /// The command rows come from here: ClassID, Obis, Attribute, scaler, DataUnits, DataType
        /// and Write_YN for each item, plus both tables that button1_Click exports.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private Language lang = new Language();
        /// <summary>
        /// Each read or write resets this to false at the start and tests it once per item after
        /// DoEvents. When it is set, the loop returns and the finally block still resets the meter
        /// and closes the port.
        /// </summary>
        private bool stop = false;
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// The write path uses this shared instance to pack values and convert the AES key. The
        /// read path and the meter number conversion use a local FormatData made per click.
        /// </summary>
        private FormatData formatdata = new FormatData();
        private ComboBox cmbPulse;
        /// <summary>
        /// MeterPara_Load fills this from Config/MeterKind in sys.cfg. A value containing PLC, in
        /// any letter case, makes the ZXYG checkbox and list visible.
        /// </summary>
        private string MeterKind = "";
        private CheckBox cbPulse;
        /// <summary>
        /// The range is 16–16381. A read sets it from the meter's reply, a write sends its value,
        /// and TxtMeterNo_TextChanged recomputes it from the meter number.
        /// </summary>
        private NumericUpDown nudDevice;
        private CheckBox cbDevice;
        private Button button1;
        private GroupBox groupBox2;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        /// <summary>
        /// This strip is never shown. It only carries the text, Name and Tag of the quadrant items,
        /// which displayTreeView copies into myTreeView1.
        /// </summary>
        private MenuStrip menuStrip1;
        private ToolStripMenuItem importToolStripMenuItem;
        private ToolStripMenuItem q1ToolStripMenuItem;
        private ToolStripMenuItem q1ToolStripMenuItem2;
        private ToolStripMenuItem q2ToolStripMenuItem;
        private ToolStripMenuItem q2ToolStripMenuItem2;
        private ToolStripMenuItem q3ToolStripMenuItem;
        private ToolStripMenuItem q3ToolStripMenuItem2;
        private ToolStripMenuItem q4ToolStripMenuItem;
        private ToolStripMenuItem q4ToolStripMenuItem2;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripMenuItem q1ToolStripMenuItem1;
        private ToolStripMenuItem q1ToolStripMenuItem3;
        private ToolStripMenuItem q2ToolStripMenuItem1;
        private ToolStripMenuItem q2ToolStripMenuItem3;
        private ToolStripMenuItem q3ToolStripMenuItem1;
        private ToolStripMenuItem q3ToolStripMenuItem3;
        private ToolStripMenuItem q4ToolStripMenuItem1;
        private ToolStripMenuItem q4ToolStripMenuItem3;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// main is kept as a Form and cast to Main_ZALDEREX when logging. canread and canwrite only
        /// enable or disable the two buttons.
        /// </summary>
        public MeterPara(Main_ZALDEREX m,bool canread,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        /// <summary>
        /// button1_Click replaces this on every export. Adding a second table with the same name to
        /// one DataSet would throw.
        /// </summary>
        DataSet dataSet = new DataSet();
        /// <summary>
        /// MeterPara_Load starts this thread once to fill the tree.
        /// </summary>
        Thread LoadTreeThread = null;
        /// <summary>
        /// This is the container whose direct CheckBox children ckAll toggles.
        /// </summary>
        Panel panel3;
        /// <summary>
        /// This panel is hidden. It holds the DL, digit-count, calculation-way and AES key
        /// controls, which ckAll does not reach.
        /// </summary>
        Panel panel4;
        /// <summary>
        /// Builds the tree from the hidden menu strip. It runs on a worker thread, so every change
        /// to live nodes goes through Invoke. Disabled menu items are skipped, which keeps the -Q
        /// entries out of the tree.
        /// </summary>
        private void displayTreeView()
        {
            foreach(ToolStripMenuItem item in menuStrip1.Items)
            {
                if (!item.Enabled)
                {
                    continue;
                }
                // The node is built completely while still detached. Only the Add has to run on
                // the UI thread.
                TreeNode node = new TreeNode(item.Text);
                node.Tag = item.Tag;
                node.Name = item.Name;
                // Only the display text is translated. Name and Tag stay those of the menu item,
                // and the Tag is what AfterCheck and SetChecked read.
                node.Text = lang.GetLanguage(node.Text);                
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
                // Control.Invoke waits until the UI thread has run the delegate. That puts the
                // root in the tree before CopySub adds its children to it.
                if (this.InvokeRequired)
                    this.Invoke(new MethodInvoker(() => { myTreeView1.Nodes.Add(node); }));
                else
                    myTreeView1.Nodes.Add(node);                
                // The children are copied right after their root, so each root is complete before
                // the next one starts.
                CopySub(item, node);

                
            }
            // Needs at least one enabled root item, or Nodes[0] throws.
            if (this.InvokeRequired)               
                this.Invoke(new MethodInvoker(() => { myTreeView1.Nodes[0].TreeView.ExpandAll(); }));
            else
                myTreeView1.Nodes[0].TreeView.ExpandAll();           
        }

        /// <summary>
        /// Copies one level of drop-down items as child nodes. Under each root that leaves the four
        /// enabled items, tagged I00F–I03F or E04F–E07F.
        /// </summary>
        void CopySub(ToolStripMenuItem item, TreeNode node)
        {
             foreach (ToolStripItem it in item.DropDownItems)
            {
                // The disabled -Q items are skipped here. Their tags, such as I05F or E01F, never
                // reach the tree and so never touch a mask.
                if (!it.Enabled)
                {
                    continue;
                }
                TreeNode subnode = new TreeNode(it.Text);
                subnode.Tag = it.Tag;
                subnode.Name = it.Name;
                subnode.Text = lang.GetLanguage(subnode.Text);
                // Children use image 2 normally and image 3 when selected, unlike roots, which
                // keep image 1 in both states.
                subnode.ImageIndex = 2;
                subnode.SelectedImageIndex = 3;
                if (this.InvokeRequired)
                    this.Invoke(new MethodInvoker(() => { node.Nodes.Add(subnode); }));
                else
                    node.Nodes.Add(subnode);
            }
        }
       
        /// <summary>
        /// 验证复选框是否可以选择
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool CheckValid(TreeNode node)
        {
            // Root tags (length 1) and child tags (length 3 or 4) take separate paths. Any
            // exception returns false.
            int length = node.Tag.ToString().Length;
            string tag = node.Tag.ToString();
            int id = 0;
            bool ischecked = node.Checked;

            // Root case: the loop skips the root with the same tag and returns at the first other
            // root. It returns true only when none of that root's children is ticked, so Import
            // can be checked only while no Export child is.
            if (length == 1)
            {
                try
                {                    
                    foreach (TreeNode m in myTreeView1.Nodes)
                    {
                        if (m.Tag.ToString() == tag)
                        {
                            continue;
                        }

                        foreach (TreeNode n in m.Nodes)
                        {
                            if (n.Checked)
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
                // The id is one digit for a three-character tag and two digits for a
                // four-character tag.
                if (length == 3)
                    id = Convert.ToInt16(tag.Substring(1, 1));
                else
                    id = Convert.ToInt16(tag.Substring(1, 2));

                // Child case: for "I02F" the id is 2, and the other root's children are searched
                // for a tag containing "02". If no child contains it, both loops finish and the
                // method reaches the final return false.
                try
                {                    
                    foreach (TreeNode m in myTreeView1.Nodes)
                    {
                        if (m.Tag.ToString() == tag.Substring(0, 1))
                        {
                            continue;
                        }
                        foreach (TreeNode n in m.Nodes)
                        {
                            // Finds the first child on the other side whose tag contains the same
                            // id as two digits. The check is allowed only when that child is
                            // unchecked.
                            if (n.Tag.ToString().Contains(id.ToString("d2")))
                            {
                                if (n.Checked)
                                    return false;
                                else
                                    return true;
                            }
                        }

                    }

                }
                catch (Exception)
                {
                    return false;
                }
            }
            // Also reached when the loops find nothing to decide on, for example with a single
            // root in the tree.
            return false;
        }
        /// <summary>
        /// One byte per side means four bits (one hex digit) each. StrBinImport and StrBinExport
        /// are sized as 4 times these values in MeterPara_Load.
        /// </summary>
        private int iByteForImport = 1;
        private int iByteForExport = 1;
        
        /// <summary>
        /// Sum of 2^id over the ticked Import children, within bits 0–3. AfterCheck and SetChecked
        /// change it, SetCheckboxFalse zeroes it, and the write adds it to iReverseExport.
        /// </summary>
        int iReverseImport = 0;
        /// <summary>
        /// Same sum for the Export children, within bits 4–7. Keeping the two sides in separate bit
        /// ranges is what lets the write add them.
        /// </summary>
        int iReverseExport = 0;
        /// <summary>
        /// The read sets these when its reply digit for that side is F. SetChecked then copies them
        /// onto the side's root box.
        /// </summary>
        bool bImportALL = false;
        bool bExportAll = false;
        /// <summary>
        /// 0x0f = 1+2+4+8 covers all four import bits; 0xf0 = 16+32+64+128 covers all four export
        /// bits.
        /// </summary>
        int iReverseImportSum = 0x0f;
        int iReverseExportSum = 0xf0;
        /// <summary>
        /// After a user click, this keeps both masks equal to the weights of the ticked children.
        /// It shows them in hex in the hidden label1 and label2, then sets each root's box to
        /// whether its side is full.
        /// </summary>
        private void myTreeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Setting Checked from code raises AfterCheck again with an action other than ByMouse or
            // ByKeyboard. This return is what keeps the handler from recursing when it sets children
            // or roots below.
            if (e.Action != TreeViewAction.ByMouse && e.Action != TreeViewAction.ByKeyboard)
                return;

            string tag = "";
            int id;
            // Holds a copy of the side's mask while a child click is applied; it is stored back
            // once the tag has been flipped.
            int result = 0;
            // Weight of the clicked child, 2^id.
            int number = 0;
            // Child tags are a side letter, a one- or two-digit id and a state letter, e.g. "I02F"
            // or "E05T". F means unchecked and T checked. The tag is kept in step with the box so
            // a click can tell which way the state moved. Root nodes carry just "I" or "E".
            bool isImport = e.Node.Tag.ToString() == "I" ? true : false;
            try
            {
                // Level 0 is a root, Import or Export. Every other node is a quadrant child.
                if (e.Node.Level == 0)
                {
                    if (e.Node.Checked)
                    {
                        // Checking a root ticks each shown, unticked child and adds its weight.
                        // For example, Import with all four children unticked goes from 0 to
                        // 1+2+4+8 = 15, shown as "0F".
                        foreach (TreeNode m in e.Node.Nodes)
                        {
                            // Children that TreeNode.IsVisible reports as not shown are left as
                            // they are, and their bits are not added.
                            if (!m.IsVisible)
                            {
                                continue;
                            }

                            tag = m.Tag.ToString();
                            // Children already marked T are skipped so their bit isn't added to
                            // the mask a second time.
                            if (tag.Contains("T"))
                            {
                                continue;
                            }
                            // A four-character tag such as "E05F" gives the two digits "05", so id
                            // is 5. A three-character tag gives a single digit.
                            if (tag.Length == 3)
                                id = Convert.ToInt16(tag.Substring(1, 1));
                            else
                                id = Convert.ToInt16(tag.Substring(1, 2));

                            // This assignment raises AfterCheck again with a non-user action, and
                            // the guard at the top returns at once. The mask is updated here
                            // instead.
                            m.Checked = true;
                            if (isImport)
                                iReverseImport += (int)(Math.Pow(2, id));
                            else
                                iReverseExport += (int)(Math.Pow(2, id));
                            m.Tag = m.Tag.ToString().Replace('F', 'T');
                                
                        }
                        // X2 prints at least two hex digits, for example 48 as "30" and 240 as
                        // "F0".
                        label1.Text = iReverseImport.ToString("X2");
                        label2.Text = iReverseExport.ToString("X2");
                        
                    }
                    else
                    {
                        // Unchecking a root unticks each shown child currently marked T and flips
                        // its tag back to F. Children already at F are left alone.
                        foreach (TreeNode m in e.Node.Nodes)
                        {
                            if (!m.IsVisible)
                            {
                                continue;
                            }

                            tag = m.Tag.ToString();
                            if (tag.Contains("F"))
                            {                                
                                continue;
                            }
                            if (tag.Length == 3)
                                id = Convert.ToInt16(tag.Substring(1, 1));
                            else
                                id = Convert.ToInt16(tag.Substring(1, 2));

                            m.Checked = false;

                            m.Tag = m.Tag.ToString().Replace('T', 'F');
                        }
                        // Unchecking a root zeroes that whole side's mask instead of subtracting
                        // each child's bit.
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
                    // A child click uses the state letter to tell the previous state. Clicking
                    // Export +Q3 (E06F) adds 2^6 = 64 and makes the tag E06T, and clicking it
                    // again subtracts 64 and restores E06F.
                    tag = e.Node.Tag.ToString();
                    if (tag.Length == 3)
                        id = Convert.ToInt16(tag.Substring(1, 1));
                    else
                        id = Convert.ToInt16(tag.Substring(1, 2));
                    // The first letter of the tag, not the isImport flag, picks the mask here,
                    // because isImport is true only for the Import root itself.
                    if (tag.Substring(0, 1) == "I")
                        result = iReverseImport;
                    else
                        result = iReverseExport;
                    // id 0–3 gives weights 1, 2, 4 and 8, and id 4–7 gives 16, 32, 64 and 128.
                    number = (int)(Math.Pow(2, id));

                    //如果是F则代表未选中的
                    if (tag.Contains("F"))
                    {
                        // The bit is added when the tag still ends in F and removed when it ends
                        // in T; the tag is then flipped to match the new state.
                        result += number;
                        e.Node.Tag = e.Node.Tag.ToString().Replace('F', 'T');
                        
                    }
                    else
                    {
                        result -= number;
                        e.Node.Tag = e.Node.Tag.ToString().Replace('T', 'F');

                    }

                    if (tag.Substring(0, 1) == "I")
                    {
                        iReverseImport = result;
                        label1.Text = iReverseImport.ToString("X2");
                    }
                    else 
                    {
                        iReverseExport = result;
                        label2.Text = iReverseExport.ToString("X2");
                    }
                    
                   
                }

                // Each root mirrors its side: it is checked only when every bit is set. These
                // Checked assignments come from code, so the Action guard ignores them.
                if (iReverseImport == iReverseImportSum)
                {
                    // Example: ticking Export +Q1 to +Q4 gives 16+32+64+128 = 240 = 0xF0, equal to
                    // iReverseExportSum, so the Export root becomes checked. Unticking any one of
                    // them unchecks the root again.
                    foreach (TreeNode m in myTreeView1.Nodes)
                    {
                        if (m.Tag.ToString() == "I")
                            m.Checked = true;
                    }
                }
                else
                {
                    foreach (TreeNode m in myTreeView1.Nodes)
                    {
                        if (m.Tag.ToString() == "I")
                            m.Checked = false;
                    }
                }

                // The same test is applied to the Export side against 0xF0.
                if (iReverseExport == iReverseExportSum)
                {
                    foreach (TreeNode m in myTreeView1.Nodes)
                    {
                        if (m.Tag.ToString() == "E")
                            m.Checked = true;
                    }
                }
                else
                {
                    foreach (TreeNode m in myTreeView1.Nodes)
                    {
                        if (m.Tag.ToString() == "E")
                            m.Checked = false;
                    }
                }
            }
            catch
            {
               
            }
        }
        /// <summary>
        /// Checks each child whose position in str holds a "1", where str[i] is bit i of that
        /// side's nibble. It also adds the child's weight to the side's mask. SetCheckboxFalse must
        /// have run first.
        /// </summary>
        void SetChecked(string[] str,bool bImport=true)
        {
            // isBreak stops scanning str once this child's bit has been found, so each child is
            // checked and weighted at most once.
            bool isBreak = false;
            double result;
            string tag = "";
            // The root's final state is taken from the flag for the requested side, chosen once
            // before the loops.
            bool bIsALL = bImport ? bImportALL : bExportAll;
            string flag = bImport ? "I" : "E";
            foreach (TreeNode m in myTreeView1.Nodes)
            {
                // Only the root of the requested side is visited; its children are matched against
                // str.
                if (m.Tag.ToString().Substring(0, 1) != flag)
                    continue;
                foreach (TreeNode n in m.Nodes)
                {
                    isBreak = false;
                    // Nodes without a tag are skipped, because their id can't be parsed.
                    if (n.Tag == null)
                        continue;
                    tag = n.Tag.ToString();
                    int id = 0;
                    // As elsewhere, a four-character tag holds a two-digit id and a
                    // three-character tag a one-digit id.
                    if (tag.Length == 4)
                        id = Convert.ToInt32(tag.Substring(1, 2));
                    else if(tag.Length==3)
                        id = Convert.ToInt32(tag.Substring(1, 1));

                    // Export ids 04–07 are shifted down to 0–3 to index str, then shifted back up
                    // before the weight is computed.
                    id = bImport ? id : id - 4;
                    // Example: with import str [0,0,1,1], child I02 skips positions 0 and 1 as
                    // "0", matches at position 2 and adds weight 4. Export child E05 is shifted to
                    // 1, matches "1" at index 1 of [1,1,0,0], is shifted back to 5 and adds 32.
                    for (int i = 0; i < str.Length; i++)
                    {
                        if (isBreak)
                            break;

                        if (str[i] == "0")
                            continue;
                        if (id == i)
                        {
                            // Setting Checked from code raises AfterCheck, which returns at its
                            // guard. That is why the weight is added here by hand.
                            n.Checked = true;
                            id = bImport ? id : id + 4;
                            result = Math.Pow(2, id);

                            if (bImport)
                                iReverseImport += (int)result;
                            else
                                iReverseExport += (int)result;

                            // Marking the tag T lets a later user click on this child subtract its
                            // weight instead of adding it again.
                            n.Tag = n.Tag.ToString().Replace("F", "T");
                            isBreak = true;                                
                        }
                    }
                }
                // The root's state comes from the F test made while parsing the reply, not from
                // the children set here.
                m.Checked = bIsALL;
            }
        }
        /// <summary>
        /// Clears every box, returns all tags to F and zeroes both masks, so tags, boxes and masks
        /// agree again.
        /// </summary>
        void SetCheckboxFalse()
        {
            // Roots are unchecked first. These are code changes, so AfterCheck ignores them as
            // well.
            foreach (TreeNode m in myTreeView1.Nodes)
            {
                m.Checked = false;
                foreach (TreeNode n in m.Nodes)
                {

                    // Children that are already unticked are skipped. This relies on their tags
                    // already being F, as every other path keeps them.
                    if (!n.Checked)
                        continue;

                    n.Checked = false;
                    n.Tag = n.Tag.ToString().Replace('T', 'F');
                }

            }
            // The masks are zeroed directly rather than adjusted per child, so they end at 0
            // whatever they held before.
            iReverseExport = 0;
            iReverseImport = 0;
        }
        /// <summary>
        /// Digit i holds bit i of the Import digit from the last reactive-mode reply, as "0" or
        /// "1". MeterPara_Load sizes the array from iByteForImport.
        /// </summary>
        string[] StrBinImport = null;
        /// <summary>
        /// The same for the Export digit, sized from iByteForExport.
        /// </summary>
        string[] StrBinExport = null;
        /// <summary>
        /// Mirrors ckAll onto the item checkboxes. Each assignment raises that box's own
        /// CheckedChanged, and for cbPulse that handler is empty.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only direct children of panel3 are visited, and only those currently visible.
            foreach (Control c in panel3.Controls)
            {
                CheckBox ckc = c as CheckBox;
                if (ckc != null && ckc.Visible)
                    ckc.Checked = ckAll.Checked;
            }
            // ckCountWay_WG sits inside groupBox2, not directly in panel3, so the loop above
            // doesn't reach it.
            ckCountWay_WG.Checked = ckAll.Checked;
        }
        /// <summary>
        /// Runs once when the control loads. It reads sys.cfg, translates the texts, fills the
        /// lists and starts the tree thread.
        /// </summary>
        void MeterPara_Load(object sender, EventArgs e)
        {
            // These arrays must be sized before any read, because the reactive-mode read fills
            // them by index.
            StrBinImport = new string[4 * iByteForImport];
            StrBinExport = new string[4 * iByteForExport];
            // sys.cfg sits in the application's startup folder. FontSettingHelper applies its font
            // settings to this control and its children.
            IniFiles.IniFiles inif = new IniFiles.IniFiles();
            inif.IniFileName = Application.StartupPath + @"\sys.cfg";
            FontSettingHelper.FontSettings(inif, this);
            MeterKind = inif.ReadStrValue("Config", "MeterKind", "");
            // GetLocalLanguage appends list items without clearing most lists, so each extra call
            // would add another copy of those entries.
            GetLocalLanguage();
            // The list is cleared before its two entries are added. Index 0 (pre-payment) is the
            // one read and write pair with 0x55, and index 1 with 0xAA.
            cbCalcWay.Items.Clear();
            cbCalcWay.Items.Add(lang.GetLanguage("Pre-payment"));
            cbCalcWay.Items.Add(lang.GetLanguage("Post-payment"));
            cbCalcWay.SelectedIndex = 0;    

            // Only this pair of controls depends on MeterKind; the other items are shown or hidden
            // by the designer.
            if(MeterKind.ToUpper().Contains("PLC"))
            {
                ckCountWay_ZXYG.Visible = true;
                cbCountWay_ZXYG.Visible = true;
            }
            // The tree is built on a background thread so loading doesn't block the panel.
            // IsBackground keeps the thread from holding the process open at exit.
            LoadTreeThread = new Thread(displayTreeView);
            LoadTreeThread.IsBackground = true;
            LoadTreeThread.Start();

        }
        /// <summary>
        /// Sets translated texts and list entries. Several checkbox keys are DlmsCmd followed by
        /// the CmdID the read and write loops use for that item, such as DlmsCmd500000 for the
        /// meter number.
        /// </summary>
        void GetLocalLanguage()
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
            // Entries Calc5, Calc4 and Calc3 take indices 0–2. The read selects one from a reply
            // digit, and the write sends the index.
            cbCountWay_ZXYG.Items.Add(lang.GetLanguage("Calc5"));
            cbCountWay_ZXYG.Items.Add(lang.GetLanguage("Calc4"));
            cbCountWay_ZXYG.Items.Add(lang.GetLanguage("Calc3"));
            cbCountWay_ZXYG.SelectedIndex = 0;
            // Two entries, so a reply digit above 1 would fall outside this list.
            cbCountWay_DL.Items.Add(lang.GetLanguage("WayDSH"));
            cbCountWay_DL.Items.Add(lang.GetLanguage("WayJDZ"));
            cbCountWay_DL.SelectedIndex = 0;
            // cbCountWay_WG sits in a collapsed split panel. Item 3 of the read and write uses the
            // tree masks, not this list.
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay0"));
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay1"));
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay2"));
            cbCountWay_WG.Items.Add(lang.GetLanguage("WugongWay3"));
            cbCountWay_WG.SelectedIndex = 0;
            // The entries come from the designer, so index 0 selects "8+0".
            cbDigiNums.SelectedIndex = 0;
            lbIRE.Text = lang.GetLanguage("IRE");
            lbERE.Text = lang.GetLanguage("ERE");
            ckAesKey.Text = lang.GetLanguage("AES128Key")+"("+lang.GetLanguage("WriteOnly")+")";
            lbPwdInfo.Text = lang.GetLanguage("Need16Password");
            ckCalcWay.Text = lang.GetLanguage("DlmsCmd513021");

            cbPulse.Text = lang.GetLanguage("DlmsCmd500097");
            // Active is index 0 and Reactive index 1. The read selects Reactive only for a reply
            // value of 1, and the write sends the index itself.
            cmbPulse.Items.Add(lang.GetLanguage("Active"));
            cmbPulse.Items.Add(lang.GetLanguage("Reactive"));
            cmbPulse.SelectedIndex = 0;
        }
         /// <summary>
         /// Wired to CheckedChanged on cbPulse and ckCountWay_DL. Its body is empty, so ticking
         /// those boxes changes nothing else.
         /// </summary>
         private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Marking every key handled first and then releasing only the allowed ones drops lowercase
        /// letters, spaces and punctuation typed into the box.
        /// </summary>
        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
            // Only digits, A–Z and backspace pass here. Pasted text doesn't raise KeyPress;
            // txtMeterNo_Leave reorders it and uppercases its letters.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z') || e.KeyChar == '\b')
                e.Handled = false;
        }

        /// <summary>
        /// Reads the ticked items from the meter in a fixed order and writes each reply into that
        /// item's control. The reactive-mode reply goes into the tree instead.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Settings are read fresh from sys.cfg on every click. The defaults are COM1, 1200,
            // 200 and 1500.
            IniFiles.IniFiles sysini = new IniFiles.IniFiles();//新建系统配置的INI对象
            sysini.IniFileName = Application.StartupPath + @"\sys.cfg";
            //通讯参数
            string com = sysini.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block. A non-numeric value in sys.cfg throws
            // here, before the port is opened or the cursor changed.
            int baud = Convert.ToInt32(sysini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(sysini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(sysini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(sysini.ReadStrValue("Config", "LoopNums", "1"));
            // Clearing the flag here means a stop from an earlier run doesn't end this one.
            stop = false;
            // Each click builds its own Protocol from sys.cfg, so changed settings apply on the
            // next read or write.
            Protocol.Protocol comu = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts "True" or "False" in any letter case. Any other text
            // throws before the try block.
            comu.RS485 = Convert.ToBoolean(sysini.ReadStrValue("COM", "RS485", "False"));
            string meterno = sysini.ReadStrValue("Config", "MeterNo", "");
            string deviceAddr = sysini.ReadStrValue("Config", "PriAddr", "17");
            string addr = sysini.ReadStrValue("Config", "MeterAddr", "");
            string pwd = sysini.ReadStrValue("Config", "Password", "");

            // The port and addresses must be set before the handshake below.
            comu.SetCom(com, baud);
            // Both addresses are padded to at least two characters, e.g. "5" becomes "05" and the
            // default "17" stays as is.
            comu.SetPara(deviceAddr.PadLeft(2, '0'), addr.PadLeft(2, '0'), meterno);
            comu.Password = pwd;
            // No high-level security key is set; only the password from sys.cfg is used.
            comu.HLSkey = null;
            comu.SleeppingTime = sleeptime;
            comu.WaittingTime = waitTime;
            string strErrMsg = "";
            FormatData fd = new FormatData();
            try
            {
                // The wait cursor and the disabled button are undone in the finally block, on
                // every exit path.
                this.Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // If the handshake fails, the failure is logged and a dialog shown. The return
                // then runs the finally block, which resets the meter and closes the port.
                if (!comu.ShakingHand(ref strErrMsg))
                {
                    (main as Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + comu.ReturnErrorInfo + ")\r");
                    // strErrMsg holds a language key filled in by ShakingHand and is translated
                    // before it is shown.
                    dlg.ErrorDlg(lang.GetLanguage(strErrMsg));
                    return;
                }
                (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string sql = string.Empty;
                string dataType = string.Empty;
                string cmd = string.Empty;
                // Set by the switch for the current item. An unticked item continues before id is
                // used.
                int id = 0;
                // Eight items in a fixed order. The AES key can only be written, so it has no read
                // step.
                for (int k = 0; k < 8; k++)
                {
                    // DoEvents keeps the panel responsive between round trips, and the stop flag
                    // is tested right after it.
                    Application.DoEvents();
                    if (stop)
                        return;

                    // A continue inside this switch applies to the for loop, so an unticked item
                    // skips the table lookup and the meter read.
                    switch (k)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked)
                                continue;
                            id = 500000;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            break; 
                        case 1:
                            if (!ckCountWay_ZXYG.Checked)
                                continue;
                            id = 500063;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                            break;
                        case 2:
                            if (!ckCountWay_DL.Checked)
                                continue; 
                            id = 500064;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            break;
                        case 3:
                            if (!ckCountWay_WG.Checked)
                                continue;
                            id = 500065;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            break; 
                        case 4:
                            if (!ckDigiNums.Checked)
                                continue;
                            id = 500015;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            break; 
                        case 5:
                            if (!ckCalcWay.Checked)
                                continue;
                            id = 513021;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckCalcWay.Text + "......");
                            break;
                        case 6:
                            if (!cbPulse.Checked)
                                continue;
                            id = 500197;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, cbPulse.Text + "......");
                            break;
                        case 7:
                            if (!cbDevice.Checked)
                                continue;
                            id = 500054;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, cbDevice.Text + "......");
                            break;                       
                    }
                    // id is an int from the switch, so the formatted query contains only a number.
                    sql = "Select * From Command_DLMS Where CmdID={0}";                    
                    sql = string.Format(sql, id);
                    DataTable dt = database.GetTable(sql);
                    // A command id missing from Command_DLMS is skipped, leaving its "......" log
                    // line without a result.
                    if (dt.Rows.Count == 0)
                        continue;
                    string unit = "";
                    int scaler = 0;
                    // OBIS codes are stored as dotted decimal and sent as hex pairs; each part
                    // must fit a byte or Convert.ToByte throws. Example: "1.0.1.8.0.255" becomes
                    // "0100010800FF", and the command is ClassID, then that, then Attribute.
                    sql = dt.Rows[0]["Obis"].ToString();
                    // cmdid tells GetDetailDataWithScalerAndUnit how to format the reply.
                    int cmdid = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    string[] str = sql.Split('.');
                    sql = "";
                    for (int i = 0; i < str.Length; i++)
                        sql += Convert.ToByte(str[i]).ToString("X2");
                    cmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    // The scaler cell must hold an integer, or Convert.ToInt16 throws and the
                    // finally block ends the read.
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    unit = dt.Rows[0]["DataUnits"].ToString();
                    string classid = dt.Rows[0]["ClassID"].ToString();
                    // For class 0003 or 0004 attribute 0200, attribute 0300 is read first. Its
                    // scaler and unit replace the defaults from the table. If that read fails, the
                    // value itself is not read either.
                    if ((classid == "0003" || classid == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        // This request uses the same class and OBIS code as the value, with
                        // attribute 0300 in place of 0200.
                        string cmd_unit = dt.Rows[0]["ClassID"].ToString() + sql + "0300";
                        comu.MeterCmd = cmd_unit;
                        sql = comu.Read();
                        if (sql == "" || sql == null)
                        {
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + comu.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        // The raw reply is parsed before it is split at the comma.
                        sql = fd.GetDetailData_DLMS(sql);
                        var temp = sql.Split(',');
                        // The parsed reply is "scaler,unit", with the unit given as a byte code
                        // for GetDlmsUnit.
                        scaler = Convert.ToInt16(temp[0]);
                         unit = fd.GetDlmsUnit(Convert.ToByte(temp[1]));
                    }

                    // The main request uses the command built from the table, ClassID plus OBIS
                    // hex plus Attribute.
                    comu.MeterCmd = cmd;
                    sql = comu.Read();
                    if (sql == "" || sql == null)
                    {
                        (main as Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + comu.ReturnErrorInfo + ")\r");
                        continue;
                    }
                   (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                   // The second switch on k stores each reply in the control that belongs to its
                   // item.
                   switch (k)
                    {
                        case 0:
                            // The reply is formatted with the scaler and unit, from the table or
                            // from the attribute 0300 read above.
                            txtMeterNo.Text = fd.GetDetailDataWithScalerAndUnit(cmdid, sql, scaler, unit);
                            break;
                        case 1:
                            // The fourth character of the reply is used as a one-digit list index.
                            // An index past the end of the list throws, and the finally block
                            // still runs.
                            cbCountWay_ZXYG.SelectedIndex = Convert.ToInt16(sql.Substring(3, 1));
                            break;
                        case 2:
                            // As in case 1, the fourth character of the reply is the list index.
                            cbCountWay_DL.SelectedIndex = Convert.ToInt16(sql.Substring(3, 1));
                            break;
                        
                        case 3:
                            // The character at index 2 is the high hex digit (bits 4–7) and ends
                            // up in StrBinExport. Index 3 is the low digit (bits 0–3) and ends up
                            // in StrBinImport. This matches the tags, where Import nodes use ids
                            // 00–03 and Export nodes 04–07. Example: digits "3C" give export
                            // "0011", reversed to [1,1,0,0], so E04 and E05 are checked (16+32 =
                            // 0x30). Import "1100" reverses to [0,0,1,1], so I02 and I03 are
                            // checked (4+8 = 0x0C). The two masks add back up to 0x3C.
                            string exportidBin = sql.Substring(2, 1);
                            string importidBin = sql.Substring(3, 1);
                            // A digit of F means every bit on that side is set, so that side's
                            // root node is shown checked once SetChecked runs.
                            if (importidBin.ToUpper() == "F")
                                bImportALL = true;
                            else
                                bImportALL = false;
                            if (exportidBin.ToUpper() == "F")
                                bExportAll = true;
                            else
                                bExportAll = false;
                            // Convert.ToString(x, 2) writes the most significant bit first, padded
                            // to four digits. The loops below reverse it so that the array index
                            // equals the bit number within the nibble.
                            exportidBin = Convert.ToString(Convert.ToInt32(exportidBin, 16), 2).PadLeft(4 * iByteForExport, '0');       
                            importidBin = Convert.ToString(Convert.ToInt32(importidBin, 16), 2).PadLeft(4 * iByteForImport, '0');
                            if (iByteForImport == iByteForExport)
                            {                                
                                for (int i = 0, j = 4 * iByteForImport - 1; i < 4 * iByteForImport; i++, j--)
                                {
                                    StrBinExport[j] = exportidBin.Substring(i, 1);
                                    StrBinImport[j] = importidBin.Substring(i, 1);
                                }
                            }
                            else
                            {
                                for (int i = 0, j = 4 * iByteForImport - 1; i < 4 * iByteForImport; i++, j--)
                                {
                                    StrBinImport[j] = importidBin.Substring(i, 1);                                    
                                }
                                for (int i = 0, j = 4 * iByteForExport - 1; i < 4 * iByteForExport; i++, j--)
                                {
                                    StrBinExport[j] = exportidBin.Substring(i, 1);
                                }
                            }
                            // Both masks must be zeroed first, because SetChecked adds to
                            // iReverseImport and iReverseExport rather than assigning them.
                            // Without this, a second read would count the same bits twice.
                            SetCheckboxFalse();
                            SetChecked(StrBinExport, false);
                            SetChecked(StrBinImport);
                            break;
                        case 4:
                            // As in case 1, the fourth character picks an entry of cbDigiNums.
                            cbDigiNums.SelectedIndex = Convert.ToInt16(sql.Substring(3, 1));
                            break;
                        case 5:
                            // With an empty unit only the number comes back. Convert.ToByte parses
                            // it as decimal, so "85" becomes 0x55.
                            sql = fd.GetDetailDataWithScalerAndUnit(cmdid, sql, scaler, "");
                            // 0x55 selects the first list entry and any other byte the second. The
                            // write path uses the same pair, 0x55 and 0xAA.
                            if (Convert.ToByte(sql) == 0x55)
                                cbCalcWay.SelectedIndex = 0;
                            else
                                cbCalcWay.SelectedIndex = 1;
                           
                            break;
                        case 6:
                            sql = fd.GetDetailDataWithScalerAndUnit(cmdid, sql, scaler, "");
                            // A value of 1 selects Reactive (index 1), and any other byte selects
                            // Active.
                            if (Convert.ToByte(sql) == 1)
                                cmbPulse.SelectedIndex = 1;
                            else
                                cmbPulse.SelectedIndex = 0;
                            
                            break;
                        // Example: if the reply after its first two characters is "093D", the
                        // address becomes 0x093D = 2365.
                        case 7:                      
                            // Everything after the first two characters of the reply is parsed as
                            // hex. A value outside the control's 16–16381 range throws.
                            nudDevice.Value = Convert.ToInt32(sql.Substring(2),16);
                            break;

                    }
                }
            }
            finally
            {
                // Runs on every exit, including the handshake-failure return, a stop and an
                // exception. The meter is reset before the port is closed.
                comu.ResetMeter();
                comu.CloseCom();
                this.Cursor = Cursors.Default;
                // The Read button is enabled again on every exit, including failures.
                this.btnReadMeter.Enabled = true;
            }
        }
       

        /// <summary>
        /// Writes each ticked item in a fixed order. Each value is turned into a string, packed by
        /// the row's DataType and written with the row's write-or-action flag.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            //密钥判定正确
            if (ckAesKey.Checked)
            {
                // This check runs before the port is opened, so a wrong key length stops the whole
                // write without contacting the meter. Because MaxLength is also 16, only a shorter
                // key can fail here.
                if (txtAesKey.Text.Length != 16)
                {
                    // The message key is passed without translation, and the method returns before
                    // sys.cfg is read or the port touched.
                    dlg.ErrorDlg("Need16Password");
                    return;
                }
            }
            IniFiles.IniFiles sysini = new IniFiles.IniFiles();//新建系统配置的INI对象
            sysini.IniFileName = Application.StartupPath + @"\sys.cfg";
            //通讯参数
            string com = sysini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(sysini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(sysini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waitTime = Convert.ToInt32(sysini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(sysini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            // As with the read, a new protocol object is built from sys.cfg on every click.
            Protocol.Protocol comu = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            comu.RS485 = Convert.ToBoolean(sysini.ReadStrValue("COM", "RS485", "False"));
            string meterno = sysini.ReadStrValue("Config", "MeterNo", "");
            string deviceAddr = sysini.ReadStrValue("Config", "PriAddr", "17");
            string addr = sysini.ReadStrValue("Config", "MeterAddr", "");
            string pwd = sysini.ReadStrValue("Config", "Password", "");
            comu.SetCom(com, baud);
            comu.SetPara(deviceAddr.PadLeft(2, '0'), addr.PadLeft(2, '0'), meterno);
            comu.Password = pwd;
            comu.HLSkey = null;
            comu.SleeppingTime = sleeptime;
            comu.WaittingTime = waitTime;
            string strErrMsg = "";
            FormatData fd = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;
                (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake ends the write through the finally block, so nothing is
                // written.
                if (!comu.ShakingHand(ref strErrMsg))
                {
                    (main as Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + comu.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strErrMsg));
                   
                    return;
                }
                (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                bool bComm = true;
                string sql = string.Empty;
                string dataType = string.Empty;
                string cmd = string.Empty;
                string value = string.Empty;
                int id = 0;
                // Nine items, one more than the read, because the AES key can only be written.
                for (int k = 0; k < 9; k++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    switch (k)
                    {
                         case 0:
                            if (!ckMeterNumber.Checked)
                                continue;
                            id = 500000;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            // The meter number text is converted with AscToStrHex before it is
                            // packed.
                            value = fd.AscToStrHex(txtMeterNo.Text);
                            break;
                        case 1:
                            if (!ckCountWay_ZXYG.Checked)
                                continue;
                            id = 500063;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");                            
                             // The value is the list index as a decimal string, "0" to "2".
                             value = cbCountWay_ZXYG.SelectedIndex.ToString();
                            break;
                        case 2:
                            if (!ckCountWay_DL.Checked)
                                continue;
                            id = 500064;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            value = cbCountWay_DL.SelectedIndex.ToString();
                            break;
                        case 3:
                            if (!ckCountWay_WG.Checked)
                                continue;
                            id = 500065;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            // Import bits 0–3 and export bits 4–7 never overlap, so the sum equals
                            // a bitwise OR. Example: +Q1 on import (2^0 = 1) with +Q2 on export
                            // (2^5 = 32) is written as 33, that is 0x21.
                            value = (iReverseExport+ iReverseImport).ToString();
                           
                            break;
                         case 4:
                            if (!ckDigiNums.Checked)
                                continue;
                            id = 500015;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            // The index of cbDigiNums, "0" to "3", is what the meter receives.
                            value = cbDigiNums.SelectedIndex.ToString();
                            break;
                        case 5:
                            if (!ckAesKey.Checked)
                                continue;
                            id = 512007;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckAesKey.Text + "......");
                            // The key's 16 characters go through AscToStrHex, and the result is
                            // packed like any other value.
                            value = formatdata.AscToStrHex(txtAesKey.Text);
                            break;
                        case 6:
                            if (!ckCalcWay.Checked)
                                continue;
                            id = 513021;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, ckCalcWay.Text + "......");

                            // The first list entry is sent as 0x55 and the other as 0xAA, passed
                            // as the decimal string of that byte.
                            if (cbCalcWay.SelectedIndex == 0)
                                value = 0x55.ToString();
                            else
                                value = 0xAA.ToString();

                            break;
                        case 7:
                            if (!cbPulse.Checked)
                                continue;
                            id = 500197;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, cbPulse.Text + "......");

                            value = cmbPulse.SelectedIndex.ToString();

                            break;
                        case 8:
                            if (!cbDevice.Checked)
                                continue;
                            id = 500054;
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, cbDevice.Text + "......");

                            // The decimal is sent as its decimal text, for example "2361".
                            value = nudDevice.Value.ToString();

                            break;
                     
                            
                    }
                    // A CmdID missing from the table skips the item silently, leaving its "......"
                    // log line without a result.
                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, id);
                    DataTable dt = database.GetTable(sql);
                    if (dt.Rows.Count == 0)
                        continue;
                    // DataType selects how PackDlmsFormatData encodes the string value.
                    int DigiType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    sql = dt.Rows[0]["Obis"].ToString();
                    string[] str = sql.Split('.');
                    sql = "";
                    for (int i = 0; i < str.Length; i++)
                        sql += Convert.ToByte(str[i]).ToString("X2");
                    cmd = dt.Rows[0]["ClassID"].ToString() + sql + dt.Rows[0]["Attribute"].ToString();
                    // Write_YN chooses between a plain write and an action call, with 2 meaning
                    // action.
                    comu.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());// 2 是Action
                    // The command string has the same ClassID + OBIS hex + Attribute shape as in
                    // the read.
                    comu.MeterCmd = cmd;
                   comu.WriteData= formatdata.PackDlmsFormatData(value, DigiType);
                    // Each item is written on its own round trip. Its result only affects the log
                    // line.
                    bool isSucceed= comu.Write();
                    // A failed write is logged and the loop moves on, so later items are still
                    // written.
                    if (!isSucceed)
                    {
                            (main as Main_ZALDEREX).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + comu.ReturnErrorInfo + ")\r");
                    }
                    else
                        (main as Main_ZALDEREX).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
            }
            finally
            {
                comu.ResetMeter();
                comu.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Normalises the meter number when focus leaves the box. Example: an empty box becomes
        /// thirteen zeros, and the address then becomes 0 + 16 = 16.
        /// </summary>
        private void txtMeterNo_Leave(object sender, EventArgs e)
        {
            //验证数据合法性
            string AlphaOnly = System.Text.RegularExpressions.Regex.Replace(txtMeterNo.Text, @"\d", "");
            string NumOnly = System.Text.RegularExpressions.Regex.Replace(txtMeterNo.Text, @"[^\d]*", "");
            // Letters go first and digits after, whatever order they were typed in. The digits are
            // zero-padded to fill MaxLength 13. Example: "ab123" becomes "AB" plus "123" padded to
            // 13 − 2 = 11 digits, giving "AB00000000123". Setting Text raises TextChanged, which
            // recomputes the device address.
            txtMeterNo.Text = AlphaOnly.ToUpper() + NumOnly.PadLeft(txtMeterNo.MaxLength - AlphaOnly.Length, '0');
        }

        /// <summary>
        /// Derives the device address from the digits of the meter number on every text change,
        /// including the one made by txtMeterNo_Leave.
        /// </summary>
        private void TxtMeterNo_TextChanged(object sender, EventArgs e)
        {
            string val = txtMeterNo.Text.Trim();
            string sNum = string.Empty;
            foreach (char c in val)
            {

                // Codes 48–57 are the characters '0' to '9', so letters are ignored.
                if (Convert.ToInt32(c) >= 48 && Convert.ToInt32(c) <= 57)
                {
                    sNum += c.ToString();
                }
            }
            // Only the last four digits count. "12345" becomes "2345".
            if (sNum.Length > 4)
                sNum = sNum.Substring(sNum.Length - 4);
            try
            {
                // The device address is the last four digits plus 16. Example: "AB00000012345"
                // gives "2345", so the address becomes 2361. With at most four digits the result
                // lies in 16–10015, inside the control's range. With no digits, decimal.Parse
                // throws and the address falls back to Maximum.
                nudDevice.Value = (decimal.Parse(sNum) + 16) % nudDevice.Maximum;
            }
            catch
            {
                nudDevice.Value = nudDevice.Maximum;
            }

            if (nudDevice.Value == 0)
                nudDevice.Value = nudDevice.Maximum;
        }
        /// <summary>
        /// Hidden button (Visible is false) that dumps both command tables to XML.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // A fresh DataSet per click keeps the table names DLMS and DLMS_Event unique within
            // the set.
            dataSet = new DataSet();
            dataSet.DataSetName = "TableList";
            // Both command tables go into a set named TableList. LoadDataSetToXML looks for that
            // name to write them under one root element.
            NormalDataIntoLoadSet("Select * From Command_DLMS", "DLMS");
            NormalDataIntoLoadSet("Select * From Command_DLMS_Event", "DLMS_Event");
            try
            {
                // The file is 123.xml in the startup folder, replaced on every export.
                LoadDataSetToXML(dataSet, Application.StartupPath + @"/123.xml");
            }
            catch (Exception em)
            {
                MessageBox.Show("导出错误: " + em.Message);
            }
        }

        /// <summary>
        /// Copies one query's result into the shared dataSet under a fixed table name. The table
        /// names become element names in the XML.
        /// </summary>
        private void NormalDataIntoLoadSet(string sql, string tableName)
        {
            DataTable table = database.GetTable(sql);
            // Clone copies only the schema, so the rows are copied over. The copy carries the new
            // name without renaming the table GetTable returned.
            DataTable table2 = table.Clone();
            table2.TableName = tableName;
            foreach (DataRow dr in table.Rows)
            {
                // ItemArray gives the row's values, and Rows.Add creates a new row in the copy
                // from them.
                table2.Rows.Add(dr.ItemArray);
            }
            dataSet.Tables.Add(table2);
        }

        /// <summary>
        /// 创建xml格式文件
        /// </summary>
        /// <param name="dataSet">数据集</param>
        /// <param name="PathFile">文件保存路径</param>
        public static void LoadDataSetToXML(DataSet dataSet, string PathFile)
        {
            // The whole document is built in memory and written in one call below.
            StringBuilder Xml = new StringBuilder();
            // FileMode.Create overwrites an existing file. Only a failure to create the file
            // reaches the caller; errors while writing are swallowed below.
            FileStream fs = new FileStream(PathFile, FileMode.Create);//创建xml文件
            // Encoding.UTF8 matches the UTF-8 declaration written on the first line.
            StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
            try
            {
                Xml.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\r\n");
                // A set named TableList is written as one TableList root with one element per
                // table, in the order the tables were added.
                if (dataSet.DataSetName == "TableList")
                {
                    Xml.Append("<TableList>\r\n");
                    foreach (DataTable dt in dataSet.Tables)
                    {
                        Xml.Append(DataTableToXml(dt) + "\r\n");
                    }
                    Xml.Append("</TableList>\r\n");
                }
                else
                {
                    Xml.Append("<" + dataSet.Tables[0].TableName + ">");
                    DataTableToXml(dataSet.Tables[0]);
                    Xml.Append("</" + dataSet.Tables[0].TableName + ">");
                }
                // Flush pushes the text into the FileStream before the two streams are closed.
                sw.Write(Xml.ToString());//将节点数据写进xml文件
                sw.Flush();
            }
            catch (Exception)
            { }
            finally
            {
                // The writer is closed before its FileStream, whether or not writing succeeded.
                sw.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// dt格式转换成xml格式
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <returns></returns>
        public static string DataTableToXml(DataTable dt)
        {
            // Layout: a TableName element containing one RecordList element per row, each with one
            // element per column named after the column.
            StringBuilder Xml = new StringBuilder();
            Xml.Append("<" + dt.TableName + ">" + "\r\n");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Rows are written in table order, and columns in column order within each row.
                Xml.Append("<RecordList>" + "\r\n");
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    // An empty or DBNull value is written as a self-closing element, so every
                    // column appears in each record.
                    if (!string.IsNullOrEmpty(dt.Rows[i][j].ToString()))
                        Xml.Append("<" + dt.Columns[j].ColumnName + ">" + dt.Rows[i][j] + "</" + dt.Columns[j].ColumnName + ">" + "\r\n");
                    else
                        Xml.Append("<" + dt.Columns[j].ColumnName + "/>" + "\r\n");

                }
                Xml.Append("</RecordList>" + "\r\n");
            }
            Xml.Append("</" + dt.TableName + ">" + "\r\n");

            return Xml.ToString();
        }
        #region 组件设计器生成的代码
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container when there is one, then lets the base
            // class dispose the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMeterPara = new System.Windows.Forms.GroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.ckMeterNumber = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtMeterNo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ckCountWay_ZXYG = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.q1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.q1ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.q2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.q2ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.q3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.q3ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.q4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.q4ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.q1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.q1ToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.q2ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.q2ToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.q3ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.q3ToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.q4ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.q4ToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.myTreeView1 = new PRIRALIO.MyTreeView();
            this.cbCountWay_WG = new System.Windows.Forms.ComboBox();
            this.ckCountWay_WG = new System.Windows.Forms.CheckBox();
            this.cbCountWay_ZXYG = new System.Windows.Forms.ComboBox();
            this.nudDevice = new System.Windows.Forms.NumericUpDown();
            this.cbPulse = new System.Windows.Forms.CheckBox();
            this.cbDevice = new System.Windows.Forms.CheckBox();
            this.cmbPulse = new System.Windows.Forms.ComboBox();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.ckCalcWay = new System.Windows.Forms.CheckBox();
            this.ckCountWay_DL = new System.Windows.Forms.CheckBox();
            this.cbCountWay_DL = new System.Windows.Forms.ComboBox();
            this.ckDigiNums = new System.Windows.Forms.CheckBox();
            this.lbIRE = new System.Windows.Forms.Label();
            this.lbPwdInfo = new System.Windows.Forms.Label();
            this.cbCalcWay = new System.Windows.Forms.ComboBox();
            this.lbERE = new System.Windows.Forms.Label();
            this.cbDigiNums = new System.Windows.Forms.ComboBox();
            this.ckAesKey = new System.Windows.Forms.CheckBox();
            this.txtAesKey = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.gbMeterPara.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDevice)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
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
            this.panel1.Size = new System.Drawing.Size(770, 712);
            this.panel1.TabIndex = 0;
            // 
            // gbMeterPara
            // 
            this.gbMeterPara.Controls.Add(this.panel3);
            this.gbMeterPara.Controls.Add(this.ckAll);
            this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
            this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Name = "gbMeterPara";
            this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbMeterPara.Size = new System.Drawing.Size(770, 657);
            this.gbMeterPara.TabIndex = 1;
            this.gbMeterPara.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.AutoSize = true;
            this.panel3.Controls.Add(this.ckMeterNumber);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.txtMeterNo);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.ckCountWay_ZXYG);
            this.panel3.Controls.Add(this.groupBox2);
            this.panel3.Controls.Add(this.cbCountWay_ZXYG);
            this.panel3.Controls.Add(this.nudDevice);
            this.panel3.Controls.Add(this.cbPulse);
            this.panel3.Controls.Add(this.cbDevice);
            this.panel3.Controls.Add(this.cmbPulse);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(3, 20);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(764, 633);
            this.panel3.TabIndex = 163;
            // 
            // ckMeterNumber
            // 
            this.ckMeterNumber.AutoSize = true;
            this.ckMeterNumber.Location = new System.Drawing.Point(33, 18);
            this.ckMeterNumber.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckMeterNumber.Name = "ckMeterNumber";
            this.ckMeterNumber.Size = new System.Drawing.Size(114, 21);
            this.ckMeterNumber.TabIndex = 1;
            this.ckMeterNumber.Text = "Meter Number";
            this.ckMeterNumber.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(393, 228);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 17);
            this.label2.TabIndex = 162;
            this.label2.Text = "label2";
            this.label2.Visible = false;
            // 
            // txtMeterNo
            // 
            this.txtMeterNo.Location = new System.Drawing.Point(68, 47);
            this.txtMeterNo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtMeterNo.MaxLength = 13;
            this.txtMeterNo.Name = "txtMeterNo";
            this.txtMeterNo.Size = new System.Drawing.Size(303, 23);
            this.txtMeterNo.TabIndex = 2;
            this.txtMeterNo.TextChanged += new System.EventHandler(this.TxtMeterNo_TextChanged);
            this.txtMeterNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMeterNo_KeyPress);
            this.txtMeterNo.Leave += new System.EventHandler(this.txtMeterNo_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(393, 202);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 17);
            this.label1.TabIndex = 161;
            this.label1.Text = "label1";
            this.label1.Visible = false;
            // 
            // ckCountWay_ZXYG
            // 
            this.ckCountWay_ZXYG.AutoSize = true;
            this.ckCountWay_ZXYG.Location = new System.Drawing.Point(33, 138);
            this.ckCountWay_ZXYG.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCountWay_ZXYG.Name = "ckCountWay_ZXYG";
            this.ckCountWay_ZXYG.Size = new System.Drawing.Size(123, 21);
            this.ckCountWay_ZXYG.TabIndex = 3;
            this.ckCountWay_ZXYG.Text = "正向有功累计方式";
            this.ckCountWay_ZXYG.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.splitContainer1);
            this.groupBox2.Controls.Add(this.ckCountWay_WG);
            this.groupBox2.Location = new System.Drawing.Point(31, 198);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(356, 215);
            this.groupBox2.TabIndex = 160;
            this.groupBox2.TabStop = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(3, 19);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(350, 193);
            this.splitContainer1.SplitterDistance = 33;
            this.splitContainer1.TabIndex = 53;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.menuStrip1);
            this.splitContainer2.Panel1.Controls.Add(this.myTreeView1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.cbCountWay_WG);
            this.splitContainer2.Panel2Collapsed = true;
            this.splitContainer2.Size = new System.Drawing.Size(313, 193);
            this.splitContainer2.SplitterDistance = 288;
            this.splitContainer2.TabIndex = 0;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importToolStripMenuItem,
            this.exportToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(302, 25);
            this.menuStrip1.TabIndex = 56;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.q1ToolStripMenuItem,
            this.q1ToolStripMenuItem2,
            this.q2ToolStripMenuItem,
            this.q2ToolStripMenuItem2,
            this.q3ToolStripMenuItem,
            this.q3ToolStripMenuItem2,
            this.q4ToolStripMenuItem,
            this.q4ToolStripMenuItem2});
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(60, 21);
            this.importToolStripMenuItem.Tag = "I";
            this.importToolStripMenuItem.Text = "Import";
            // 
            // q1ToolStripMenuItem
            // 
            this.q1ToolStripMenuItem.Name = "q1ToolStripMenuItem";
            this.q1ToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.q1ToolStripMenuItem.Tag = "I00F";
            this.q1ToolStripMenuItem.Text = "+Q1";
            // 
            // q1ToolStripMenuItem2
            // 
            this.q1ToolStripMenuItem2.Enabled = false;
            this.q1ToolStripMenuItem2.Name = "q1ToolStripMenuItem2";
            this.q1ToolStripMenuItem2.Size = new System.Drawing.Size(102, 22);
            this.q1ToolStripMenuItem2.Tag = "I01F";
            this.q1ToolStripMenuItem2.Text = "-Q1";
            this.q1ToolStripMenuItem2.Visible = false;
            // 
            // q2ToolStripMenuItem
            // 
            this.q2ToolStripMenuItem.Name = "q2ToolStripMenuItem";
            this.q2ToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.q2ToolStripMenuItem.Tag = "I01F";
            this.q2ToolStripMenuItem.Text = "+Q2";
            // 
            // q2ToolStripMenuItem2
            // 
            this.q2ToolStripMenuItem2.Enabled = false;
            this.q2ToolStripMenuItem2.Name = "q2ToolStripMenuItem2";
            this.q2ToolStripMenuItem2.Size = new System.Drawing.Size(102, 22);
            this.q2ToolStripMenuItem2.Tag = "I03F";
            this.q2ToolStripMenuItem2.Text = "-Q2";
            this.q2ToolStripMenuItem2.Visible = false;
            // 
            // q3ToolStripMenuItem
            // 
            this.q3ToolStripMenuItem.Name = "q3ToolStripMenuItem";
            this.q3ToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.q3ToolStripMenuItem.Tag = "I02F";
            this.q3ToolStripMenuItem.Text = "+Q3";
            // 
            // q3ToolStripMenuItem2
            // 
            this.q3ToolStripMenuItem2.Enabled = false;
            this.q3ToolStripMenuItem2.Name = "q3ToolStripMenuItem2";
            this.q3ToolStripMenuItem2.Size = new System.Drawing.Size(102, 22);
            this.q3ToolStripMenuItem2.Tag = "I05F";
            this.q3ToolStripMenuItem2.Text = "-Q3";
            this.q3ToolStripMenuItem2.Visible = false;
            // 
            // q4ToolStripMenuItem
            // 
            this.q4ToolStripMenuItem.Name = "q4ToolStripMenuItem";
            this.q4ToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.q4ToolStripMenuItem.Tag = "I03F";
            this.q4ToolStripMenuItem.Text = "+Q4";
            // 
            // q4ToolStripMenuItem2
            // 
            this.q4ToolStripMenuItem2.Enabled = false;
            this.q4ToolStripMenuItem2.Name = "q4ToolStripMenuItem2";
            this.q4ToolStripMenuItem2.Size = new System.Drawing.Size(102, 22);
            this.q4ToolStripMenuItem2.Tag = "I07F";
            this.q4ToolStripMenuItem2.Text = "-Q4";
            this.q4ToolStripMenuItem2.Visible = false;
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.q1ToolStripMenuItem1,
            this.q1ToolStripMenuItem3,
            this.q2ToolStripMenuItem1,
            this.q2ToolStripMenuItem3,
            this.q3ToolStripMenuItem1,
            this.q3ToolStripMenuItem3,
            this.q4ToolStripMenuItem1,
            this.q4ToolStripMenuItem3});
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(58, 21);
            this.exportToolStripMenuItem.Tag = "E";
            this.exportToolStripMenuItem.Text = "Export";
            // 
            // q1ToolStripMenuItem1
            // 
            this.q1ToolStripMenuItem1.Name = "q1ToolStripMenuItem1";
            this.q1ToolStripMenuItem1.Size = new System.Drawing.Size(102, 22);
            this.q1ToolStripMenuItem1.Tag = "E04F";
            this.q1ToolStripMenuItem1.Text = "+Q1";
            // 
            // q1ToolStripMenuItem3
            // 
            this.q1ToolStripMenuItem3.Enabled = false;
            this.q1ToolStripMenuItem3.Name = "q1ToolStripMenuItem3";
            this.q1ToolStripMenuItem3.Size = new System.Drawing.Size(102, 22);
            this.q1ToolStripMenuItem3.Tag = "E01F";
            this.q1ToolStripMenuItem3.Text = "-Q1";
            this.q1ToolStripMenuItem3.Visible = false;
            // 
            // q2ToolStripMenuItem1
            // 
            this.q2ToolStripMenuItem1.Name = "q2ToolStripMenuItem1";
            this.q2ToolStripMenuItem1.Size = new System.Drawing.Size(102, 22);
            this.q2ToolStripMenuItem1.Tag = "E05F";
            this.q2ToolStripMenuItem1.Text = "+Q2";
            // 
            // q2ToolStripMenuItem3
            // 
            this.q2ToolStripMenuItem3.Enabled = false;
            this.q2ToolStripMenuItem3.Name = "q2ToolStripMenuItem3";
            this.q2ToolStripMenuItem3.Size = new System.Drawing.Size(102, 22);
            this.q2ToolStripMenuItem3.Tag = "E03F";
            this.q2ToolStripMenuItem3.Text = "-Q2";
            this.q2ToolStripMenuItem3.Visible = false;
            // 
            // q3ToolStripMenuItem1
            // 
            this.q3ToolStripMenuItem1.Name = "q3ToolStripMenuItem1";
            this.q3ToolStripMenuItem1.Size = new System.Drawing.Size(102, 22);
            this.q3ToolStripMenuItem1.Tag = "E06F";
            this.q3ToolStripMenuItem1.Text = "+Q3";
            // 
            // q3ToolStripMenuItem3
            // 
            this.q3ToolStripMenuItem3.Enabled = false;
            this.q3ToolStripMenuItem3.Name = "q3ToolStripMenuItem3";
            this.q3ToolStripMenuItem3.Size = new System.Drawing.Size(102, 22);
            this.q3ToolStripMenuItem3.Tag = "E05F";
            this.q3ToolStripMenuItem3.Text = "-Q3";
            this.q3ToolStripMenuItem3.Visible = false;
            // 
            // q4ToolStripMenuItem1
            // 
            this.q4ToolStripMenuItem1.Name = "q4ToolStripMenuItem1";
            this.q4ToolStripMenuItem1.Size = new System.Drawing.Size(102, 22);
            this.q4ToolStripMenuItem1.Tag = "E07F";
            this.q4ToolStripMenuItem1.Text = "+Q4";
            // 
            // q4ToolStripMenuItem3
            // 
            this.q4ToolStripMenuItem3.Enabled = false;
            this.q4ToolStripMenuItem3.Name = "q4ToolStripMenuItem3";
            this.q4ToolStripMenuItem3.Size = new System.Drawing.Size(102, 22);
            this.q4ToolStripMenuItem3.Tag = "E07F";
            this.q4ToolStripMenuItem3.Text = "-Q4";
            this.q4ToolStripMenuItem3.Visible = false;
            // 
            // myTreeView1
            // 
            this.myTreeView1.CheckBoxes = true;
            this.myTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTreeView1.Location = new System.Drawing.Point(0, 0);
            this.myTreeView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.myTreeView1.Name = "myTreeView1";
            this.myTreeView1.Size = new System.Drawing.Size(313, 193);
            this.myTreeView1.TabIndex = 7;
            this.myTreeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.myTreeView1_AfterCheck);
            // 
            // cbCountWay_WG
            // 
            this.cbCountWay_WG.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCountWay_WG.FormattingEnabled = true;
            this.cbCountWay_WG.Location = new System.Drawing.Point(8, 21);
            this.cbCountWay_WG.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbCountWay_WG.Name = "cbCountWay_WG";
            this.cbCountWay_WG.Size = new System.Drawing.Size(236, 25);
            this.cbCountWay_WG.TabIndex = 8;
            this.cbCountWay_WG.Visible = false;
            // 
            // ckCountWay_WG
            // 
            this.ckCountWay_WG.AutoSize = true;
            this.ckCountWay_WG.Location = new System.Drawing.Point(9, 0);
            this.ckCountWay_WG.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCountWay_WG.Name = "ckCountWay_WG";
            this.ckCountWay_WG.Size = new System.Drawing.Size(99, 21);
            this.ckCountWay_WG.TabIndex = 7;
            this.ckCountWay_WG.Text = "无功累计方式";
            this.ckCountWay_WG.UseVisualStyleBackColor = true;
            // 
            // cbCountWay_ZXYG
            // 
            this.cbCountWay_ZXYG.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCountWay_ZXYG.FormattingEnabled = true;
            this.cbCountWay_ZXYG.Location = new System.Drawing.Point(68, 166);
            this.cbCountWay_ZXYG.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbCountWay_ZXYG.Name = "cbCountWay_ZXYG";
            this.cbCountWay_ZXYG.Size = new System.Drawing.Size(303, 25);
            this.cbCountWay_ZXYG.TabIndex = 4;
            // 
            // nudDevice
            // 
            this.nudDevice.Location = new System.Drawing.Point(68, 107);
            this.nudDevice.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudDevice.Maximum = new decimal(new int[] {
            16381,
            0,
            0,
            0});
            this.nudDevice.Minimum = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.nudDevice.Name = "nudDevice";
            this.nudDevice.Size = new System.Drawing.Size(303, 23);
            this.nudDevice.TabIndex = 159;
            this.nudDevice.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
            // 
            // cbPulse
            // 
            this.cbPulse.AutoSize = true;
            this.cbPulse.Location = new System.Drawing.Point(33, 420);
            this.cbPulse.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbPulse.Name = "cbPulse";
            this.cbPulse.Size = new System.Drawing.Size(99, 21);
            this.cbPulse.TabIndex = 5;
            this.cbPulse.Text = "电量累计方式";
            this.cbPulse.UseVisualStyleBackColor = true;
            this.cbPulse.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // cbDevice
            // 
            this.cbDevice.AutoSize = true;
            this.cbDevice.Location = new System.Drawing.Point(33, 78);
            this.cbDevice.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbDevice.Name = "cbDevice";
            this.cbDevice.Size = new System.Drawing.Size(117, 21);
            this.cbDevice.TabIndex = 158;
            this.cbDevice.Text = "Device Address";
            this.cbDevice.UseVisualStyleBackColor = true;
            // 
            // cmbPulse
            // 
            this.cmbPulse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPulse.FormattingEnabled = true;
            this.cmbPulse.Location = new System.Drawing.Point(68, 449);
            this.cmbPulse.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbPulse.Name = "cmbPulse";
            this.cmbPulse.Size = new System.Drawing.Size(303, 25);
            this.cmbPulse.TabIndex = 6;
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckAll.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.ckAll.Location = new System.Drawing.Point(14, 4);
            this.ckAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(87, 16);
            this.ckAll.TabIndex = 0;
            this.ckAll.Text = "checkBox1";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.button1);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(770, 55);
            this.panel2.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.ckCalcWay);
            this.panel4.Controls.Add(this.ckCountWay_DL);
            this.panel4.Controls.Add(this.cbCountWay_DL);
            this.panel4.Controls.Add(this.ckDigiNums);
            this.panel4.Controls.Add(this.lbIRE);
            this.panel4.Controls.Add(this.lbPwdInfo);
            this.panel4.Controls.Add(this.cbCalcWay);
            this.panel4.Controls.Add(this.lbERE);
            this.panel4.Controls.Add(this.cbDigiNums);
            this.panel4.Controls.Add(this.ckAesKey);
            this.panel4.Controls.Add(this.txtAesKey);
            this.panel4.Location = new System.Drawing.Point(524, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(217, 193);
            this.panel4.TabIndex = 164;
            this.panel4.Visible = false;
            // 
            // ckCalcWay
            // 
            this.ckCalcWay.AutoSize = true;
            this.ckCalcWay.Location = new System.Drawing.Point(15, 48);
            this.ckCalcWay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCalcWay.Name = "ckCalcWay";
            this.ckCalcWay.Size = new System.Drawing.Size(75, 21);
            this.ckCalcWay.TabIndex = 156;
            this.ckCalcWay.Text = "计费方法";
            this.ckCalcWay.UseVisualStyleBackColor = true;
            this.ckCalcWay.Visible = false;
            // 
            // ckCountWay_DL
            // 
            this.ckCountWay_DL.AutoSize = true;
            this.ckCountWay_DL.Location = new System.Drawing.Point(16, 93);
            this.ckCountWay_DL.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckCountWay_DL.Name = "ckCountWay_DL";
            this.ckCountWay_DL.Size = new System.Drawing.Size(99, 21);
            this.ckCountWay_DL.TabIndex = 5;
            this.ckCountWay_DL.Text = "电量累计方式";
            this.ckCountWay_DL.UseVisualStyleBackColor = true;
            this.ckCountWay_DL.Visible = false;
            this.ckCountWay_DL.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // cbCountWay_DL
            // 
            this.cbCountWay_DL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCountWay_DL.FormattingEnabled = true;
            this.cbCountWay_DL.Location = new System.Drawing.Point(149, 91);
            this.cbCountWay_DL.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbCountWay_DL.Name = "cbCountWay_DL";
            this.cbCountWay_DL.Size = new System.Drawing.Size(226, 25);
            this.cbCountWay_DL.TabIndex = 6;
            this.cbCountWay_DL.Visible = false;
            // 
            // ckDigiNums
            // 
            this.ckDigiNums.AutoSize = true;
            this.ckDigiNums.Location = new System.Drawing.Point(39, 156);
            this.ckDigiNums.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckDigiNums.Name = "ckDigiNums";
            this.ckDigiNums.Size = new System.Drawing.Size(75, 21);
            this.ckDigiNums.TabIndex = 9;
            this.ckDigiNums.Text = "小数位数";
            this.ckDigiNums.UseVisualStyleBackColor = true;
            this.ckDigiNums.Visible = false;
            // 
            // lbIRE
            // 
            this.lbIRE.AutoSize = true;
            this.lbIRE.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lbIRE.Location = new System.Drawing.Point(61, 27);
            this.lbIRE.Name = "lbIRE";
            this.lbIRE.Size = new System.Drawing.Size(43, 17);
            this.lbIRE.TabIndex = 11;
            this.lbIRE.Text = "label1";
            this.lbIRE.Visible = false;
            // 
            // lbPwdInfo
            // 
            this.lbPwdInfo.AutoSize = true;
            this.lbPwdInfo.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lbPwdInfo.Location = new System.Drawing.Point(159, 25);
            this.lbPwdInfo.Name = "lbPwdInfo";
            this.lbPwdInfo.Size = new System.Drawing.Size(43, 17);
            this.lbPwdInfo.TabIndex = 23;
            this.lbPwdInfo.Text = "label2";
            this.lbPwdInfo.Visible = false;
            // 
            // cbCalcWay
            // 
            this.cbCalcWay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCalcWay.FormattingEnabled = true;
            this.cbCalcWay.Location = new System.Drawing.Point(148, 46);
            this.cbCalcWay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbCalcWay.Name = "cbCalcWay";
            this.cbCalcWay.Size = new System.Drawing.Size(226, 25);
            this.cbCalcWay.TabIndex = 157;
            this.cbCalcWay.Visible = false;
            // 
            // lbERE
            // 
            this.lbERE.AutoSize = true;
            this.lbERE.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lbERE.Location = new System.Drawing.Point(110, 27);
            this.lbERE.Name = "lbERE";
            this.lbERE.Size = new System.Drawing.Size(43, 17);
            this.lbERE.TabIndex = 12;
            this.lbERE.Text = "label2";
            this.lbERE.Visible = false;
            // 
            // cbDigiNums
            // 
            this.cbDigiNums.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDigiNums.FormattingEnabled = true;
            this.cbDigiNums.Items.AddRange(new object[] {
            "8+0",
            "7+1",
            "6+2",
            "5+3"});
            this.cbDigiNums.Location = new System.Drawing.Point(148, 156);
            this.cbDigiNums.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbDigiNums.Name = "cbDigiNums";
            this.cbDigiNums.Size = new System.Drawing.Size(226, 25);
            this.cbDigiNums.TabIndex = 10;
            this.cbDigiNums.Visible = false;
            // 
            // ckAesKey
            // 
            this.ckAesKey.AutoSize = true;
            this.ckAesKey.Location = new System.Drawing.Point(39, 127);
            this.ckAesKey.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckAesKey.Name = "ckAesKey";
            this.ckAesKey.Size = new System.Drawing.Size(51, 21);
            this.ckAesKey.TabIndex = 21;
            this.ckAesKey.Text = "密钥";
            this.ckAesKey.UseVisualStyleBackColor = true;
            this.ckAesKey.Visible = false;
            // 
            // txtAesKey
            // 
            this.txtAesKey.Location = new System.Drawing.Point(148, 124);
            this.txtAesKey.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtAesKey.MaxLength = 16;
            this.txtAesKey.Name = "txtAesKey";
            this.txtAesKey.Size = new System.Drawing.Size(226, 23);
            this.txtAesKey.TabIndex = 22;
            this.txtAesKey.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(368, 15);
            this.button1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(87, 33);
            this.button1.TabIndex = 32;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(130, 11);
            this.btnWriteMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 37);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(249, 11);
            this.btnStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(113, 37);
            this.btnStop.TabIndex = 25;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Visible = false;
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(11, 11);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // MeterPara
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MeterPara";
            this.Size = new System.Drawing.Size(770, 712);
            this.Load += new System.EventHandler(this.MeterPara_Load);
            this.panel1.ResumeLayout(false);
            this.gbMeterPara.ResumeLayout(false);
            this.gbMeterPara.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDevice)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
