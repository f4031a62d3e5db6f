using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using PRIRALIO.BRADENOR;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The firmware upgrade of the SPODES window (kind BN90001) against the stand-in meter with the
    /// data of the SKAT115 STIRODS, whose image transfer object keeps its state as the Blue Book says.
    /// </summary>
    [Collection("sys.cfg")]
    public class FirmwareTests : IDisposable
    {
        static readonly string Cfg = AppDomain.CurrentDomain.BaseDirectory + "sys.cfg";
        readonly byte[] saved = File.ReadAllBytes(Cfg);
        readonly string hex = Path.GetTempFileName() + ".hex";
        readonly Process meter;

        public FirmwareTests()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "PRIRALIO.slnx"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            string dir = Path.Combine(root, "stubs/meter/bin/Debug/");
            // 262-byte blocks (4 address, 256 data, 2 CRC) as the screen sends them; block status kept as erased flash
            var psi = new ProcessStartInfo("mono", "\"" + dir + "Meter.exe\" --tcp " + port + " \"" + dir + "data/skat115stirods.txt\"")
            { UseShellExecute = false, RedirectStandardOutput = true };
            psi.EnvironmentVariables["LD_LIBRARY_PATH"] = AppDomain.CurrentDomain.BaseDirectory;
            psi.EnvironmentVariables.Remove("LD_PRELOAD");
            meter = Process.Start(psi);
            Assert.Equal("ready", meter.StandardOutput.ReadLine());
            var ini = new IniFiles.IniFiles { IniFileName = Cfg };
            ini.WriteStrValue("Config", "MeterKind", "BN90001");
            ini.WriteStrValue("Config", "PriAddr", "48");
            ini.WriteStrValue("Config", "Password", "0123456789ABCDEF");
            ini.WriteStrValue("Config", "TCPIP", "True");
            ini.WriteStrValue("Config", "AMIServerIP", "127.0.0.1");
            ini.WriteStrValue("Config", "AMIPort", port.ToString());
        }

        public void Dispose()
        {
            meter.Kill();
            meter.WaitForExit();
            File.WriteAllBytes(Cfg, saved);
            File.Delete(hex);
        }

        /// <summary>An Intel HEX record: length, address, type, data, checksum.</summary>
        static string Record(int address, int type, byte[] data)
        {
            byte[] b = new[] { (byte)data.Length, (byte)(address >> 8), (byte)address, (byte)type }.Concat(data).ToArray();
            return ":" + BitConverter.ToString(b.Concat(new[] { (byte)-b.Sum(x => x) }).ToArray()).Replace("-", "");
        }

        [Fact]
        public void BN90001_FirmwareUpgrade_transfers_verifies_and_activates_a_HEX_image()
        {
            // data at 0x08000000 and 0x08001000: 17 blocks of 256 bytes, the gap filled with FF
            byte[] data = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
            File.WriteAllLines(hex, new[] { Record(0, 4, new byte[] { 0x08, 0x00 }), Record(0, 0, data), Record(0x1000, 0, data), Record(0, 1, new byte[0]) });
            Ui.Files.Enqueue(hex);
            Ui.Run(() =>
            {
                var main = new Main_BN90001();
                main.Show();
                var screen = new FirmwareUpgrade(main, true);
                main.Controls.Find("pnMain", true)[0].Controls.Add(screen);
                Application.DoEvents();
                ((Button)screen.Controls.Find("btnOpen", true)[0]).PerformClick();
                Assert.Equal("4454", screen.Controls.Find("tbSize", true)[0].Text);
                ((Button)screen.Controls.Find("btnWriteMeter", true)[0]).PerformClick();
                string log = main.Controls.Find("richTextBox", true)[0].Text;
                Assert.DoesNotContain("Failure", log);
                Assert.EndsWith("Activating the firmwareSuccess\rFinished\r", log);
                main.Close();
            });
            Assert.Empty(Ui.Messages);
        }
    }
}
