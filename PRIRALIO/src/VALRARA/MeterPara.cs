/*
 * Reads and writes a fixed set of meter parameters over DLMS from a WinForms user control. On load
 * it reads sys.cfg, fills the localized texts and combo boxes, and builds a checkbox tree on a
 * background thread from the hidden menu strip, whose item tags (such as I00F or E05F) carry a bit
 * number and an F/T ticked state. Ticking tree nodes keeps two bit masks, iReverseImport and
 * iReverseExport, in step with those tags; their sum is written as one setting, and reading that
 * setting rebuilds the ticks through SetCheckboxFalse and then SetChecked. The read and write
 * buttons each open the port named in sys.cfg and shake hands. They then go through the checked
 * items, look up each command row in Command_DLMS, and read or write it, always resetting the
 * meter and closing the port at the end. A hidden button exports two command tables to an XML
 * file.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using Database;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;

namespace PRIRALIO.VALRARA
{
    public partial class MeterPara : UserControl
    {
        DataTable tabMeterCmdGroup = new DataTable();
        /// <summary>
        /// All command lookups and the XML export query through this one DatabaseTool, created for
        /// the database kind held in DatabaseFunc.Kind.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        Language lang = new Language();

        private Form main;
        /// <summary>
        /// main is kept as the owning form and cast to Main_VALRARA whenever progress is logged.
        /// The read and write buttons are enabled from the two flags.
        /// </summary>
        public MeterPara(Main_VALRARA m,bool canread,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        #region 停止
        /// <summary>
        /// Set back to false at the start of each read and write; both loops return once it is
        /// true, testing it right after Application.DoEvents lets pending UI events run.
        /// </summary>
        bool stop = false;
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// The read and write handlers each declare a local FormatData with the same name, which
        /// hides this field inside those methods.
        /// </summary>
        FormatData formatdata = new FormatData();
        /// <summary>
        /// Filled from the Config/MeterKind key of sys.cfg on load; the load handler tests whether
        /// it contains PLC, ignoring case.
        /// </summary>
        string MeterKind = "";
        #endregion

        #region 显示目录树

        /// <summary>
        /// Replaced on each button1 click and filled by NormalDataIntoLoadSet before it is written
        /// out as XML.
        /// </summary>
        DataSet dataSet = new DataSet();
        Thread LoadTreeThread = null;
        private void displayTreeView()
        {
            foreach (ToolStripMenuItem x in menuStrip1.Items)
            {
                if (!x.Enabled)
                    continue;

                TreeNode Node = new TreeNode(x.Text);
                Node.Tag = x.Tag;
                Node.Name = x.Name;
                Node.Text = lang.GetLanguage(Node.Text);
                // Roots use image 1; children use image 2, or image 3 when selected.
                Node.ImageIndex = 1;
                Node.SelectedImageIndex = 1;
                // The node is added through Invoke when this runs off the UI thread, because the
                // tree view belongs to the UI thread.
                if (InvokeRequired)
                    Invoke(new MethodInvoker(() => { myTreeView1.Nodes.Add(Node); }));
                else
                    myTreeView1.Nodes.Add(Node);
                CopySub(x, Node);
            }

            // ExpandAll is reached through the first root's TreeView, so at least one enabled menu
            // item must exist or Nodes[0] throws.
            if (InvokeRequired)
                Invoke(new MethodInvoker(() => { myTreeView1.Nodes[0].TreeView.ExpandAll(); }));
            else
                myTreeView1.Nodes[0].TreeView.ExpandAll();
        }
        /// <summary>
        /// Adds one child under node for each enabled drop-down item of item, copying Tag and Name
        /// and translating the text, with the same Invoke marshalling as displayTreeView.
        /// </summary>
        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            foreach (ToolStripItem x in item.DropDownItems)
            {
                if (!x.Enabled)
                    continue;
                TreeNode subnode = new TreeNode(x.Text);
                subnode.Tag = x.Tag;
                subnode.Name = x.Name;
                subnode.Text = lang.GetLanguage(subnode.Text);
                subnode.ImageIndex = 2;
                subnode.SelectedImageIndex = 3;
                if (InvokeRequired)
                    Invoke(new MethodInvoker(() => { node.Nodes.Add(subnode); }));
                else
                    node.Nodes.Add(subnode);
            }
        }
        /// <summary>
        /// Compares a node with the other root. For a root tag of one letter, it returns false if
        /// any child of the first other root is ticked, and true otherwise. For a child tag, it
        /// takes the bit number from the tag, finds the first child of another root whose tag
        /// contains that number as two digits, and returns false if that child is ticked, true if
        /// it is not, and false if none matches. Any exception gives false.
        /// </summary>
        private bool CheckValid(TreeNode node)
        {
            int nLength = node.Tag.ToString().Length;
            string cutstr = node.Tag.ToString();
            int cutvalue = 0;

            bool fClick = node.Checked;
            if (nLength == 1)
            {
                try
                {
                    foreach (TreeNode nodeSum0 in myTreeView1.Nodes)
                    {
                        if (nodeSum0.Tag.ToString() == cutstr)
                            continue;
                        foreach (TreeNode rateNode in nodeSum0.Nodes)
                        {
                            if (rateNode.Checked)
                                //failed
                                return false;
                        }
                        //succeed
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
                // The digits between the letter and the suffix give the number: I3F would give 3,
                // and E05F gives 5.
                if (nLength == 3)
                    cutvalue = Convert.ToInt16(cutstr.Substring(1, 1));
                else
                    cutvalue = Convert.ToInt16(cutstr.Substring(1, 2));
                try
                {
                    foreach (TreeNode typeNode in myTreeView1.Nodes)
                    {
                        if (typeNode.Tag.ToString() == cutstr.Substring(0, 1))
                            continue;
                        foreach (TreeNode rateNode in typeNode.Nodes)
                        {
                            // The number is turned into two digits, so 5 becomes 05, and matched
                            // as a substring of the other root's child tags, so E05F would match
                            // I05F.
                            if (rateNode.Tag.ToString().Contains(cutvalue.ToString("d2")))
                            {
                                if (rateNode.Checked)
                                    //failed
                                    return false;
                                //succeed
                                return true;

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    return false;
                }

            }
            return false;
        }
        /// <summary>
        /// Bit n is set when the child whose tag holds number n is ticked. With the tree built from
        /// the designer items, import uses bits 0 to 3 and export uses bits 4 to 7, so the two
        /// masks never overlap and their sum forms one byte.
        /// </summary>
        int iReverseImport = 0;
        int iReverseExport = 0;
        private void myTreeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Only ticks by the user (mouse or keyboard) are handled. Checked changes made from code
            // arrive with another action and return here, so they neither recurse nor touch the masks.
            // This includes the ones made inside this handler.
            if (e.Action != TreeViewAction.ByMouse && e.Action != TreeViewAction.ByKeyboard)
                return;

            string flag = "";
            int cut = 0;
            int total = 0;
            bool bImport = e.Node.Tag.ToString() == "I";
            try
            {
                if (e.Node.Level == 0)
                {
                    if (e.Node.Checked)
                    {

                        // Ticking a root ticks its children and adds their bits to that root's
                        // mask.
                        foreach (TreeNode n in e.Node.Nodes)
                        {
                            // TreeNode.IsVisible is true only for nodes that are currently shown,
                            // that is expanded and scrolled into view, so children outside the
                            // view are neither ticked nor counted.
                            if (!n.IsVisible)
                                continue;
                            flag = n.Tag.ToString();
                            // A tag already ending in T has its bit in the mask, so skipping it
                            // keeps that bit from being added twice.
                            if (flag.Contains("T"))
                                continue;
                            // Tag I02F has four characters, so Substring(1, 2) gives 02, cut is 2
                            // and the mask gains 4.
                            if (flag.Length == 3)
                                cut = Convert.ToInt16(flag.Substring(1, 1));
                            else
                                cut = Convert.ToInt16(flag.Substring(1, 2));

                            n.Checked = true;
                            if (bImport)
                                iReverseImport += (int)Math.Pow(2, cut);
                            else
                                iReverseExport += (int)Math.Pow(2, cut);
                            // The suffix turns to T, marking in the tag itself that this bit is
                            // now part of the mask.
                            n.Tag = n.Tag.ToString().Replace('F', 'T');
                        }
                        // The hidden labels show both masks as hex; ticking every import child
                        // gives 0F.
                        label1.Text = iReverseImport.ToString("X2");
                        label2.Text = iReverseExport.ToString("X2");
                    }
                    else
                    {
                        foreach (TreeNode n in e.Node.Nodes)
                        {
                            if (!n.IsVisible)
                                continue;
                            flag = n.Tag.ToString();
                            // Only T-suffixed children have a bit in the mask, so only those are
                            // cleared and have their bit subtracted.
                            if (flag.Contains("F"))
                                continue;
                            if (flag.Length == 3)
                                cut = Convert.ToInt16(flag.Substring(1, 1));
                            else
                                cut = Convert.ToInt16(flag.Substring(1, 2));

                            n.Checked = false;
                            if (bImport)
                                iReverseImport -= (int)Math.Pow(2, cut);
                            else
                                iReverseExport -= (int)Math.Pow(2, cut);
                            n.Tag = n.Tag.ToString().Replace('T', 'F');
                        }
                        // Unchecking a root removes only the bits of the visible children it
                        // clears, so hidden checked children keep their bits.
                        if (bImport)
                        {
                            label1.Text = iReverseImport.ToString("X2");
                        }
                        else
                        {
                            label2.Text = iReverseExport.ToString("X2");
                        }
                    }
                }
                else
                {
                    // A single child was clicked. For example, E06F gives cut 6 and dif 64: an F
                    // suffix adds 64 to iReverseExport and becomes T, and a T suffix subtracts 64
                    // and becomes F.
                    flag = e.Node.Tag.ToString();
                    if (flag.Length == 3)
                        cut = Convert.ToInt16(flag.Substring(1, 1));
                    else
                        cut = Convert.ToInt16(flag.Substring(1, 2));
                    if (flag.Substring(0, 1) == "I")
                        total = iReverseImport;
                    else
                        total = iReverseExport;
                    int dif = (int)Math.Pow(2, cut);
                    // The stored suffix, not e.Node.Checked, decides whether the bit is added or
                    // removed.
                    if (flag.Contains("F"))
                    {
                        total = total + dif;
                        e.Node.Tag = e.Node.Tag.ToString().Replace('F', 'T');
                    }
                    else
                    {
                        total = total - dif;
                        e.Node.Tag = e.Node.Tag.ToString().Replace('T', 'F');
                    }
                    if (flag.Substring(0, 1) == "I")
                    {
                        iReverseImport = total;
                        label1.Text = iReverseImport.ToString("X2");
                    }
                    else
                    {
                        iReverseExport = total;
                        label2.Text = iReverseExport.ToString("X2");
                    }
                }

                if (iReverseImport == iReverseImportSum)
                {
                    foreach (TreeNode n in myTreeView1.Nodes)
                    {
                        if (n.Tag.ToString() == "I")
                            n.Checked = true;
                    }
                }
                else
                {
                    foreach (TreeNode n in myTreeView1.Nodes)
                    {
                        if (n.Tag.ToString() == "I")
                            n.Checked = false;
                    }
                }
                if (iReverseExport == iReverseExportSum)
                {
                    foreach (TreeNode n in myTreeView1.Nodes)
                    {
                        if (n.Tag.ToString() == "E")
                            n.Checked = true;
                    }
                }
                else
                {
                    foreach (TreeNode n in myTreeView1.Nodes)
                    {
                        if (n.Tag.ToString() == "E")
                            n.Checked = false;
                    }
                }
            }
            catch
            {
            }
        }
        private void SetChecked(string[] str,bool bImport=true)
        {
            bool b = false;
            double d;
            string s = "";
            bool bAll = bImport ? bImportALL : bExportAll;
            string strType = bImport ? "I" : "E";
            foreach (TreeNode n in myTreeView1.Nodes)
            {
                if (n.Tag.ToString().Substring(0, 1) != strType)
                    continue;

                foreach (TreeNode nn in n.Nodes)
                {
                    b = false;
                    if (nn.Tag == null)
                        continue;
                    s = nn.Tag.ToString();
                    int i = 0;
                    // The bit number is read from the tag as in the tick handler, for example E07F
                    // gives 7.
                    if (s.Length == 4)
                        i = Convert.ToInt32(s.Substring(1, 2));
                    else if (s.Length == 3)
                        i = Convert.ToInt32(s.Substring(1, 1));
                    // Export bits 4 to 7 become array indexes 0 to 3, since the array holds only
                    // the four bits of the export nibble.
                    i = bImport ? i : i - 4;
                    for (int j = 0; j < str.Length; j++)
                    {
                        if (b)
                            break;
                        // Entries equal to 0 are passed over; any other value, including an unset
                        // null entry, counts as ticked.
                        if (str[j] == "0")
                            continue;

                        if (i == j)
                        {
                            nn.Checked = true;
                            // The index is turned back into the real bit number, so an export
                            // child at index 3 adds 2^7 = 128.
                            i = bImport ? i : i + 4;
                            d = Math.Pow(2, i);
                            if (bImport)
                                iReverseImport += (int)d;
                            else
                                iReverseExport += (int)d;
                            nn.Tag = nn.Tag.ToString().Replace("F", "T");
                            // Stops scanning str once this child is matched, so its bit is added
                            // only once.
                            b = true;
                        }
                    }
                }
                // The root follows the all-bits flag from the read, not the children's ticks;
                // these changes are made from code, so the tick handler ignores them.
                n.Checked = bAll;
            }
        }
        /// <summary>
        /// Unchecks every node, turns T tags back to F and zeroes both masks. These changes are not
        /// made by mouse or keyboard, so myTreeView1_AfterCheck ignores them.
        /// </summary>
        private void SetCheckboxFalse()
        {
            foreach (TreeNode n in myTreeView1.Nodes)
            {
                n.Checked = false;
                foreach (TreeNode nn in n.Nodes)
                {
                    // Only ticked children are touched, so a child that is unticked but still has
                    // a T tag keeps that tag.
                    if (!nn.Checked)
                        continue;
                    nn.Checked = false;
                    nn.Tag = nn.Tag.ToString().Replace('T', 'F');
                }
            }
            // Both masks are zeroed directly, not by subtracting bits, so this leaves a clean
            // start for SetChecked whatever the masks held before.
            iReverseExport = 0;
            iReverseImport = 0;
        }
        /// <summary>
        /// Copies ckAll's state to each visible checkbox placed directly in panel3, and to
        /// ckCountWay_WG, which sits inside groupBox2. The checkboxes in the hidden panel4 are not
        /// reached.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (var x in panel3.Controls)
            {
                CheckBox c = x as CheckBox;
                if ((c != null) && (c.Visible)) c.Checked = ckAll.Checked;
            }
            ckCountWay_WG.Checked = ckAll.Checked;
        }


        #endregion

        /// <summary>
        /// 15 is bits 0 to 3, the four import children, and 240 is bits 4 to 7, the four export
        /// children; the tick handler compares the masks with these to tick the roots.
        /// </summary>
        int iReverseImportSum = 15;
        int iReverseExportSum = 240;
        /// <summary>
        /// Number of bytes per direction; each byte gives four entries in StrBinImport or
        /// StrBinExport.
        /// </summary>
        int iByteForImport = 1;
        int iByteForExport = 1;
        /// <summary>
        /// Filled by the read of the reactive setting with one 0/1 string per bit, lowest bit at
        /// index 0, then passed to SetChecked.
        /// </summary>
        string[] StrBinImport = null;
        string[] StrBinExport = null;
        private void MeterPara_Load(object sender, EventArgs e)
        {
            // With one byte per direction each array holds four entries, matching the one hex
            // nibble taken from the reply.
            StrBinImport = new string[4 * iByteForImport];
            StrBinExport = new string[4 * iByteForExport];

            IniFiles.IniFiles sys_ini = new IniFiles.IniFiles();
            sys_ini.IniFileName = Application.StartupPath + "\\" + "sys.cfg";
            FontSettingHelper.FontSettings(sys_ini, this);
            MeterKind = sys_ini.ReadStrValue("Config", "MeterKind", "");

            #region 

            GetLocalLanguage();
            cbCalcWay.Items.Clear();
            cbCalcWay.Items.Add(lang.GetLanguage("Pre-payment"));
            cbCalcWay.Items.Add(lang.GetLanguage("Post-payment"));
            cbCalcWay.SelectedIndex = 0;
            // Only a meter kind containing PLC, in any case, sets these two controls visible here.
            if (MeterKind.ToUpper().Contains("PLC"))
            {
                ckCountWay_ZXYG.Visible = true;
                cbCountWay_ZXYG.Visible = true;
            }

            // The tree is built on a background thread, which is why displayTreeView and CopySub
            // marshal their node insertions with Invoke.
            LoadTreeThread = new Thread(new ThreadStart(displayTreeView));
            LoadTreeThread.IsBackground = true;
            LoadTreeThread.Start();
            #endregion
        }
        /// <summary>
        /// Sets all localized texts and fills the combo boxes. Items are added without clearing the
        /// combos first, so it is called once, from the load handler.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage( "BasicParameter");
            btnStop.Text = lang.GetLanguage( "Stop");
            btnReadMeter.Text = lang.GetLanguage( "Read");
            btnWriteMeter.Text = lang.GetLanguage( "Write");

            ckAll.Text = lang.GetLanguage( "BasicParameter");
            ckMeterNumber.Text = lang.GetLanguage( "DlmsCmd500000");
            ckCountWay_ZXYG.Text = lang.GetLanguage( "DlmsCmd500063");
            ckCountWay_DL.Text = lang.GetLanguage( "DlmsCmd500064");
            ckCountWay_WG.Text = lang.GetLanguage( "DlmsCmd500065");
            ckDigiNums.Text = lang.GetLanguage( "DlmsCmd500015");
            cbDevice.Text = lang.GetLanguage( "DlmsCmd500054");

            // The item order is the value sent to and read from the meter: write sends
            // SelectedIndex, and read sets SelectedIndex from one reply digit, so index 0 is
            // Calc5.
            cbCountWay_ZXYG.Items.Add(lang.GetLanguage( "Calc5"));
            cbCountWay_ZXYG.Items.Add(lang.GetLanguage( "Calc4"));
            cbCountWay_ZXYG.Items.Add(lang.GetLanguage( "Calc3"));
            cbCountWay_ZXYG.SelectedIndex = 0;

            cbCountWay_DL.Items.Add(lang.GetLanguage( "WayDSH"));
            cbCountWay_DL.Items.Add(lang.GetLanguage( "WayJDZ"));
            cbCountWay_DL.SelectedIndex = 0;

            cbCountWay_WG.Items.Add(lang.GetLanguage( "WugongWay0"));
            cbCountWay_WG.Items.Add(lang.GetLanguage( "WugongWay1"));
            cbCountWay_WG.Items.Add(lang.GetLanguage( "WugongWay2"));
            cbCountWay_WG.Items.Add(lang.GetLanguage( "WugongWay3"));
            cbCountWay_WG.SelectedIndex = 0;

            // The digit-count combo keeps its designer items 8+0 to 5+3, so index n means n
            // decimal places.
            cbDigiNums.SelectedIndex = 0;
            lbIRE.Text = lang.GetLanguage( "IRE");
            lbERE.Text = lang.GetLanguage( "ERE");
            ckAesKey.Text = lang.GetLanguage( "AES128Key") + "(" + lang.GetLanguage( "WriteOnly") + ")";
            lbPwdInfo.Text = lang.GetLanguage( "Need16Password");
            ckCalcWay.Text = lang.GetLanguage( "DlmsCmd513021");
            cbPulse.Text = lang.GetLanguage( "DlmsCmd500097");
            // Index 0 is Active and index 1 is Reactive; the read maps a reply byte of 1 to index
            // 1.
            cmbPulse.Items.Add(lang.GetLanguage( "Active"));
            cmbPulse.Items.Add(lang.GetLanguage( "Reactive"));
            cmbPulse.SelectedIndex = 0;
        }

        /// <summary>
        /// Set by the read when the import or export nibble of the reactive setting is F, meaning
        /// all four bits are set, and used by SetChecked to tick the root.
        /// </summary>
        bool bImportALL = false;
        bool bExportAll = false;
        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Every key is rejected except digits, upper-case A to Z and backspace (8), so lower-case
        /// letters cannot be typed.
        /// </summary>
        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z') || e.KeyChar == 8)
                e.Handled = false;
        }
        #region 读参数
 

        /// <summary>
        /// Reads each checked parameter from the meter. The port, baud rate, timings, addresses and
        /// password come from sys.cfg, and a handshake runs first. Each item's Command_DLMS row
        /// supplies the OBIS request, and the reply is decoded into its control. A failed item is
        /// logged and skipped, and the finally block always resets the meter, closes the port and
        /// enables the button again. Parse errors in a reply are not caught here.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            #region 参数检查

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\" + "sys.cfg";
            // The defaults used when a key is missing are COM1, 1200 baud, 200 ms sleep and 1500
            // ms wait.
            string strCOM = ini.ReadStrValue("COM", "COM", "COM1");
            int nBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int nSleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint looptimes = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string strMeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = ini.ReadStrValue("Config", "Password", ""); ;


            pro.SetCom(strCOM, nBaudRate);
            // Both addresses are padded on the left to two characters, so PriAddr 5 becomes 05; an
            // empty MeterAddr becomes 00.
            pro.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            pro.Password = strPassword;
            pro.HLSkey = null;

            pro.SleeppingTime = nSleeppingTime;
            pro.WaittingTime = nWaittingTime;
            #endregion
            string strMsg = "";
            FormatData formatdata = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage( "ShakeHand") + "......");
                // On a failed handshake strMsg holds a text key that is translated for the error
                // dialog.
                if (!pro.ShakingHand(ref strMsg))
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage( "Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strMsg));
                    // Returning here still runs the finally block, so the port is closed and the
                    // button enabled again.
                    return;
                }
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage( "Success") + "\r");
                string strSQL = string.Empty;
                string strOBIS = string.Empty;
                // Index i picks one parameter: meter number, ZXYG, DL, WG, digit count, calc way,
                // pulse, then device address; unchecked ones are skipped before any query.
                for (int i = 0; i < 8; i++)
                {
                    // Lets queued UI messages run between parameters, the only point at which the
                    // stop flag can change during the loop.
                    Application.DoEvents();
                    if (stop)
                        return;
                    int nCmdID = 0;

                    switch (i)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked)
                                continue;
                            nCmdID = 500000;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            break;
                        case 1:
                            if (!ckCountWay_ZXYG.Checked)
                                continue;
                            nCmdID = 500063;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                            break;
                        case 2:
                            if (!ckCountWay_DL.Checked)
                                continue;
                            nCmdID = 500064;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            break;
                        case 3:
                            if (!ckCountWay_WG.Checked)
                                continue;
                            nCmdID = 500065;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            break;
                        case 4:
                            if (!ckDigiNums.Checked)
                                continue;
                            nCmdID = 500015;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            break;
                        case 5:
                            if (!ckCalcWay.Checked)
                                continue;
                            nCmdID = 513021;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, ckCalcWay.Text + "......");
                            break;
                        case 6:
                            if (!cbPulse.Checked)
                                continue;
                            nCmdID = 500197;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, cbPulse.Text + "......");
                            break;
                        case 7:
                            if (!cbDevice.Checked)
                                continue;
                            nCmdID = 500054;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, cbDevice.Text + "......");
                            break;
                        default:
                            break;
                    }
                    // Each parameter's OBIS code, class, attribute, scaler, unit and data type
                    // come from the Command_DLMS row with that command id; without a row the item
                    // is skipped.
                    strSQL = "Select * From Command_DLMS Where CmdID={0}";
                    strSQL = string.Format(strSQL, nCmdID);
                    DataTable dt = database.GetTable(strSQL);
                    if (dt.Rows.Count == 0)
                        continue;
                    string strData = "";
                    int nScaler = 0;
                    strSQL = dt.Rows[0]["Obis"].ToString();
                    int nCmdIDByDlmsType = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    // Each dotted OBIS field becomes two hex digits, so 1.0.1.8.0.255 becomes
                    // 0100010800FF. The request is then ClassID, these twelve digits and
                    // Attribute.
                    string[] strObis = strSQL.Split('.');
                    strSQL = "";
                    for (int j = 0; j < strObis.Length; j++)
                        strSQL += Convert.ToByte(strObis[j]).ToString("X2");
                    strOBIS = dt.Rows[0]["ClassID"].ToString() + strSQL + dt.Rows[0]["Attribute"].ToString();
                    // These stored scaler and unit values are used unless the meter's own values
                    // are read below.
                    nScaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    strData = dt.Rows[0]["DataUnits"].ToString();

                    string strClassID = dt.Rows[0]["ClassID"].ToString();
                    // For class 0003 or 0004 value reads (attribute 0200), attribute 0300 is read
                    // first. The decoded reply has the form scaler,unit and replaces the stored
                    // scaler and unit.
                    if ((strClassID == "0003" || strClassID=="0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        pro.MeterCmd = dt.Rows[0]["ClassID"].ToString() + strSQL + "0300";
                        strSQL = pro.Read();
                        if (strSQL == "" || strSQL == null)
                        {
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage( "Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        strSQL = formatdata.GetDetailData_DLMS(strSQL);
                        string[] strUnit = strSQL.Split(',');
                        nScaler = Convert.ToInt16(strUnit[0]);
                        strData = formatdata.GetDlmsUnit(Convert.ToByte(strUnit[1]));
                    }
                    pro.MeterCmd = strOBIS;
                    strSQL = pro.Read();
                    if (strSQL == "" || strSQL == null)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage( "Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage( "Success") + "\r");

                    // Each reply is decoded into the control that matches its index.
                    switch (i)
                    {
                        case 0:
                            txtMeterNo.Text = formatdata.GetDetailDataWithScalerAndUnit(nCmdIDByDlmsType, strSQL, nScaler, strData);
                            break;
                        case 1:
                            // The digit at index 3 of the reply string is used directly as the
                            // combo index, so a 2 there selects the third item.
                            cbCountWay_ZXYG.SelectedIndex = Convert.ToInt16(strSQL.Substring(3, 1));
                            break;
                        case 2:
                            cbCountWay_DL.SelectedIndex = Convert.ToInt16(strSQL.Substring(3, 1));
                            break;
                        case 3:
                            // Index 2 of the reply holds the export nibble and index 3 the import
                            // nibble. For example A and F: import F sets bImportALL, and export A
                            // is not F, so bExportAll is cleared.
                            string strEReverse = strSQL.Substring(2, 1);
                            string strIReverse = strSQL.Substring(3, 1);
                            if (strIReverse.ToUpper() == "F")
                                bImportALL = true;
                            else
                                bImportALL = false;
                            if (strEReverse.ToUpper() == "F")
                                bExportAll = true;
                            else
                                bExportAll = false;
                            // Each nibble becomes four binary digits, so A becomes 1010 and 3
                            // becomes 0011.
                            strEReverse = Convert.ToString(Convert.ToInt32(strEReverse, 16), 2).PadLeft(4 * iByteForExport, '0');
                            strIReverse = Convert.ToString(Convert.ToInt32(strIReverse, 16), 2).PadLeft(4 * iByteForImport, '0');
                            if (iByteForImport == iByteForExport)
                            {
                                // The string is copied in reverse so the array index equals the
                                // bit number: for 1010, entries [0]..[3] become 0,1,0,1, meaning
                                // bits 1 and 3, which are the children E05F and E07F. The export
                                // mask then comes to 32 + 128 = 160.
                                for (int iCharIndex = 0, iArray = 4 * iByteForImport - 1; iCharIndex < 4 * iByteForImport; iCharIndex++, iArray--)
                                {
                                    StrBinExport[iArray] = strEReverse.Substring(iCharIndex, 1);
                                    StrBinImport[iArray] = strIReverse.Substring(iCharIndex, 1);
                                }
                            }
                            else
                            {
                                for (int iCharIndex = 0, iArray = 4 * iByteForImport - 1; iCharIndex < 4 * iByteForImport; iCharIndex++, iArray--)
                                {
                                    StrBinImport[iArray] = strIReverse.Substring(iCharIndex, 1);
                                }
                                for (int iCharIndex = 0, iArray = 4 * iByteForExport - 1; iCharIndex < 4 * iByteForExport; iCharIndex++, iArray--)
                                {
                                    StrBinExport[iArray] = strEReverse.Substring(iCharIndex, 1);
                                }
                            }

                            // Clearing first is required because SetChecked only adds bits to the
                            // masks.
                            SetCheckboxFalse();
                            SetChecked(StrBinExport, false);
                            SetChecked(StrBinImport, true);
                            break;
                        case 4:
                            cbDigiNums.SelectedIndex = Convert.ToInt16(strSQL.Substring(3, 1));
                            break;
                        case 5:
                            strSQL = formatdata.GetDetailDataWithScalerAndUnit(nCmdIDByDlmsType, strSQL, nScaler, "");

                            // The byte 0x55 means index 0 and any other value means index 1, the
                            // reverse of the write, which sends 0x55 or 0xAA.
                            if (Convert.ToByte(strSQL) == 0x55)
                                cbCalcWay.SelectedIndex = 0;
                            else
                                cbCalcWay.SelectedIndex = 1;
                            break;
                        case 6:
                            strSQL = formatdata.GetDetailDataWithScalerAndUnit(nCmdIDByDlmsType, strSQL, nScaler, "");

                            if (Convert.ToByte(strSQL) == 0x01)
                                cmbPulse.SelectedIndex = 1;
                            else
                                cmbPulse.SelectedIndex = 0;
                            break;
                        case 7:
                            // Characters after the first two are parsed as hex. A value outside
                            // nudDevice's 16 to 16381 range makes NumericUpDown throw, and that
                            // exception leaves the handler after the finally block.
                            nudDevice.Value = Convert.ToInt32(strSQL.Substring(2), 16);
                            break;
                        default:
                            break;
                    }
                }
            }
            finally
            {
                pro.ResetMeter();
                pro.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }
        #endregion

        #region 写参数
        /// <summary>
        /// Writes each checked parameter with the same setup and handshake as the read, plus the
        /// AES key item, which only the write sends. Each value is turned into a plain string, and
        /// PackDlmsFormatData then packs it using the DataType from the command row. A failed write
        /// is logged and the loop moves on; the finally block always resets the meter and closes
        /// the port.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if(this.ckAesKey.Checked)
            {
                // A ticked key must be exactly 16 characters before any port is opened;
                // txtAesKey's MaxLength of 16 keeps it from being longer.
                if (this.txtAesKey.Text.Length != 16)
                {
                    dlg.ErrorDlg("Need16Password");
                    return;
                }
            }
            #region 参数检查

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\" + "sys.cfg";
            string strCOM = ini.ReadStrValue("COM", "COM", "COM1");
            int nBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int nSleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint looptimes = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string strMeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = ini.ReadStrValue("Config", "Password", ""); ;


            pro.SetCom(strCOM, nBaudRate);
            pro.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            pro.Password = strPassword;
            pro.HLSkey = null;

            pro.SleeppingTime = nSleeppingTime;
            pro.WaittingTime = nWaittingTime;
            #endregion
            string strMsg = "";
            FormatData formatdata = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage( "ShakeHand") + "......");
                if (!pro.ShakingHand(ref strMsg))
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage( "Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strMsg));
                    return;
                }
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage( "Success") + "\r");
                string strSQL = string.Empty;
                string strOBIS = string.Empty;
                string strInputData = string.Empty;
                // Nine steps, not eight as in the read, because index 5 is the write-only AES key.
                for (int i = 0; i < 9; i++)
                {
                    Application.DoEvents();
                    if (stop)
                        return;
                    int nCmdID = 0;

                    switch (i)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked)
                                continue;
                            nCmdID = 500000;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            // The meter number is sent as the hex of its characters, as produced
                            // by AscToStrHex.
                            strInputData = formatdata.AscToStrHex(txtMeterNo.Text);
                            break;
                        case 1:
                            if (!ckCountWay_ZXYG.Checked)
                                continue;
                            nCmdID = 500063;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                            strInputData = cbCountWay_ZXYG.SelectedIndex.ToString();
                            break;
                        case 2:
                            if (!ckCountWay_DL.Checked)
                                continue;
                            nCmdID = 500064;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            strInputData = cbCountWay_DL.SelectedIndex.ToString();
                            break;
                        case 3:
                            if (!ckCountWay_WG.Checked)
                                continue;
                            nCmdID = 500065;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            // Import and export bits never overlap, so their sum is the whole
                            // byte: import 15 plus export 160 gives 175, which is 0xAF, the same
                            // nibbles the read decodes.
                            strInputData = (iReverseExport + iReverseImport).ToString();
                            break;
                        case 4:
                            if (!ckDigiNums.Checked)
                                continue;
                            nCmdID = 500015;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            strInputData = cbDigiNums.SelectedIndex.ToString();
                            break;
                        case 5:
                            if (!ckAesKey.Checked)
                                continue;
                            nCmdID = 512007;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, ckAesKey.Text + "......");
                            strInputData = formatdata.AscToStrHex(txtAesKey.Text);
                            break;
                        case 6:
                            if (!ckCalcWay.Checked)
                                continue;
                            nCmdID = 513021;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, ckCalcWay.Text + "......");
                            // Index 0 sends 85 (0x55) and index 1 sends 170 (0xAA), both as
                            // decimal strings.
                            if (cbCalcWay.SelectedIndex == 0)
                                strInputData = (0x55).ToString();
                            else
                                strInputData = (0xAA).ToString();
                            break;
                        case 7:
                            if (!cbPulse.Checked)
                                continue;
                            nCmdID = 500197;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, cbPulse.Text + "......");
                            strInputData = cmbPulse.SelectedIndex.ToString();
                            break;
                        case 8:
                            if (!cbDevice.Checked)
                                continue;
                            nCmdID = 500054;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, cbDevice.Text + "......");
                            // nudDevice.Value is a decimal, so its text has no fraction digits
                            // only while DecimalPlaces stays 0.
                            strInputData = nudDevice.Value.ToString();
                            break;
                        default:
                            break;
                    }
                    strSQL = "Select * From " + "Command_DLMS" + " Where CmdID={0}";
                    strSQL = string.Format(strSQL, nCmdID);
                    DataTable dt = database.GetTable(strSQL);
                    if (dt.Rows.Count == 0)
                        continue;
                    // DataType tells PackDlmsFormatData how to encode the string value.
                    int dataType = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    strSQL = dt.Rows[0]["Obis"].ToString();
                    string[] strObis = strSQL.Split('.');
                    strSQL = "";
                    for (int j = 0; j < strObis.Length; j++)
                        strSQL += Convert.ToByte(strObis[j]).ToString("X2");
                    strOBIS = dt.Rows[0]["ClassID"].ToString() + strSQL + dt.Rows[0]["Attribute"].ToString();
                    // The row's Write_YN column is passed on as WriteOrAction, so each command's
                    // row decides how pro.Write sends it.
                    pro.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    pro.MeterCmd = strOBIS;
                    pro.WriteData = formatdata.PackDlmsFormatData(strInputData, dataType);
                    bool bResult = pro.Write();
                    if (!bResult)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage( "Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                        // One failed parameter does not stop the rest; each result is logged
                        // separately.
                        continue;
                    }
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage( "Success") + "\r");
                }
            }
            finally
            {
                pro.ResetMeter();
                pro.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }
        #endregion

        /// <summary>
        /// Moves all non-digit characters to the front in upper case, followed by the digits padded
        /// with zeros up to MaxLength 13. For example, AB123 becomes AB00000000123, and 1A2 becomes
        /// A000000000012.
        /// </summary>
        private void txtMeterNo_Leave(object sender, EventArgs e)
        {
            string resultChar = Regex.Replace(txtMeterNo.Text, @"\d", "");
            string resultInt = Regex.Replace(txtMeterNo.Text, @"[^\d]*", "");
            txtMeterNo.Text=resultChar.ToUpper() + resultInt.PadLeft(txtMeterNo.MaxLength - resultChar.Length, '0');
        }

        /// <summary>
        /// Derives a device address from the last four digits of the meter number plus 16. For
        /// example, AB0012345 has digits 0012345, its last four are 2345, and the address is 2361.
        /// With at most four digits the sum lies between 16 and 10015, inside nudDevice's range.
        /// This also runs when the Leave handler rewrites the text.
        /// </summary>
        private void TxtMeterNo_TextChanged(object sender, EventArgs e)
        {
            string str = txtMeterNo.Text.Trim();
            string strNo = string.Empty;
            foreach (char c in str)
            {
                if (Convert.ToInt32(c) >= 48 && Convert.ToInt32(c) <= 57)
                {
                    strNo += c.ToString();
                }
            }
            if (strNo.Length > 4)
                strNo = strNo.Substring(strNo.Length - 4);
            try
            {
                // The modulo by 16381 only matters for sums of 16381 or more, which four digits
                // cannot reach.
                nudDevice.Value = (decimal.Parse(strNo)+16)%nudDevice.Maximum;
            }
            catch
            {
                // Text with no digits leaves strNo empty, decimal.Parse throws, and the address is
                // set to the maximum, 16381.
                nudDevice.Value = nudDevice.Maximum;
            }
            if (nudDevice.Value == 0)
                nudDevice.Value = nudDevice.Maximum; 
        }

        /// <summary>
        /// Copies Command_DLMS and Command_DLMS_Event into a DataSet named TableList, as tables
        /// DLMS and DLMS_Event, and writes them to 123.xml in the startup folder.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            dataSet=new DataSet();
            dataSet.DataSetName = "TableList";
            NormalDataIntoLoadSet("Select * From Command_DLMS","DLMS");
            NormalDataIntoLoadSet("Select * From Command_DLMS_Event","DLMS_Event");
            try
            {
                // Only exceptions raised before LoadDataSetToXML's own try block, such as failing
                // to create the file, reach this message box; later ones are caught inside it.
                LoadDataSetToXML(dataSet, Application.StartupPath + "/123.xml");
            }
            catch (Exception ex)
            {

                MessageBox.Show("导出错误: " + ex.Message);
            }
        }

        /// <summary>
        /// Copies the query result into a new table named tableName, since that name becomes the
        /// table's XML element.
        /// </summary>
        private void NormalDataIntoLoadSet(string sql, string tableName)
        {
            DataTable originalTable = database.GetTable(sql);
            // Clone copies only the columns, so the rows are added one by one from their item
            // arrays.
            DataTable newTable = originalTable.Clone();
            newTable.TableName = tableName;
            foreach (DataRow dr in originalTable.Rows)
            {
                newTable.Rows.Add(dr.ItemArray);
            }
            dataSet.Tables.Add(newTable);
        }

        #region 把DataSet保存在XML文件中
        /// <summary>
        /// 把DataSet保存在XML文件中
        /// </summary>
        /// <param name="dataSet">被保存的DataSet</param>
        /// <param name="PathFile">XML文件路径</param>
        public static void LoadDataSetToXML(DataSet dataSet, string PathFile)
        {
            // Builds the whole document in memory and writes it in one call as UTF-8. For a
            // DataSet named TableList, each table's XML from DataTableToXml goes inside a
            // TableList element.
            StringBuilder sb = new StringBuilder();
            // FileMode.Create replaces any existing file at PathFile.
            FileStream fs = new FileStream(PathFile, FileMode.Create);
            StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
            try
            {              
                sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\r\n");
                if (dataSet.DataSetName == "TableList")
                {
                    sb.Append("<TableList>\r\n");
                    foreach (DataTable dt in dataSet.Tables)
                    {
                        sb.Append(DataTableToXml(dt) + "\r\n");
                    }
                    sb.Append("</TableList>\r\n");
                }
                else
                {
                    sb.Append("<" + dataSet.Tables[0].TableName + ">");
                    DataTableToXml(dataSet.Tables[0]);
                    sb.Append("</" + dataSet.Tables[0].TableName + ">");
                }
                sw.Write(sb.ToString());
                sw.Flush();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // Closing the writer and the stream in finally releases the file even when
                // building the text fails.
                sw.Close();
                fs.Close();
            }
        }
      
        #endregion

        /// <summary>
        /// Writes a table as one element named after the table, holding one RecordList per row with
        /// one element per column. An empty value, including DBNull, whose text is empty, becomes a
        /// self-closing element such as &lt;Obis/&gt;. Values are inserted as their ToString text.
        /// </summary>
        public static string DataTableToXml(DataTable dt)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("<" + dt.TableName + ">\r\n");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<RecordList>\r\n");
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    if (!string.IsNullOrEmpty(dt.Rows[i][j].ToString()))
                        sb.Append("<" + dt.Columns[j].ColumnName + ">" + dt.Rows[i][j].ToString() + "</" + dt.Columns[j].ColumnName + ">\r\n");
                    else
                        sb.Append("<" + dt.Columns[j].ColumnName + "/>\r\n");
                }
                sb.Append("</RecordList>\r\n");
            }

            sb.Append("</" + dt.TableName + ">\r\n");
            return sb.ToString();
        }
       
    }
}
