/*
 * Builds the main window for one meter kind. Settings come from sys.cfg, the hidden menuStrip2 is
 * translated and then copied into a two-level tree, and each child node's Tag selects a screen.
 * Selecting a node needs a valid USB key. The window then either raises a screen already held in
 * pnMain or queries ArtRightList for the user's rights and builds a new one. WriteLogInRichedit is
 * the public entry through which screens log to the right-hand pane. A resize handler makes
 * splitContainer2 lay out its panels again.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRALIO.CN8N503
{
    /// <summary>
    /// Main window of the SKAT 315E TIRP meter (kind CN8N503), made after Main_CN8N403: the hidden
    /// menuStrip2 is copied into the tree, and each tree node opens the screen its Tag names.
    /// </summary>
    public partial class Main_CN8N503 : Form
    {
        Language lang = new Language();
        /// <summary>
        /// Its file name is set in the constructor, and every setting is read from the "Config"
        /// section.
        /// </summary>
        IniFiles.IniFiles file = new IniFiles.IniFiles();
        /// <summary>
        /// The raw meter kind is used unaltered as MeterType in the rights query.
        /// </summary>
        private string MeterOriginal = "";
        /// <summary>
        /// Falls back to MeterOriginal when MeterDesc is absent from the file, and is read again on
        /// each node selection.
        /// </summary>
        private string MeterDesc = "";

        public Main_CN8N503()
        {
            // The calls that follow use controls created here, so this must come first.
            InitializeComponent();
            file.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettings(file);
            GetLocalLanguage();
            // Read after the menu is localized but before Load, so the title is ready when
            // Main_Load sets it.
            MeterOriginal = file.ReadStrValue("Config", "MeterKind", "");
            MeterDesc = file.ReadStrValue("Config", "MeterDesc", MeterOriginal);
        }

        private void FontSettings(IniFiles.IniFiles file)
        {
            string menufontname = file.ReadStrValue("Config", "MenuFont", "Arial");
            string surfacefontname = file.ReadStrValue("Config", "SurfaceFont", "Arial");
            float menufontsize;
            float surfacefontsize;
            // Parsing follows the current culture. An unparsable menu size, including "12.75"
            // where the decimal separator is a comma, falls back to 13.
            if (!float.TryParse(file.ReadStrValue("Config", "MenuFontSize", "12.75"), out menufontsize)) menufontsize = 13f;
            if (!float.TryParse(file.ReadStrValue("Config", "SurfaceFontSize", "9"), out surfacefontsize)) surfacefontsize = 9f;
            this.Font = new Font(surfacefontname, surfacefontsize);
            treeView1.Font = new Font(menufontname, menufontsize);
            // Makes the log pane's top panel twice the Clear button's height; the designer's
            // 39-pixel button gives 78, above Panel1MinSize of 52.
            splitContainer3.SplitterDistance = btnClear.Height*2;
        }

        /// <summary>
        /// A null screen is ignored. Otherwise the screen fills pnMain, sits on top of earlier
        /// screens and its Text is added to the title.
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
            // Users above admin skip the lookup and get both rights.
            if (Login.flag > Login.UserLevel.admin)
            {
                CanRead=true;
                CanWrite=true;
            }
            else
            {
                string sql = "Select * From ArtRightList Where ArtRightCode={0} and MenuName='{1}' and MeterType='{2}' ";
                // Single quotes in the tag and meter kind are doubled so each value stays inside
                // its quoted literal.
                sql = string.Format(sql,Login.flag, (name ?? "").Replace("'", "''"), (MeterOriginal ?? "").Replace("'", "''"));
                Database.DatabaseTool db = new Database.DatabaseTool(DatabaseFunc.Kind);
                DataTable dt = db.GetTable(sql);
                // Only the first matching row is read; with none, both rights stay false and the
                // screen still opens.
                if (dt.Rows.Count > 0)
                {
                    // The stored values must read as "True" or "False", or Convert.ToBoolean
                    // throws FormatException.
                    CanRead = Convert.ToBoolean(dt.Rows[0]["CanRead"].ToString());
                    CanWrite = Convert.ToBoolean(dt.Rows[0]["CanWrite"].ToString());
                }
            }
            // Tags with no case, including group Tags such as "0", build nothing.
            switch (name)
            {
                case "ReadMeterInfo":
                    {
                        ReadMeterInfo form = new ReadMeterInfo(this,CanRead);
                        Show(form);
                        break;
                    }
                case "ReadDemand":
                    {
                        ReadDemand form = new ReadDemand(this,CanRead);
                        Show(form);
                        break;
                    }
                case "BillingData":
                    {
                        BillingData form = new BillingData(this,CanRead);
                        Show(form);
                        break;
                    }
                case "ReadInstantaneousData":
                    {
                        ReadInstantaneousData form = new ReadInstantaneousData(this,CanRead);
                        Show(form);
                        break;
                    }
                case "ReadLoadProfile_MD":
                    {
                        ReadLoadProfile_MD form = new ReadLoadProfile_MD(this,CanRead);
                        Show(form);
                        break;
                    }
                case "ReadLoadProfile_Instant":
                    {
                        ReadLoadProfile_Instant form = new ReadLoadProfile_Instant(this,CanRead);
                        Show(form);
                        break;
                    }
                case "CurAndVolEventData":
                    {
                        CurAndVolEventData form = new CurAndVolEventData(this,CanRead,CanWrite);
                        Show(form);
                        break;
                    }
                case "OtherEventData":
                    {
                        OtherEventData form = new OtherEventData(this,CanRead,CanWrite);
                        Show(form);
                        break;
                    }
                case "MeterPara":
                    {
                        MeterPara form = new MeterPara(this,CanRead,CanWrite);
                        Show(form);
                        break;
                    }
                case "CTPT":
                    {
                        CTPT form = new CTPT(this,CanRead,CanWrite);
                        Show(form);
                        break;
                    }
                case "EventParameter":
                    {
                        EventParameter form = new EventParameter(this,CanRead,CanWrite);
                        Show(form);
                        break;
                    }
                case "FirmwareUpgrade":
                    {
                        // Both firmware screens receive only the write flag.
                        FirmwareUpgrade form = new FirmwareUpgrade(this,CanWrite);
                        Show(form);
                        break;
                    }
                case "FirmwareUpgradePatch":
                    {
                        FirmwareUpgradePatch form = new FirmwareUpgradePatch(this,CanWrite);
                        Show(form);
                        break;
                    }
            }
        }

        private void GetLocalLanguage()
        {
            // Texts come from resource keys that sometimes differ from the item name, such as
            // "OtherEvent" for menu_OtherEventData.
            menu_MeterState.Text = lang.GetLanguage("MeterState");
            menu_MeterParameter.Text = lang.GetLanguage("MeterParameter");
            menu_ReadMeterInfo.Text = lang.GetLanguage("ReadMeterInfo");
            menu_ReadDemand.Text = lang.GetLanguage("ReadCurrentDemand");
            menu_BillingData.Text = lang.GetLanguage("BillingData");
            menu_ReadInstantaneousData.Text = lang.GetLanguage("ReadInstantaneousData");
            menu_ReadLoadProfile_MD.Text = lang.GetLanguage("ReadLoadProfile_MD");
            menu_ReadLoadProfile_Instant.Text = lang.GetLanguage("ReadLoadProfile_Instant");
            menu_CurAndVolEventData.Text = lang.GetLanguage("CurAndVolEventData");
            menu_OtherEventData.Text = lang.GetLanguage("OtherEvent");
            menu_MeterPara.Text = lang.GetLanguage("BasicParameter");
            menu_CTPT.Text = lang.GetLanguage("CTPT");
            menu_EventParameter.Text = lang.GetLanguage("EventParameter");
            menu_FirmwareUpgrade.Text = lang.GetLanguage("FirmwareUpgrade");
            menu_FirmwareUpgradePatch.Text = lang.GetLanguage("FirmwareUpgradePatch");
            btnClear.Text = lang.GetLanguage("Clear");
        }

        private void LoadMdiForm(string ChildrenFormName)
        {
            // A failed USB key check stops before any screen is found or built.
            if (!UsbKey.CheckUsbKey()) return;

            MeterDesc = file.ReadStrValue("Config", "MeterDesc", MeterOriginal);
            // Matches on control Name, which Show leaves as the screen set it; a match reuses the
            // existing instance instead of creating another.
            if (this.pnMain.Controls.ContainsKey(ChildrenFormName))
            {
                Control ctrl = this.pnMain.Controls[ChildrenFormName];
                ctrl.Dock=DockStyle.Fill;
                ctrl.Visible = true;
                ctrl.BringToFront();
                // The title is rebuilt from the freshly read MeterDesc and the screen's own Text.
                this.Text = MeterDesc+" - " + ctrl.Text;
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
            // Runs after the constructor's localization, so the nodes copy translated menu texts.
            CopyMenuToTree(menuStrip2, treeView1);
        }

        private void CopyMenuToTree(MenuStrip menu, TreeView tree)
        {
            // Top-level items become group nodes using image 1 (root.png). Every drop-down item,
            // enabled or not, becomes a child using image 2, or image 3 when selected.
            foreach (ToolStripMenuItem item in menu.Items)
            {
                TreeNode node = new TreeNode(item.Text);
                node.Tag = item.Tag;
                node.Name = item.Name;
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;
                tree.Nodes.Add(node);
                foreach (ToolStripItem it in item.DropDownItems)
                {
                    TreeNode nd = new TreeNode(it.Text);
                    nd.Tag = it.Tag;
                    nd.Name = it.Name;
                    nd.ImageIndex = 2;
                    nd.SelectedImageIndex = 3;
                    node.Nodes.Add(nd);
                }
            }
            // Expands every group so all screens are visible at once.
            tree.ExpandAll();
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Group nodes (Level 0) are headers; their Tag "0" is never passed on.
            if (e.Node.Level == 0)
                return;
            LoadMdiForm(e.Node.Tag.ToString());
        }

        public void WriteLogInRichedit(Color color, string s)
        {
            richTextBox.SelectionColor = color;
            // A message containing the localized handshake text gets a day/month/year and 24-hour
            // timestamp in front of it.
            if (s.IndexOf(lang.GetLanguage("ShakeHand")) != -1)
            {
                string time = "\r" + DateTime.Now.ToString("dd\\/MM\\/yyyy") + " " + DateTime.Now.ToString("HH:mm:ss");
                // The leading carriage return is dropped when the box has no lines yet, so the
                // first entry is not preceded by a blank line.
                if (richTextBox.Lines.Length == 0)
                    time = time.Replace("\r", "");
                richTextBox.AppendText(time);
            }
            richTextBox.AppendText(s);
            // Moving the caret to the end keeps the next call's SelectionColor at the insertion
            // point, and ScrollToCaret shows the newest text.
            richTextBox.Select(richTextBox.Text.Length, 0);
            richTextBox.ScrollToCaret();
            richTextBox.Refresh();
        }

        private void Main_CN8N503_SizeChanged(object sender, EventArgs e)
        {
            // The distance ends up unchanged, but the two assignments make splitContainer2 lay out
            // its panels again after the window is resized.
            int distance = splitContainer2.SplitterDistance;
            splitContainer2.SplitterDistance = distance - 1;
            splitContainer2.SplitterDistance = distance;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Empties the log pane only; screens in pnMain stay open.
            richTextBox.Text = string.Empty;
        }
    }
}
