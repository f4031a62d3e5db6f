/*
 * Reads and writes a fixed set of meter parameters over a DLMS serial session. It also keeps a
 * tree of import/export check boxes whose ticked children are packed into two bit masks. On load
 * it reads sys.cfg, fills the combo boxes with translated items, and builds the tree on a
 * background thread from the hidden menu strip's enabled items, marshalling each insertion onto
 * the UI thread. The Read and Write buttons each open a protocol session from sys.cfg settings,
 * handshake, then walk numbered steps, each gated by a check box and looked up by command ID in
 * the Command_DLMS table. A read of command 500065 rebuilds both masks and the tree from the
 * reply, and a write sends their sum.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Database;
using myControl;
using System.Threading;
using System.IO;

namespace PRIRALIO.CN8N403
{
    public partial class MeterPara : UserControl
    {
        /// <summary>
        /// Held as a Form but cast back to Main_CN8N403 at every log call; the constructor accepts
        /// only that type, so the casts match what was stored.
        /// </summary>
        Form main;
        System.Data.DataTable tabMeterCmdGroup = new System.Data.DataTable();

        /// <summary>
        /// One database helper shared by the read, write and XML export paths; every parameter
        /// lookup goes through its GetTable.
        /// </summary>
        Database.DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private Language lang = new Language();
        /// <summary>
        /// Cleared at the start of each read or write and polled once per step after DoEvents; when
        /// true the loop returns and the finally block still closes the port.
        /// </summary>
        bool stop = false;
        MyDlg dlg = new MyDlg();
        FormatData formatdata = new FormatData();
        /// <summary>
        /// Loaded from Config/MeterKind in sys.cfg and used only to decide whether the
        /// ckCountWay_ZXYG pair is made visible.
        /// </summary>
        private string MeterKind = "";

        #region Xml导出
        /// <summary>
        /// Replaced by a fresh DataSet on every export click, so tables from an earlier export do
        /// not pile up.
        /// </summary>
        System.Data.DataSet dataSet = new System.Data.DataSet();
        #endregion

        /// <summary>
        /// Builds the tree so Load can return before the nodes exist; marked background so it does
        /// not keep the process alive.
        /// </summary>
        System.Threading.Thread LoadTreeThread = null;

        //全局变量，用于记录输入/导出反向的选项 
        int iReverseImport = 0;
        /// <summary>
        /// Together with iReverseImport, the bit masks of ticked tree children: each child adds
        /// 2^n, where n is the number in its tag. Import children therefore use bits 0–3 and Export
        /// children bits 4–7, so the two masks can be added into one byte on write.
        /// </summary>
        int iReverseExport = 0;
        /// <summary>
        /// Set by a read when that direction's nibble is F; SetChecked copies it onto the
        /// direction's root box.
        /// </summary>
        bool bImportALL = false;
        bool bExportAll = false;
        /// <summary>
        /// Import mask value at which all four Import children are ticked; AfterCheck compares
        /// against it to tick or clear the Import root.
        /// </summary>
        int iReverseImportSum = 15;  //0000 1111
        /// <summary>
        /// Export counterpart: tags E04F–E07F give bits 4–7, so 16 + 32 + 64 + 128.
        /// </summary>
        int iReverseExportSum = 240; //1111 0000

        /// <summary>
        /// Hex digits per direction; each digit yields four bits, so the bit arrays hold four
        /// entries per digit.
        /// </summary>
        int iByteForImport = 1;
        int iByteForExport = 1;
        /// <summary>
        /// Filled by a read with one "0" or "1" per bit, index i holding bit i of the nibble, and
        /// consumed by SetChecked.
        /// </summary>
        string[] StrBinImport = null;
        string[] StrBinExport = null;

        /// <summary>
        /// canread and canwrite only set the buttons' initial Enabled state; each click handler
        /// re-enables its own button in its finally block.
        /// </summary>
        public MeterPara(Main_CN8N403 m, bool canread, bool canwrite)
        {
            // Must run before the next lines, which touch the designer-created buttons.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        //作用：让电能表属性下面的子项显示在树形视图中
        private void displayTreeView()
        {
            // Runs on LoadTreeThread, so every change to myTreeView1 goes through Invoke. Invoke
            // waits for the UI thread, which guarantees a root is in the tree before CopySub adds
            // its children.
            foreach (ToolStripMenuItem item in menuStrip1.Items)
            {
                // Disabled menu items are left out; in the designer the -Q1 to -Q4 entries are
                // disabled, so each root gets only its four + entries.
                if (!item.Enabled)
                    continue;
                TreeNode node = new TreeNode(item.Text);
                // The tag carries the direction letter and, for children, the bit number plus an
                // F/T flag. Every handler below parses it, so the menu tags are the source of the
                // bit numbers.
                node.Tag = item.Tag;
                node.Name = item.Name;

                // Translation runs on the loader thread; only the tree insertion is marshalled.
                node.Text = lang.GetLanguage(node.Text);

                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;

                if (this.InvokeRequired) this.Invoke(new MethodInvoker(() =>
                    {
                        myTreeView1.Nodes.Add(node);
                    }));
                else
                    myTreeView1.Nodes.Add(node);

                CopySub(item, node);
            }
            // Nodes[0].TreeView is myTreeView1 itself, so the whole tree is expanded and the
            // children are shown.
            if (this.InvokeRequired) this.Invoke(new MethodInvoker(() =>
                {
                    myTreeView1.Nodes[0].TreeView.ExpandAll();
                }));
            else
                myTreeView1.Nodes[0].TreeView.ExpandAll();
        }

        /// <summary>
        /// Copies one menu item's enabled drop-down entries as child nodes with the same tag and
        /// name and translated text; called per root from displayTreeView on the loader thread.
        /// </summary>
        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            foreach (ToolStripItem sub in item.DropDownItems)
            {
                if (!sub.Enabled)
                    continue;
                TreeNode subnode = new TreeNode(sub.Text);
                subnode.Tag = sub.Tag;
                subnode.Name = sub.Name;

                subnode.Text = lang.GetLanguage(subnode.Text);

                subnode.ImageIndex = 2;
                subnode.SelectedImageIndex = 3;

                if (this.InvokeRequired) this.Invoke(new MethodInvoker(() =>
                    {
                        node.Nodes.Add(subnode);
                    }));
                else
                    node.Nodes.Add(subnode);
            }
        }

        /// <summary>
        /// For a root tag ("I" or "E"), it looks only at the first root of the other direction and
        /// returns false if any of its children is ticked, true otherwise. For a child tag, it
        /// returns the negated Checked of the first child of the other direction whose tag contains
        /// the same number as two digits. It returns false when nothing matches or parsing throws.
        /// </summary>
        private bool CheckValid(TreeNode node)
        {
            int len = node.Tag.ToString().Length;
            string str = node.Tag.ToString();
            int num = 0;
            bool isP = node.Checked;

            if (len == 1)//导入或导出
            {
                try
                {
                    foreach (TreeNode item in this.myTreeView1.Nodes)
                    {
                        if (item.Tag.ToString() == str) continue;

                        foreach (TreeNode b in item.Nodes)//区域及总和
                        {
                            if (b.Checked)
                            {
                                return false;
                            }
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
                // Three-character tags hold one digit and four-character tags two, so "I02F" gives
                // 2.
                if (len == 3)//无总和
                    num = Convert.ToInt16(str.Substring(1, 1));
                else//有总和
                    num = Convert.ToInt16(str.Substring(1, 2));
                try
                {
                    foreach (TreeNode item in this.myTreeView1.Nodes)
                    {
                        if (item.Tag.ToString() == str.Substring(0, 1)) continue;

                        foreach (TreeNode b in item.Nodes)
                        {
                            if (b.Tag.ToString().Contains(num.ToString("d2")))
                            {
                                if (b.Checked)
                                {
                                    return false;
                                }
                                else
                                {
                                    return true;
                                }
                            }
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
            // Checking or unchecking nodes in code raises this event too, but with an Action other
            // than ByMouse or ByKeyboard. Returning here keeps the mask updates below from counting
            // those nodes a second time.
            if (e.Action != TreeViewAction.ByMouse && e.Action != TreeViewAction.ByKeyboard) return;
            //不要把下面几个放到try中，不具有统一性
            string str = "";
            int num;
            int sum = 0;
            int pow = 0;

            // For a root, isImport picks the mask to change; a child decides from the first letter
            // of its own tag further down.
            bool isImport = e.Node.Tag.ToString() == "I";
            try
            {
                if (e.Node.Level == 0)//第一项时,要同时选中或不选中其子项目
                {
                    if (e.Node.Checked)
                    {
                        foreach (TreeNode item in e.Node.Nodes)
                        {
                            // IsVisible is false for a child scrolled out of view or under a
                            // collapsed root, so such children are neither ticked nor counted.
                            if (!item.IsVisible) continue;

                            str = item.Tag.ToString();
                            // A child flagged T already has its bit in the mask, so skipping it
                            // avoids adding 2^n twice. Example: with +Q2 (bit 1) already on,
                            // ticking Import adds 1 + 4 + 8 to the existing 2, giving 15.
                            if (str.Contains("T"))//已选中的部分不重复选择
                            {
                                continue;
                            }
                            if (str.Length == 3)//区域
                                num = Convert.ToInt16(str.Substring(1, 1));
                            else//总和
                                num = Convert.ToInt16(str.Substring(1, 2));
                            // This assignment re-enters AfterCheck, which returns at the Action
                            // test, so the bit is counted only on the next lines.
                            item.Checked = true;
                            if (isImport)
                                iReverseImport += (int)Math.Pow(2, num);
                            else
                                iReverseExport += (int)Math.Pow(2, num);
                            item.Tag = item.Tag.ToString().Replace('F', 'T');
                        }
                        // label1 and label2 are hidden; they show the masks as two hex digits, for
                        // example 15 as "0F" and 240 as "F0".
                        label1.Text = iReverseImport.ToString("X2");
                        label2.Text = iReverseExport.ToString("X2");
                    }
                    else
                    {
                        foreach (TreeNode item in e.Node.Nodes)
                        {
                            if (!item.IsVisible) continue;

                            str = item.Tag.ToString();
                            if (str.Contains("F"))//未选中的部分不重复处理
                            {
                                continue;
                            }
                            if (str.Length == 3)//区域
                                num = Convert.ToInt16(str.Substring(1, 1));
                            else//总和
                                num = Convert.ToInt16(str.Substring(1, 2));
                            item.Checked = false;
                            item.Tag = item.Tag.ToString().Replace('T', 'F');
                        }
                        // The mask is set to 0 outright instead of subtracting each child's bit.
                        if (isImport)
                        {
                            iReverseImport = 0;
                            label1.Text = iReverseImport.ToString("X2");
                        }
                        else
                        {
                            iReverseExport = 0;
                            label2.Text = iReverseExport.ToString("X2");;
                        }
                    }
                }
                else//其子项目时,判断其是否需要把父目录选中
                {
                    str = e.Node.Tag.ToString();
                    if (str.Length == 3)//区域
                        num = Convert.ToInt16(str.Substring(1, 1));
                    else//总和
                        num = Convert.ToInt16(str.Substring(1, 2));
                    //根据导入和导出的不同，计算num的对应值
                    if (str.Substring(0, 1) == "I")
                        sum = iReverseImport;
                    else
                        sum = iReverseExport;

                    // Worked case: clicking Export +Q3 (tag E06F) gives num 6 and pow 64. While
                    // the tag reads F, 64 is added and the tag becomes E06T; clicking again
                    // subtracts 64 and restores F.
                    pow = (int)Math.Pow(2, num);
                    if (str.Contains("F"))
                    {
                        sum += pow;
                        e.Node.Tag = e.Node.Tag.ToString().Replace('F', 'T');
                    }
                    else
                    {
                        sum -= pow;
                        e.Node.Tag = e.Node.Tag.ToString().Replace('T', 'F');
                    }
                    if (str.Substring(0, 1) == "I")
                    {
                        iReverseImport = sum;
                        label1.Text = iReverseImport.ToString("X2");
                    }
                    else
                    {
                        iReverseExport = sum;
                        label2.Text = iReverseExport.ToString("X2");
                    }
                }

                // Sets both parent boxes from their masks. These assignments re-enter the handler
                // but stop at the Action test.
                if (iReverseImport == iReverseImportSum)
                {
                    foreach (TreeNode item in this.myTreeView1.Nodes)
                    {
                        if (item.Tag.ToString() == "I") item.Checked = true;
                    }
                }
                else
                {
                    foreach (TreeNode item in this.myTreeView1.Nodes)
                    {
                        if (item.Tag.ToString() == "I") item.Checked = false;
                    }
                }
                // The Export root is ticked only when the mask is exactly 240, meaning all four
                // Export bits are set.
                if (iReverseExport == iReverseExportSum)
                {
                    foreach (TreeNode item in this.myTreeView1.Nodes)
                    {
                        if (item.Tag.ToString() == "E") item.Checked = true;
                    }
                }
                else
                {
                    foreach (TreeNode item in this.myTreeView1.Nodes)
                    {
                        if (item.Tag.ToString() == "E") item.Checked = false;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Ticks one direction's children from a bit array where str[i] == "1" means bit i of that
        /// direction's nibble. Code-driven Checked changes are ignored by AfterCheck, so this
        /// method adds to the masks itself. Call SetCheckboxFalse first, or bits are counted twice.
        /// </summary>
        private void SetChecked(string[] str, bool bImport = true)
        {
            bool isDown = false;
            double num;
            string xu = "";
            bool isP = bImport ? bImportALL : bExportAll;
            string dir = bImport ? "I" : "E";

            foreach (TreeNode item in this.myTreeView1.Nodes)
            {
                if (item.Tag.ToString().Substring(0, 1) != dir) continue;

                foreach (TreeNode lst in item.Nodes)
                {
                    isDown = false;
                    // Children without a tag are skipped.
                    if (lst.Tag == null) continue;
                    xu = lst.Tag.ToString();

                    int val = 0;
                    if (xu.Length == 4)
                        val = Convert.ToInt32(xu.Substring(1, 2));
                    else
                        if (xu.Length == 3)
                            val = Convert.ToInt32(xu.Substring(1, 1));
                    // Export tags carry bits 4–7, so 4 is removed to get the array index: E06F
                    // gives 2, matching StrBinExport[2]. It is added back before the mask bit is
                    // computed.
                    val = bImport ? val : val - 4;//导出的值减4
                    for (int i = 0; i < str.Length; ++i)
                    {
                        if (isDown)
                        {
                            break;
                        }
                        if (str[i] == "0")
                            continue;
                        // Example: nibble A puts "1" at indexes 1 and 3, so I01F and I03F are
                        // ticked, their tags become T, and iReverseImport gains 2 + 8 = 10.
                        if (val == i)
                        {
                            lst.Checked = true;
                            val = bImport ? val : val + 4;//导出的值加4
                            num = Math.Pow(2, val);
                            if(bImport)
                                iReverseImport += (int)num;
                            else
                                iReverseExport += (int)num;
                            lst.Tag = lst.Tag.ToString().Replace("F", "T");
                            // Once a child matches, the next pass of the inner loop breaks, so a
                            // child is counted at most once.
                            isDown = true;
                            continue;
                        }
                    }
                }
                // The root follows the F flag from the meter reply, not a recount of its children.
                item.Checked = isP;
            }
        }

        /// <summary>
        /// Unticks every root and child, turns ticked child tags back to F, and zeroes both masks,
        /// so a read starts from an empty state.
        /// </summary>
        private void SetCheckboxFalse()
        {
            foreach (TreeNode item in this.myTreeView1.Nodes)
            {
                item.Checked = false;
                foreach (TreeNode lst in item.Nodes)
                {
                    if (!lst.Checked)
                        continue;
                    lst.Checked = false;
                    lst.Tag = lst.Tag.ToString().Replace('T', 'F');
                }
            }
            iReverseExport = 0;
            iReverseImport = 0;
        }

        /// <summary>
        /// The loop reaches only check boxes placed directly in panel3. ckCountWay_WG sits inside
        /// groupBox2, so it is set separately, and the boxes in panel4 are not touched.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
             foreach (System.Windows.Forms.Control c in panel3.Controls)
             {
                 CheckBox ck = c as CheckBox;
                 if (ck != null && ck.Visible)
                     ck.Checked = ckAll.Checked;
             }
            this.ckCountWay_WG.Checked = ckAll.Checked;
        }

        /// <summary>
        /// Order matters: the bit arrays are sized before any read can fill them, GetLocalLanguage
        /// fills the combo lists before indexes are set, and the tree is built last.
        /// </summary>
        private void MeterPara_Load(object sender, EventArgs e)
        {
            // With one hex digit per direction each array holds four entries.
            StrBinImport = new string[4 * iByteForImport];
            StrBinExport = new string[4 * iByteForExport];

            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(iniFile, this);
            this.MeterKind = iniFile.ReadStrValue("Config", "MeterKind", "");

            GetLocalLanguage();
            cbCalcWay.Items.Clear();
            cbCalcWay.Items.Add(lang.GetLanguage("Pre-payment"));
            cbCalcWay.Items.Add(lang.GetLanguage("Post-payment"));
            cbCalcWay.SelectedIndex = 0;
            // The test is case-insensitive, so "plc" in the setting also shows the pair.
            if (MeterKind.ToUpper().Contains("PLC"))
            {
                ckCountWay_ZXYG.Visible = true;
                cbCountWay_ZXYG.Visible = true;
            }
            // Started from Load, when the control's handle exists, so InvokeRequired on the loader
            // thread reports true and the Invoke paths are taken.
            LoadTreeThread = new Thread(displayTreeView);
            LoadTreeThread.IsBackground = true;
            LoadTreeThread.Start();
        }

        /// <summary>
        /// The order of the Items added here is the encoding: read and write use SelectedIndex as
        /// the parameter value, so reordering or inserting entries changes what is sent and how
        /// replies are shown. Items are added without clearing, so a second call would duplicate
        /// them.
        /// </summary>
        private void GetLocalLanguage()//获得当前语言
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
            this.cbDevice.Text = this.lang.GetLanguage("DlmsCmd500054");//Device Address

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

            lbIRE.Text = lang.GetLanguage("IRE"); ;
            lbERE.Text = lang.GetLanguage("ERE"); ;

            ckAesKey.Text = lang.GetLanguage("AES128Key") + "(" + lang.GetLanguage("WriteOnly") + ")";
            lbPwdInfo.Text = lang.GetLanguage("Need16Password");
            ckCalcWay.Text = lang.GetLanguage("DlmsCmd513021");

            this.cbPulse.Text = this.lang.GetLanguage("DlmsCmd500097");
            // Index 0 is Active and 1 Reactive; a read maps a decoded 1 to index 1 and anything
            // else to 0.
            this.cmbPulse.Items.Add(this.lang.GetLanguage("Active"));
            this.cmbPulse.Items.Add(this.lang.GetLanguage("Reactive"));
            this.cmbPulse.SelectedIndex = 0;
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {

        }

        //限制文本框只能录入数字和大写字母
        private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every key is rejected first; only digits, uppercase A–Z and Backspace (char 8) are
            // let through, so lowercase letters cannot be typed.
            e.Handled = true;
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z') || e.KeyChar == (char)8)
                e.Handled = false;
        }

        //作用：抄表
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Port, baud rate, timings, addresses and password come from sys.cfg on every click,
            // with the shown defaults when a key is absent. A non-numeric value makes Convert
            // throw before the port is opened.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COMx = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            uint times = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meter = ini.ReadStrValue("Config", "MeterNo", ""); ;
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pwd = ini.ReadStrValue("Config", "Password", "");
            //打开串口
            protocol.SetCom(COMx, baud);
            // Both addresses are left-padded to two characters, so "5" becomes "05".
            protocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meter);
            protocol.Password = pwd;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = waittime;
            string result = "";
            FormatData fmd = new FormatData();
            try
            {
                // The finally block restores the cursor and button and closes the port on every
                // exit, including handshake failure, the stop return and exceptions.
                this.Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                (main as Main_CN8N403).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref result))
                {
                    (main as Main_CN8N403).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(result));
                    return;
                }
                (main as Main_CN8N403).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string cmd = string.Empty;
                string para = string.Empty;
                // Eight fixed steps, one per parameter; each case either skips an unticked step or
                // sets the command ID for the table lookup. The same index selects the decoding in
                // the second switch, so both switches must stay aligned.
                for (int i = 0; i < 8; ++i)
                {
                    // Lets the UI repaint and handle clicks between the blocking meter exchanges,
                    // which all run on the UI thread.
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;
                    int id = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked) continue;
                            id = 500000;
                            (main as Main_CN8N403).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            break;
                        case 1:
                            if (!ckCountWay_ZXYG.Checked) continue;
                            id = 500063;
                            (main as Main_CN8N403).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                            break;
                        case 2:
                            if (!ckCountWay_DL.Checked) continue;
                            id = 500064;
                            (main as Main_CN8N403).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            break;
                        case 3:
                            if (!ckCountWay_WG.Checked) continue;
                            id = 500065;
                            (main as Main_CN8N403).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            break;
                        case 4:
                            if (!ckDigiNums.Checked) continue;
                            id = 500015;
                            (main as Main_CN8N403).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            break;
                        case 5:
                            if (!ckCalcWay.Checked) continue;
                            id = 513021;
                            (main as Main_CN8N403).WriteLogInRichedit(Color.Black, ckCalcWay.Text + "......");
                            break;
                        case 6:
                            if (!cbPulse.Checked) continue;
                            id = 500197;
                            (main as Main_CN8N403).WriteLogInRichedit(Color.Black, cbPulse.Text + "......");
                            break;
                        case 7:
                            if (!this.cbDevice.Checked) continue;
                            id = 500054;
                            (main as Main_CN8N403).WriteLogInRichedit(Color.Black, this.cbDevice.Text + "......");
                            break;
                    }
                    cmd = "Select * From Command_DLMS Where CmdID={0}";
                    cmd = string.Format(cmd, id);
                    System.Data.DataTable dt = database.GetTable(cmd);
                    // A command ID missing from Command_DLMS is skipped after its progress text
                    // has already been logged.
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }
                    string unit = ""; //unit的值用在时间日期等
                    int scaler = 0; //数据结果是不是需要*1000之类的小数计算
                    // The dotted OBIS code becomes hex, two digits per part: "1.0.1.8.0.255" gives
                    // "0100010800FF". A part above 255 makes Convert.ToByte throw.
                    cmd = dt.Rows[0]["Obis"].ToString();
                    int cmdid = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
                    string[] ss = cmd.Split('.');
                    cmd = "";
                    for (int j = 0; j < ss.Length; ++j)
                        cmd += Convert.ToByte(ss[j]).ToString("X2");
                    // Class ID, OBIS hex and attribute concatenated form the request string passed
                    // to the protocol.
                    para = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();
                    scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
                    unit = dt.Rows[0]["DataUnits"].ToString();
                    string wclassid = dt.Rows[0]["ClassID"].ToString();
                    // In DLMS classes 3 and 4, attribute 2 is the value and attribute 3 its scaler
                    // and unit. Attribute 3 is therefore read first and overrides the table's
                    // scaler and unit, which GetDetailData_DLMS returns as "scaler,unitcode".
                    if ((wclassid == "0003" || wclassid == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string wcmd = dt.Rows[0]["ClassID"].ToString() + cmd + "0300";
                        protocol.MeterCmd = wcmd;
                        cmd = protocol.Read();
                        if (cmd == "" || cmd == null)
                        {
                            (main as Main_CN8N403).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        cmd = fmd.GetDetailData_DLMS(cmd);
                        string[] sp = cmd.Split(',');
                        scaler = Convert.ToInt16(sp[0]);
                        unit = fmd.GetDlmsUnit(Convert.ToByte(sp[1]));
                    }
                    protocol.MeterCmd = para;
                    cmd = protocol.Read();
                    // A failed read is logged and the loop moves to the next step, leaving that
                    // control unchanged.
                    if (cmd == "" || cmd == null)
                    {
                        (main as Main_CN8N403).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else
                        (main as Main_CN8N403).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    string wc = string.Empty;
                    // Cases 1, 2 and 4 take the fourth reply character as a decimal digit and use
                    // it as the combo index. A digit outside the list, or a hex letter, throws and
                    // ends the read through the finally block.
                    switch (i)
                    {
                        case 0:
                            txtMeterNo.Text = fmd.GetDetailDataWithScalerAndUnit(cmdid, cmd, scaler, unit);
                            break;
                        case 1:
                            cbCountWay_ZXYG.SelectedIndex = Convert.ToInt16(cmd.Substring(3, 1));
                            break;
                        case 2:
                            cbCountWay_DL.SelectedIndex = Convert.ToInt16(cmd.Substring(3, 1));
                            break;
                        case 3:
                            // The third reply character is the Export nibble and the fourth the
                            // Import nibble. Example: "5" and "A" give "0101" and "1010". After
                            // reversal, Export +Q1 and +Q3 and Import +Q2 and +Q4 are ticked, so
                            // the masks become 80 and 10, and a later write sends back 90 (0x5A).
                            wc = cmd.Substring(2, 1);
                            string wc1 = cmd.Substring(3, 1);
                            if (wc1.ToUpper() == "F") bImportALL = true;
                            else bImportALL = false;
                            if (wc.ToUpper() == "F") bExportAll = true;
                            else bExportAll = false;
                            // Base-2 conversion, padded so a small nibble such as 1 becomes
                            // "0001".
                            wc = Convert.ToString(Convert.ToInt32(wc, 16), 2).PadLeft(4 * iByteForExport, '0');
                            wc1 = Convert.ToString(Convert.ToInt32(wc1, 16), 2).PadLeft(4 * iByteForImport, '0');
                            if (iByteForImport == iByteForExport)
                            {
                                // Digits are stored in reverse so index b holds bit b: the
                                // leftmost binary digit, bit 3, lands at index 3.
                                for (int a = 0, b = 4 * iByteForImport - 1; a < 4 * iByteForImport; a++, b--)
                                {
                                    StrBinExport[b] = wc.Substring(a, 1);
                                    StrBinImport[b] = wc1.Substring(a, 1);
                                }
                            }
                            else
                            {
                                for (int a = 0, b = 4 * iByteForImport - 1; a < 4 * iByteForImport; a++, b--)
                                {
                                    StrBinImport[b] = wc1.Substring(a, 1);
                                }
                                for (int a = 0, b = 4 * iByteForExport - 1; a < 4 * iByteForExport; a++, b--)
                                {
                                    StrBinExport[b] = wc.Substring(a, 1);
                                }
                            }
                            // Order matters: the reset zeroes the masks and tags before SetChecked
                            // adds bits, so repeated reads do not double them.
                            SetCheckboxFalse();
                            SetChecked(StrBinExport, false);
                            SetChecked(StrBinImport);
                            break;
                        case 4:
                            // Indexes 0–3 map to the items "8+0" through "5+3".
                            cbDigiNums.SelectedIndex = Convert.ToInt16(cmd.Substring(3, 1));
                            break;
                        case 5:
                            cmd = fmd.GetDetailDataWithScalerAndUnit(cmdid, cmd, scaler, "");
                            // 0x55 selects index 0 and any other byte index 1, matching the
                            // 0x55/0xAA the write sends for the same indexes.
                            if (Convert.ToByte(cmd) == 0x55) cbCalcWay.SelectedIndex = 0;
                            else cbCalcWay.SelectedIndex = 1;
                            break;
                        case 6:
                            cmd = fmd.GetDetailDataWithScalerAndUnit(cmdid, cmd, scaler, "");
                            if (Convert.ToByte(cmd) == 1) this.cmbPulse.SelectedIndex = 1;
                            else this.cmbPulse.SelectedIndex = 0;
                            break;
                        case 7:
                            // The hex after the first two reply characters becomes the address;
                            // NumericUpDown throws if it falls outside 16–16381.
                            this.nudDevice.Value = Convert.ToInt32(cmd.Substring(2), 16);
                            break;
                    }
                }
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        //作用：写表
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // The key length is checked before sys.cfg is read or the port opened, so a wrong
            // length costs no meter session.
            if (ckAesKey.Checked)
            {
                if (txtAesKey.Text.Length != 16)
                {
                    dlg.ErrorDlg(lang.GetLanguage("Need16Password"));
                    return;
                }
            }
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";

            string COMx = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

            uint times = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meter = ini.ReadStrValue("Config", "MeterNo", ""); ;
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string pwd = ini.ReadStrValue("Config", "Password", "");
            //打开串口
            protocol.SetCom(COMx, baud);
            protocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meter);
            protocol.Password = pwd;
            protocol.HLSkey = null;
            protocol.SleeppingTime = sleep;
            protocol.WaittingTime = waittime;
            string result = "";
            FormatData fmd = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                (main as Main_CN8N403).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref result))
                {
                    (main as Main_CN8N403).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(result));
                    return;
                }
                (main as Main_CN8N403).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string cmd = string.Empty;
                string para = string.Empty;
                string value = string.Empty;
                // Nine steps: step 5 sends the AES key, so from 5 on the indexes differ from the
                // read loop's (calc way 6, pulse 7, device address 8).
                for (int i = 0; i < 9; ++i)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;
                    int id = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckMeterNumber.Checked) continue;
                            id = 500000;
                            (main as Main_CN8N403).WriteLogInRichedit(Color.Black, ckMeterNumber.Text + "......");
                            value = fmd.AscToStrHex(txtMeterNo.Text);
                            break;
                        case 1:
                            if (!ckCountWay_ZXYG.Checked) continue;
                            id = 500063;
                            (main as Main_CN8N403).WriteLogInRichedit(Color.Black, ckCountWay_ZXYG.Text + "......");
                            value = cbCountWay_ZXYG.SelectedIndex.ToString();
                            break;
                        case 2:
                            if (!ckCountWay_DL.Checked) continue;
                            id = 500064;
                            (main as Main_CN8N403).WriteLogInRichedit(Color.Black, ckCountWay_DL.Text + "......");
                            value = cbCountWay_DL.SelectedIndex.ToString();
                            break;
                        case 3:
                            if (!ckCountWay_WG.Checked) continue;
                            id = 500065;
                            (main as Main_CN8N403).WriteLogInRichedit(Color.Black, ckCountWay_WG.Text + "......");
                            // Import occupies bits 0–3 and Export bits 4–7, so adding the masks
                            // never carries and the sum is at most 255. Example: 80 + 10 sends
                            // "90".
                            value = (iReverseExport + iReverseImport).ToString();
                            break;
                        case 4:
                            if (!ckDigiNums.Checked) continue;
                            id = 500015;
                            (main as Main_CN8N403).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            value = cbDigiNums.SelectedIndex.ToString();
                            break;
                        case 5:
                            if (!ckAesKey.Checked) continue;
                            id = 512007;
                            (main as Main_CN8N403).WriteLogInRichedit(Color.Black, ckAesKey.Text + "......");
                            value = formatdata.AscToStrHex(txtAesKey.Text);
                            break;
                        case 6:
                            if (!ckCalcWay.Checked) continue;
                            id = 513021;
                            (main as Main_CN8N403).WriteLogInRichedit(Color.Black, ckCalcWay.Text + "......");
                            // Passed as decimal text, so 0x55 becomes "85" and 0xAA "170";
                            // PackDlmsFormatData then packs it by the table's data type.
                            if (cbCalcWay.SelectedIndex == 0) value = 0x55.ToString();
                            else value = 0xAA.ToString();
                            break;
                        case 7:
                            if (!cbPulse.Checked) continue;
                            id = 500197;
                            (main as Main_CN8N403).WriteLogInRichedit(Color.Black, cbPulse.Text + "......");
                            value = this.cmbPulse.SelectedIndex.ToString();
                            break;
                        case 8:
                            if (!this.cbDevice.Checked) continue;
                            id = 500054;
                            (main as Main_CN8N403).WriteLogInRichedit(Color.Black, this.cbDevice.Text + "......");
                            // The address goes as decimal text, for example "1250".
                            value = nudDevice.Value.ToString();
                            break;
                    }
                    cmd = "Select * From Command_DLMS Where CmdID={0}";
                    cmd = string.Format(cmd, id);
                    System.Data.DataTable dt = database.GetTable(cmd);
                    if (dt.Rows.Count == 0)
                    {
                        continue;
                    }
                    // The DataType and Write_YN columns decide how the value is packed and what
                    // WriteOrAction the protocol uses.
                    int type = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
                    cmd = dt.Rows[0]["Obis"].ToString();
                    string[] ss = cmd.Split('.');
                    cmd = "";
                    for (int j = 0; j < ss.Length; ++j)
                        cmd += Convert.ToByte(ss[j]).ToString("X2");
                    para = dt.Rows[0]["ClassID"].ToString() + cmd + dt.Rows[0]["Attribute"].ToString();

                    protocol.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = para;
                    protocol.WriteData = formatdata.PackDlmsFormatData(value, type);
                    bool ret = protocol.Write();
                    // A failed write is logged and the loop continues with the next ticked
                    // parameter.
                    if (ret == false)
                    {
                        (main as Main_CN8N403).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    }
                    else
                        (main as Main_CN8N403).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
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
        /// Moves every non-digit to the front in uppercase and left-pads the digits with zeros to
        /// MaxLength (13). Example: "AB123" becomes "AB" plus "123" padded to 11, giving
        /// "AB00000000123". Setting Text fires TextChanged, which recomputes the device address.
        /// </summary>
        private void txtMeterNo_Leave(object sender, EventArgs e)
        {
            //自动变成大写
            string str = System.Text.RegularExpressions.Regex.Replace(txtMeterNo.Text, "\\d", "");
            string num = System.Text.RegularExpressions.Regex.Replace(txtMeterNo.Text, "[^\\d]*", "");

            string ret = str.ToUpper() + num.PadLeft(txtMeterNo.MaxLength - str.Length, '0');
            txtMeterNo.Text = ret;
        }

        /// <summary>
        /// Derives a device address from the last four ASCII digits of the meter number plus 16,
        /// wrapped by the maximum 16381. Example: digits ending "1234" give 1250. Four digits give
        /// at most 9999 + 16 = 10015, so the result stays within 16–16381. With no digits,
        /// Decimal.Parse("") throws and the catch uses 16381.
        /// </summary>
        private void TxtMeterNo_TextChanged(object sender, EventArgs e)
        {
            string no = txtMeterNo.Text.Trim();
            string str = string.Empty;
            foreach (char ch in no)
            {
                if (Convert.ToInt32(ch) >= 48 && Convert.ToInt32(ch) <= 57)
                {
                    str += ch.ToString();
                }
            }
            if (str.Length > 4) str = str.Substring(str.Length - 4);
            try
            {
                nudDevice.Value = (Decimal.Parse(str) + new Decimal(16)) % nudDevice.Maximum;
            }
            catch
            {
                nudDevice.Value = nudDevice.Maximum;
            }
            if (nudDevice.Value == 0m) nudDevice.Value = nudDevice.Maximum;
        }

        #region Xml 导出		
        /// <summary>
        /// Copies Command_DLMS and Command_DLMS_Event into a DataSet named TableList and writes it
        /// to 123.xml in the startup folder. Errors while building the text are swallowed inside
        /// LoadDataSetToXML, so the message box shows only exceptions raised before its try, such
        /// as the file failing to open.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            dataSet = new System.Data.DataSet();
            dataSet.DataSetName = "TableList";
            NormalDataIntoLoadSet("Select * From Command_DLMS", "DLMS");
            NormalDataIntoLoadSet("Select * From Command_DLMS_Event", "DLMS_Event");
            try
            {
                LoadDataSetToXML(this.dataSet, Application.StartupPath + "/123.xml");
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("导出错误: " + ex.Message);
            }
        }

        private void NormalDataIntoLoadSet(string sql, string tableName)
        {
            System.Data.DataTable dt = database.GetTable(sql);
            //取出dt的结构
            System.Data.DataTable tableNew = dt.Clone();
            // The new name becomes the XML element name and must be unique in dataSet, or
            // Tables.Add throws.
            tableNew.TableName = tableName;
            //取出原datatable中的信息插入到新的tableNew中
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                tableNew.Rows.Add(dr.ItemArray);
            }
            dataSet.Tables.Add(tableNew);
        }

        public static void LoadDataSetToXML(System.Data.DataSet dataSet, string PathFile)
        {
            System.Text.StringBuilder strXml = new System.Text.StringBuilder();
            // FileMode.Create overwrites an existing file; the stream is opened before the try, so
            // an open failure reaches the caller.
            System.IO.FileStream fs = new System.IO.FileStream(PathFile, System.IO.FileMode.Create);
            System.IO.StreamWriter m_streamWriter = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8);
            try
            {
                strXml.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\r\n");
                // The TableList name, set by button1_Click, places every table under one root
                // element.
                if (dataSet.DataSetName == "TableList")
                {
                    strXml.Append("<TableList>\r\n");
                    foreach (System.Data.DataTable dt in dataSet.Tables)
                    {
                        strXml.Append(DataTableToXml(dt) + "\r\n");
                    }
                    strXml.Append("</TableList>\r\n");
                }
                else
                {
                    strXml.Append("<" + dataSet.Tables[0].TableName + ">");
                    DataTableToXml(dataSet.Tables[0]);
                    strXml.Append("</" + dataSet.Tables[0].TableName + ">");
                }
                // The whole text is built in memory and written in one call; the finally block
                // closes writer and stream on every path.
                m_streamWriter.Write(strXml.ToString());
                m_streamWriter.Flush();
                return;
            }
            catch (System.Exception)
            {
            }
            finally
            {
                m_streamWriter.Close();
                fs.Close();
            }
        }

        /// <summary>
        /// Writes one element named after the table, one RecordList per row and one element per
        /// column. Empty or DBNull values, whose ToString is empty, become self-closing elements: a
        /// row with Obis "1.0.1.8.0.255" and no DataUnits gives
        /// &lt;Obis&gt;1.0.1.8.0.255&lt;/Obis&gt; and &lt;DataUnits/&gt;.
        /// </summary>
        public static string DataTableToXml(System.Data.DataTable dt)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("<" + dt.TableName + ">\r\n");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<RecordList>\r\n");
                for (int j = 0; j < dt.Columns.Count; j++)
                    if (!string.IsNullOrEmpty(dt.Rows[i][j].ToString()))
                        sb.Append("<" + dt.Columns[j].ColumnName + ">" + (dt.Rows[i][j]?.ToString()) + "</"
                            + dt.Columns[j].ColumnName + ">\r\n");
                    else
                        sb.Append("<" + dt.Columns[j].ColumnName + "/>\r\n");
                sb.Append("</RecordList>\r\n");
            }
            sb.Append("</" + dt.TableName + ">\r\n");
            return sb.ToString();
        }

        #endregion
    }
}
