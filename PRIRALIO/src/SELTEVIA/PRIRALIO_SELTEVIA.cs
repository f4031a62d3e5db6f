/*
 * Hosts the meter's screens. The constructor reads fonts, language text and the meter kind from
 * sys.cfg, and on load the hidden menu is copied into a tree. Selecting a sub-node passes its Tag
 * to LoadMdiForm. After the USB key check, it either brings back a screen already in pnMain or has
 * ShowChildForm look up the user's read and write rights and create the screen. Screens write
 * their progress into the log pane through WriteLogInRichedit.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRALIO.SELTEVIA
{
    /// <summary>
    /// Main window of the SKAT 115E STIROD meter (kind SELTEVIA): the tree of this folder's
    /// screens, the screen pane and the log pane, on the template of Main_CN8N403.
    /// </summary>
    public partial class PRIRALIO_SELTEVIA : Form
    {
        Language lang = new Language();
        IniFiles.IniFiles file = new IniFiles.IniFiles();
        /// <summary>
        /// Meter kind exactly as stored in sys.cfg; MeterDesc falls back to it when no description
        /// is set.
        /// </summary>
        private string MeterOriginal = "";
        private string MeterDesc = "";

        public PRIRALIO_SELTEVIA()
        {
            // InitializeComponent must run first, since FontSettings and GetLocalLanguage set
            // properties on the designer's controls.
            InitializeComponent();
            file.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettings(file);
            GetLocalLanguage();
            // The raw kind is kept for the rights query; the description is the title.
            MeterOriginal = file.ReadStrValue("Config", "MeterKind", "");
            MeterDesc = file.ReadStrValue("Config", "MeterDesc", MeterOriginal);
        }

        private void FontSettings(IniFiles.IniFiles file)
        {
            string menufontname = file.ReadStrValue("Config", "MenuFont", "Arial");
            string surfacefontname = file.ReadStrValue("Config", "SurfaceFont", "Arial");
            float menufontsize;
            float surfacefontsize;
            // If either size fails to parse, both fall back, to 13 and 9 points.
            try
            {
                menufontsize = float.Parse(file.ReadStrValue("Config", "MenuFontSize", "12.75"));
                surfacefontsize = float.Parse(file.ReadStrValue("Config", "SurfaceFontSize", "9"));
            }
            catch
            {
                menufontsize = 13f;
                surfacefontsize = 9f;
            }
            this.Font = new Font(surfacefontname, surfacefontsize);
            treeView1.Font = new Font(menufontname, menufontsize);
            // Gives the log pane's top panel room for twice the Clear button's height.
            splitContainer3.SplitterDistance = btnClear.Height * 2;
        }

        /// <summary>
        /// Each new screen fills pnMain and sits on top of those already added, which stay in
        /// pnMain; the title becomes the meter description, a dash and the screen's Text.
        /// </summary>
        private void Show(Control form)
        {
            if (form == null)
                return;
            form.Dock = DockStyle.Fill;
            pnMain.Controls.Add(form);
            form.Show();
            form.BringToFront();
            this.Text = MeterDesc + " - " + form.Text;
        }

        private void ShowChildForm(string name)
        {
            bool CanRead = false;
            bool CanWrite = false;
            // Levels above admin get both rights without a query; every other level gets what
            // ArtRightList holds for that level, this menu name and the raw meter kind, with
            // single quotes doubled inside the literals.
            if (Login.flag > Login.UserLevel.admin)
            {
                CanRead = true;
                CanWrite = true;
            }
            else
            {
                string sql = "Select * From ArtRightList Where ArtRightCode={0} and MenuName='{1}' and MeterType='{2}' ";
                sql = string.Format(sql, Login.flag, (name ?? "").Replace("'", "''"), (MeterOriginal ?? "").Replace("'", "''"));
                Database.DatabaseTool db = new Database.DatabaseTool(DatabaseFunc.Kind);
                DataTable dt = db.GetTable(sql);
                // With no row both rights stay false; with several rows only the first counts. The
                // cells are converted from text, so they must hold Boolean strings such as True or
                // False.
                if (dt.Rows.Count > 0)
                {
                    CanRead = Convert.ToBoolean(dt.Rows[0]["CanRead"].ToString());
                    CanWrite = Convert.ToBoolean(dt.Rows[0]["CanWrite"].ToString());
                }
            }
            // Read-only screens get only CanRead, firmware screens only CanWrite, the rest both; a
            // name not listed here shows nothing.
            switch (name)
            {
                case "ReadDemand":
                    Show(new ReadDemand(this, CanRead));
                    break;
                case "BillingData":
                    Show(new BillingData(this, CanRead));
                    break;
                case "ReadInstantaneousData":
                    Show(new ReadInstantaneousData(this, CanRead));
                    break;
                case "ReadLoadProfile_MD":
                    Show(new ReadLoadProfile_MD(this, CanRead));
                    break;
                case "ReadLoadProfile_Instant":
                    Show(new ReadLoadProfile_Instant(this, CanRead));
                    break;
                case "OtherEventData":
                    Show(new OtherEventData(this, CanRead, CanWrite));
                    break;
                case "MeterPara":
                    Show(new MeterPara(this, CanRead, CanWrite));
                    break;
                case "FirmwareUpgrade":
                    Show(new FirmwareUpgrade(this, CanWrite));
                    break;
                case "FirmwareUpgradePatch":
                    Show(new FirmwareUpgradePatch(this, CanWrite));
                    break;
            }
        }

        private void GetLocalLanguage()
        {
            // These texts label menuStrip2's items, which CopyMenuToTree later copies, so they
            // must be set before the form loads.
            menu_MeterState.Text = lang.GetLanguage("MeterState");
            menu_MeterParameter.Text = lang.GetLanguage("MeterParameter");
            menu_ReadDemand.Text = lang.GetLanguage("ReadCurrentDemand");
            menu_BillingData.Text = lang.GetLanguage("BillingData");
            menu_ReadInstantaneousData.Text = lang.GetLanguage("ReadInstantaneousData");
            menu_ReadLoadProfile_MD.Text = lang.GetLanguage("ReadLoadProfile_MD");
            menu_ReadLoadProfile_Instant.Text = lang.GetLanguage("ReadLoadProfile_Instant");
            menu_OtherEventData.Text = lang.GetLanguage("OtherEvent");
            menu_MeterPara.Text = lang.GetLanguage("BasicParameter");
            menu_FirmwareUpgrate.Text = lang.GetLanguage("FirmwareUpgrade");
            menu_FirmwareUpgradePatch.Text = lang.GetLanguage("FirmwareUpgradePatch");
            btnClear.Text = lang.GetLanguage("Clear");
        }

        private void LoadMdiForm(string ChildrenFormName)
        {
            // Without the USB key no screen is opened or shown again.
            if (!UsbKey.CheckUsbKey()) return;

            // Reread on every selection, so a description changed in sys.cfg reaches the title the
            // next time a screen is picked.
            MeterDesc = file.ReadStrValue("Config", "MeterDesc", MeterOriginal);
            // A screen already made is found again by its Name, which equals its tree Tag.
            if (this.pnMain.Controls.ContainsKey(ChildrenFormName))
            {
                Control ctrl = this.pnMain.Controls[ChildrenFormName];
                ctrl.Dock = DockStyle.Fill;
                ctrl.Visible = true;
                ctrl.BringToFront();
                this.Text = MeterDesc + " - " + ctrl.Text;
            }
            else
            {
                ShowChildForm(ChildrenFormName);
            }
        }

        private void Main_Load(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;
            this.Text = MeterDesc;
            CopyMenuToTree(menuStrip2, treeView1);
        }

        private void CopyMenuToTree(MenuStrip menu, TreeView tree)
        {
            // The hidden menuStrip2 becomes the tree, one level deep.
            foreach (ToolStripMenuItem item in menu.Items)
            {
                TreeNode node = new TreeNode(item.Text);
                node.Tag = item.Tag;
                node.Name = item.Name;
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
                tree.Nodes.Add(node);
                CopySub(item, node);
            }
            // Expands through the first node's TreeView, so menuStrip2 needs at least one
            // top-level item.
            treeView1.Nodes[0].TreeView.ExpandAll();
        }

        private void CopySub(ToolStripMenuItem item, TreeNode node)
        {
            foreach (ToolStripItem it in item.DropDownItems)
            {
                // Disabled sub-items get no node, so their screens cannot be reached from the
                // tree.
                if (it.Enabled == false) continue;
                TreeNode nd = new TreeNode(it.Text);
                nd.Tag = it.Tag;
                nd.Name = it.Name;
                nd.ImageIndex = 2;
                nd.SelectedImageIndex = 3;
                node.Nodes.Add(nd);
            }
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Top-level nodes only group screens; sub-nodes need a Tag, whose text names the
            // screen.
            if (e.Node.Level == 0)
                return;
            LoadMdiForm(e.Node.Tag.ToString());
        }

        public void WriteLogInRichedit(Color color, string s)
        {
            // The colour applies to all text appended below, timestamp included.
            richTextBox.SelectionColor = color;
            // Lines containing the localized handshake text start a new entry headed by the date
            // as dd/MM/yyyy, its escaped slashes staying slashes under any culture, and the time
            // as HH:mm:ss.
            if (s.IndexOf(lang.GetLanguage("ShakeHand")) != -1)
            {
                // A handshake starts a new line headed by the date and time.
                string time = "\r" + DateTime.Now.ToString("dd\\/MM\\/yyyy") + " " + DateTime.Now.ToString("HH:mm:ss");
                if (richTextBox.Lines.Length == 0)
                    time = time.Replace("\r", "");
                richTextBox.AppendText(time);
            }
            richTextBox.AppendText(s);
            // Moves the caret to the end, scrolls to it and repaints at once, so each message
            // shows while the calling screen is still working.
            richTextBox.Select(richTextBox.Text.Length, 0);
            richTextBox.ScrollToCaret();
            richTextBox.Refresh();
        }

        private void PRIRALIO_SELTEVIA_SizeChanged(object sender, EventArgs e)
        {
            // Moving the splitter one pixel and back keeps its position but makes splitContainer2
            // lay out its panels again for the new size.
            int distance = splitContainer2.SplitterDistance;
            splitContainer2.SplitterDistance = distance - 1;
            splitContainer2.SplitterDistance = distance;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clearing leaves no lines, so the next handshake entry again starts without a leading
            // return.
            richTextBox.Text = string.Empty;
        }
    }
}
