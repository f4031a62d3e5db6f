using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Main windows of versions that no meter kind opens: each builds and copies its menu into its tree.
    /// Some write StandardOBIS to sys.cfg when they start.
    /// </summary>
    [Collection("sys.cfg")]
    public class OtherWindowsATests : SysCfgTests
    {
        [Theory]
        [InlineData(typeof(PRIRALIO.ALTALIO.Main_ALTALIO))]
        [InlineData(typeof(PRIRALIO.EM1011.Main_EM1011))]
        [InlineData(typeof(PRIRALIO.JALDERA.Main_JALDERA))]
        [InlineData(typeof(PRIRALIO.QuaviLin.Main_QuaviLin))]
        [InlineData(typeof(PRIRALIO.SiglePhaseDlms.Main_SiglePhaseDlms))]
        [InlineData(typeof(PRIRALIO.ThreePhaseBasic.Main_ThreePhaseBasic))]
        public void The_window_builds_and_its_tree_lists_its_screens(Type window)
        {
            List<string> tags = null;
            Ui.Run(() =>
            {
                Form main = (Form)Activator.CreateInstance(window);
                main.Show();
                TreeView tree = (TreeView)main.Controls.Find("treeView1", true).Single();
                tags = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>())
                    .Select(n => n.Tag as string).ToList();
                main.Close();
            });
            Assert.Contains("MeterPara", tags);
            Assert.Contains("BillingData", tags);
        }
    }
}
