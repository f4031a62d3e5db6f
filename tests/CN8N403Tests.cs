using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PRIRALIO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The SKAT 315E SIRD window (kind CN8N403) and its screens, created as Program and the
    /// window's ShowChildForm create them.
    /// </summary>
    public class CN8N403Tests
    {
        /// <summary>The main window of a kind as Program creates it, shown.</summary>
        internal static Form Window(string kind)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles { IniFileName = Application.StartupPath + "\\sys.cfg" };
            ini.WriteStrValue("Config", "MeterKind", kind);
            Login.flag = Login.UserLevel.admin;
            Form main = Program.CreateMainWindow(kind);
            main.Show();
            return main;
        }

        /// <summary>Runs the window's ShowChildForm (rights from ArtRightList) and returns the screen it added.</summary>
        internal static UserControl Screen(Form main, string tag)
        {
            main.GetType().GetMethod("ShowChildForm", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { tag });
            Panel pnMain = (Panel)main.Controls.Find("pnMain", true).Single();
            return (UserControl)pnMain.Controls[0];
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        internal static string Log(Form main)
        {
            return Find<RichTextBox>(main, "richTextBox").Text;
        }

        [Fact]
        public void The_window_lists_its_screens_and_the_licence_keeps_them_shut()
        {
            Ui.Run(() =>
            {
                Form main = Window("CN8N403");
                TreeView tree = Find<TreeView>(main, "treeView1");
                string[] tags = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => (string)n.Tag).ToArray();
                Assert.Contains("BillingData", tags);
                Assert.Contains("ClearData", tags);
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => (string)n.Tag == "BillingData");
                Assert.Empty(Find<Panel>(main, "pnMain").Controls);
                main.Close();
            });
        }

        [Fact]
        public void The_administrator_gets_read_and_write_on_the_parameters()
        {
            Ui.Run(() =>
            {
                Form main = Window("CN8N403");
                UserControl para = Screen(main, "MeterPara");
                Assert.True(Find<Button>(para, "btnReadMeter").Enabled);
                Assert.True(Find<Button>(para, "btnWriteMeter").Enabled);
                main.Close();
            });
        }

        [Fact]
        public void A_key_that_is_not_16_characters_is_refused_before_anything_is_sent()
        {
            Ui.Run(() =>
            {
                Form main = Window("CN8N403");
                UserControl para = Screen(main, "MeterPara");
                Find<CheckBox>(para, "ckAesKey").Checked = true;
                Find<TextBox>(para, "txtAesKey").Text = "0123456789";
                Find<Button>(para, "btnWriteMeter").PerformClick();
                Assert.Equal("", Log(main));
                main.Close();
            });
            Assert.Equal(new[] { "Need16Password" }, Ui.Messages);
        }
    }
}
