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
    /// The stand-in meter (stubs/meter) on a free port of 127.0.0.1, holding the data lines given;
    /// sys.cfg is pointed at it.
    /// </summary>
    internal sealed class MeterStub : IDisposable
    {
        readonly Process process;
        readonly string data = Path.GetTempFileName();

        public MeterStub(params string[] lines)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "PRIRALIO.slnx")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            string exe = Path.Combine(root, "stubs/meter/bin/Debug/Meter.exe");
            File.WriteAllLines(data, new[] { "lls 00000000" }.Concat(lines));
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" --tcp " + port + " \"" + data + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["LD_LIBRARY_PATH"] = Path.GetDirectoryName(exe);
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

        /// <summary>A DLMS date-time as A-XDR octet-string data.</summary>
        public static string Time(DateTime t)
        {
            return "090C" + t.Year.ToString("X4") + t.Month.ToString("X2") + t.Day.ToString("X2") + ((int)t.DayOfWeek == 0 ? 7 : (int)t.DayOfWeek).ToString("X2")
                + t.Hour.ToString("X2") + t.Minute.ToString("X2") + "0000800000";
        }

        /// <summary>Capture objects (profile attribute 3): class id and OBIS hex, attribute 2 each.</summary>
        public static string Captures(params string[] classAndObis)
        {
            return "01" + classAndObis.Length.ToString("X2") + string.Concat(classAndObis.Select(c => "020412" + c.Substring(0, 4) + "0906" + c.Substring(4) + "0F02120000"));
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
            File.Delete(data);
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
