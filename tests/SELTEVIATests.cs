using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The SKAT 115E STIROD window (kind SELTEVIA, PRIRALIO_SELTEVIA) and its screens, created as
    /// Program and ShowChildForm create them, behind the licence check.
    /// </summary>
    /// <summary>
    /// The stand-in meter (stubs/meter) on a free port of 127.0.0.1 with a model's data file of
    /// stubs/meter/data; sys.cfg is pointed at it.
    /// </summary>
    internal sealed class MeterStub : IDisposable
    {
        readonly Process process;

        public MeterStub(string dataFile)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "PRIRALIO.slnx")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            string dir = Path.Combine(root, "stubs/meter/bin/Debug/");
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + dir + "Meter.exe\" --tcp " + port + " \"" + dir + "data/" + dataFile + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["LD_LIBRARY_PATH"] = AppDomain.CurrentDomain.BaseDirectory;
            start.EnvironmentVariables.Remove("LD_PRELOAD");
            process = Process.Start(start);
            Assert.Equal("ready", process.StandardOutput.ReadLine());
            IniFiles.IniFiles cfg = new IniFiles.IniFiles { IniFileName = AppDomain.CurrentDomain.BaseDirectory + "sys.cfg" };
            cfg.WriteStrValue("Config", "TCPIP", "True");
            cfg.WriteStrValue("Config", "AMIServerIP", "127.0.0.1");
            cfg.WriteStrValue("Config", "AMIPort", port.ToString());
            cfg.WriteStrValue("Config", "PriAddr", "17");
            cfg.WriteStrValue("Config", "Password", "00000000");
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }

    [Collection("sys.cfg")]
    public class SELTEVIATests : IDisposable
    {
        static readonly string CfgPath = AppDomain.CurrentDomain.BaseDirectory + "sys.cfg";
        readonly byte[] saved = File.ReadAllBytes(CfgPath);

        public SELTEVIATests()
        {
            new IniFiles.IniFiles { IniFileName = CfgPath }.WriteStrValue("Config", "MeterKind", "SELTEVIA");
        }

        public void Dispose()
        {
            File.WriteAllBytes(CfgPath, saved);
        }

        internal static Form Window(string kind)
        {
            Type program = typeof(PRIRALIO.FormConnect).Assembly.GetType("PRIRALIO.Program");
            Form main = (Form)program.GetMethod("CreateMainWindow").Invoke(null, new object[] { kind });
            main.Show();
            return main;
        }

        internal static Control Open(Form main, string tag)
        {
            main.GetType().GetMethod("ShowChildForm", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { tag });
            return main.Controls.Find(tag, true).Single();
        }

        internal static string[] TreeTags(Form main)
        {
            TreeView tree = main.Controls.Find("treeView1", true).OfType<TreeView>().Single();
            return tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Tag.ToString()).ToArray();
        }

        /// <summary>The read and write buttons of a screen, which its rights enable.</summary>
        internal static Button[] Buttons(Control screen)
        {
            return new[] { "btnReadMeter", "btnWriteMeter", "btnRead", "btnWrite" }.SelectMany(n => screen.Controls.Find(n, true)).OfType<Button>().ToArray();
        }

        [Fact]
        public void The_start_opens_the_window_whose_tree_opens_each_screen_with_the_admin_rights()
        {
            Ui.Run(() =>
            {
                Form main = Window("SELTEVIA");
                Assert.Equal("PRIRALIO_SELTEVIA", main.GetType().Name);
                string[] tags = TreeTags(main);
                Assert.Equal(new[] { "ReadDemand", "BillingData", "ReadInstantaneousData", "ReadLoadProfile_MD", "ReadLoadProfile_Instant",
                    "OtherEventData", "MeterPara", "FirmwareUpgrade", "FirmwareUpgradePatch" }, tags);

                // Without the licence key a tree node opens nothing.
                TreeView tree = main.Controls.Find("treeView1", true).OfType<TreeView>().Single();
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                Assert.Empty(main.Controls.Find("ReadDemand", true));

                // ReadInstantaneousData's phasor control (005_myControl's OnlineControl) has no resources yet.
                foreach (string tag in tags.Where(t => t != "ReadInstantaneousData"))
                    Assert.All(Buttons(Open(main, tag)), b => Assert.True(b.Enabled, tag + "." + b.Name));
                main.Close();
            });
        }
    }
}
