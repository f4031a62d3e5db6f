using System.Linq;
using System.Windows.Forms;
using PRIRALIO.ZALDEREX;
using Xunit;
using static Tests.VALRARATests;

namespace Tests
{
    /// <summary>
    /// The SKAT 315E STIROD window (kind ZALDEREX) and its screens, created as ShowChildForm creates
    /// them (behind the licence check, which refuses here).
    /// </summary>
    [Collection("sys.cfg")]
    public class ZALDEREXTests
    {
        [Fact]
        public void The_start_opens_the_window_with_the_ten_screens_of_its_folder()
        {
            Ui.Run(() =>
            {
                Form main = Start("ZALDEREX");
                TreeView tree = Find<TreeView>(main, "treeView1");
                Assert.Equal(new[] { 7, 3 }, tree.Nodes.Cast<TreeNode>().Select(n => n.Nodes.Count));
                Assert.Equal("Firmware upgrade", tree.Nodes[1].Nodes[2].Text);
                main.Close();
            });
        }
    }
}
