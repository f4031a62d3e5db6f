using System.Linq;
using System.Windows.Forms;
using PRIRALIO.VALRARA;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The SKAT 315E SIRP window (kind VALRARA) and its screens, created as ShowChildForm creates
    /// them (behind the licence check, which refuses here).
    /// </summary>
    [Collection("sys.cfg")]
    public class VALRARATests
    {
        /// <summary>The main window of a kind, as Program.Main makes it.</summary>
        internal static Form Start(string kind)
        {
            Form main = (Form)typeof(PRIRALIO.Language).Assembly.GetType("PRIRALIO.Program").GetMethod("CreateMainWindow").Invoke(null, new object[] { kind });
            main.Show();
            return main;
        }

        /// <summary>Adds a screen to the window's screen pane, as ShowChildForm's Show does.</summary>
        internal static T Open<T>(Form main, T screen) where T : Control
        {
            screen.Dock = DockStyle.Fill;
            main.Controls.Find("pnMain", true)[0].Controls.Add(screen);
            screen.Show();
            return screen;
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
        public void The_start_opens_the_window_with_its_tree_and_the_licence_opens_no_screen()
        {
            Ui.Run(() =>
            {
                Form main = Start("VALRARA");
                TreeView tree = Find<TreeView>(main, "treeView1");
                Assert.Equal(2, tree.Nodes.Count);
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => (string)n.Tag == "ReadDemand");
                Assert.Empty(Find<Panel>(main, "pnMain").Controls);
                main.Close();
            });
        }

        [Fact]
        public void MeterPara_refuses_an_AES_key_that_is_not_16_characters_before_connecting()
        {
            Ui.Run(() =>
            {
                Main_VALRARA main = (Main_VALRARA)Start("VALRARA");
                MeterPara screen = Open(main, new MeterPara(main, true, true));
                Find<CheckBox>(screen, "ckAesKey").Checked = true;
                Find<TextBox>(screen, "txtAesKey").Text = "12345";
                Find<Button>(screen, "btnWriteMeter").PerformClick();
                Assert.Equal("", Log(main));
                main.Close();
            });
            Assert.Equal(new[] { "Need16Password" }, Ui.Messages);
        }
    }
}
