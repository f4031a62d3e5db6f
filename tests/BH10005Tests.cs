using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PRIRALIO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The SKAT 115E SIRD/SIROD window (kind BH10005, Main_jallavik, laid out by its resx) and its
    /// screens, created as Program and ShowChildForm create them, behind the licence check.
    /// </summary>
    [Collection("sys.cfg")]
    public class BH10005Tests : IDisposable
    {
        static readonly string CfgPath = AppDomain.CurrentDomain.BaseDirectory + "sys.cfg";
        readonly byte[] saved = File.ReadAllBytes(CfgPath);

        public BH10005Tests()
        {
            new IniFiles.IniFiles { IniFileName = CfgPath }.WriteStrValue("Config", "MeterKind", "BH10005");
        }

        public void Dispose()
        {
            File.WriteAllBytes(CfgPath, saved);
            CfgFile.iIntervalUnit = 0;
        }

        [Fact]
        public void The_start_opens_the_laid_out_window_whose_tree_opens_each_screen_with_the_admin_rights()
        {
            Ui.Run(() =>
            {
                Form main = SELTEVIATests.Window("BH10005");
                Assert.Equal("Main_jallavik", main.GetType().Name);
                Assert.False(main.Controls.Find("menuStrip1", true).Single().Visible);
                Assert.Equal(Orientation.Horizontal, main.Controls.Find("splitContainer3", true).OfType<SplitContainer>().Single().Orientation);
                Assert.Equal(DockStyle.Fill, main.Controls.Find("pnMain", true).Single().Dock);
                string[] tags = SELTEVIATests.TreeTags(main);
                Assert.Equal(new[] { "BillingData", "ReadLoadProfile_MD", "ReadLoadProfile_Instant", "ProfileConfig_MD", "EventParameter" }, tags);
                foreach (string tag in tags)
                    Assert.All(SELTEVIATests.Buttons(SELTEVIATests.Open(main, tag)), b => Assert.True(b.Enabled, tag + "." + b.Name));
                main.Close();
            });
        }

        [Theory]
        [InlineData(0, "15")]
        [InlineData(1, "900")]
        public void The_load_profile_interval_is_offered_in_the_unit_that_FormConnect_found(int unit, string fifteenMinutes)
        {
            CfgFile.iIntervalUnit = unit;
            Ui.Run(() =>
            {
                Form main = SELTEVIATests.Window("BH10005");
                Control screen = SELTEVIATests.Open(main, "ProfileConfig_MD");
                Assert.Equal(fifteenMinutes, screen.Controls.Find("cbInterval", true).Single().Text);
                main.Close();
            });
        }

        [Fact]
        public void Checking_profile_items_lists_their_channels_and_more_than_24_are_refused_before_connecting()
        {
            Ui.Run(() =>
            {
                Form main = SELTEVIATests.Window("BH10005");
                Control screen = SELTEVIATests.Open(main, "ProfileConfig_MD");
                TreeView tree = screen.Controls.Find("treeAllProfileItems", true).OfType<TreeView>().Single();
                DataGridView grid = screen.Controls.Find("gridProfileItems", true).OfType<DataGridView>().Single();
                Assert.Equal(9, tree.Nodes[0].Nodes.Count);
                tree.Nodes[0].Nodes[0].Checked = true;
                Assert.Equal("1.0.1.8.0.255", grid.Rows[grid.Rows.Count - 1].Cells["OBIS"].Value);

                while (grid.Rows.Count <= 24)
                    grid.Rows.Add();
                screen.Controls.Find("btnWrite", true).OfType<Button>().Single().PerformClick();
                Assert.Equal(new[] { new Language().GetLanguage("Max24Channel") }, Ui.Messages);
                Assert.DoesNotContain(new Language().GetLanguage("ShakeHand"), main.Controls.Find("richTextBox", true).Single().Text);
                main.Close();
            });
        }
    }
}
