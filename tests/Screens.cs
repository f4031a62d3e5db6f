using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PRIRALIO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main windows and their screens as the program makes them: a window of a meter kind as
    /// Program creates it, a screen as the window's ShowChildForm opens it (the licence check in
    /// front of ShowChildForm refuses here), and the controls, log pane and sys.cfg they use.
    /// </summary>
    public static class Screens
    {
        /// <summary>sys.cfg beside the tests, which the program reads.</summary>
        public static readonly string CfgPath = Application.StartupPath + "/sys.cfg";

        public static IniFiles.IniFiles Cfg()
        {
            return new IniFiles.IniFiles { IniFileName = CfgPath };
        }

        /// <summary>The main window of a kind as Program creates it after FormConnect wrote the kind, shown.</summary>
        public static Form Window(string kind)
        {
            Cfg().WriteStrValue("Config", "MeterKind", kind);
            Login.flag = Login.UserLevel.admin;
            Form main = Program.CreateMainWindow(kind);
            main.Show();
            return main;
        }

        /// <summary>Runs body on the window of a kind (in Ui.Run), then closes the window.</summary>
        public static void InWindow(string kind, Action<Form> body)
        {
            Ui.Run(() =>
            {
                Form main = Window(kind);
                body(main);
                main.Close();
            });
        }

        /// <summary>Runs the window's ShowChildForm (rights from ArtRightList) and returns the screen it added.</summary>
        public static UserControl Open(Form main, string tag)
        {
            main.GetType().GetMethod("ShowChildForm", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { tag });
            return (UserControl)Find<Panel>(main, "pnMain").Controls[0];
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return parent.Controls.Find(name, true).OfType<T>().Single();
        }

        /// <summary>The text of the window's log pane.</summary>
        public static string Log(Form main)
        {
            return Find<RichTextBox>(main, "richTextBox").Text;
        }

        /// <summary>Ticks only the named check boxes of a screen.</summary>
        public static void Tick(Control screen, params string[] names)
        {
            foreach (CheckBox box in All<CheckBox>(screen))
                box.Checked = names.Contains(box.Name);
        }

        private static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T t in All<T>(c)) yield return t;
            }
        }

        /// <summary>The tags of the screens listed in the window's tree.</summary>
        public static string[] TreeTags(Form main)
        {
            TreeView tree = Find<TreeView>(main, "treeView1");
            return tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Tag.ToString()).ToArray();
        }

        /// <summary>The read and write buttons of a screen, which its rights enable.</summary>
        public static Button[] Buttons(Control screen)
        {
            return new[] { "btnReadMeter", "btnWriteMeter", "btnRead", "btnWrite" }.SelectMany(n => screen.Controls.Find(n, true)).OfType<Button>().ToArray();
        }

        /// <summary>The texts of a column of a grid, the row for a new entry left out.</summary>
        public static string[] Column(DataGridView grid, string column)
        {
            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
        }

        /// <summary>A TCP port of 127.0.0.1 free now.</summary>
        public static int FreePort()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        /// <summary>The folder of PRIRALIO.slnx, above the tests' folder.</summary>
        public static string Root()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "PRIRALIO.slnx")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            return root;
        }
    }

    /// <summary>
    /// Tests that change sys.cfg (the "sys.cfg" collection, run one at a time): each test leaves it
    /// as it found it.
    /// </summary>
    public abstract class SysCfgTests : IDisposable
    {
        readonly byte[] saved = File.ReadAllBytes(Screens.CfgPath);

        public virtual void Dispose()
        {
            File.WriteAllBytes(Screens.CfgPath, saved);
        }
    }

    /// <summary>
    /// The stand-in meter (stubs/meter) with a data file of stubs/meter/data and extra data lines
    /// after it; it answers once it has printed "ready".
    /// </summary>
    internal sealed class StandInMeter : IDisposable
    {
        readonly Process process;

        /// <summary>The meter at where ("--tcp PORT" or "--serial PTY"); data is a file of stubs/meter/data or a full path.</summary>
        public StandInMeter(string where, string data, params string[] lines)
        {
            string dir = Path.Combine(Screens.Root(), "stubs/meter/bin/Debug");
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "Meter.exe") + "\" " + where + " \"" + Path.Combine(dir, "data", data) + "\""
                + string.Concat(lines.Select(l => " \"" + l + "\"")))
            { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["LD_LIBRARY_PATH"] = AppDomain.CurrentDomain.BaseDirectory;
            start.EnvironmentVariables.Remove("LD_PRELOAD");
            process = Process.Start(start);
            Assert.Equal("ready", process.StandardOutput.ReadLine());
        }

        /// <summary>
        /// The meter on a free TCP port of 127.0.0.1, and sys.cfg pointed at it with the client
        /// address and the password (LLS, or the HLS key) the program logs on with.
        /// </summary>
        public static StandInMeter OnTcp(string data, string password = "00000000", string priAddr = "17", params string[] lines)
        {
            int port = Screens.FreePort();
            StandInMeter meter = new StandInMeter("--tcp " + port, data, lines);
            IniFiles.IniFiles ini = Screens.Cfg();
            ini.WriteStrValue("Config", "TCPIP", "True");
            ini.WriteStrValue("Config", "AMIServerIP", "127.0.0.1");
            ini.WriteStrValue("Config", "AMIPort", port.ToString());
            ini.WriteStrValue("Config", "PriAddr", priAddr);
            ini.WriteStrValue("Config", "Password", password);
            ini.WriteStrValue("COM", "SleeppingTime", "5");
            ini.WriteStrValue("COM", "WaittingTime", "2000");
            return meter;
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }

    /// <summary>A socat pty pair in a folder of its own: the meter on Dir/meter, the program's COM port on Dir/com.</summary>
    internal sealed class Pty : IDisposable
    {
        readonly Process socat;
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "pty" + Guid.NewGuid().ToString("N").Substring(0, 8));

        public Pty()
        {
            Directory.CreateDirectory(Dir);
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + Dir + "/meter pty,raw,echo=0,link=" + Dir + "/com") { UseShellExecute = false });
            for (int i = 0; i < 50 && !File.Exists(Dir + "/com"); i++)
                Thread.Sleep(100);
        }

        public void Dispose()
        {
            socat.Kill();
            socat.WaitForExit();
            Directory.Delete(Dir, true);
        }
    }
}
