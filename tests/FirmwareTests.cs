using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The firmware screens' transfer jobs against the stand-in meter, whose image transfer object
    /// keeps its state as the Blue Book says; each screen created as its window's ShowChildForm
    /// would (behind the licence check, which refuses here).
    /// </summary>
    [Collection("sys.cfg")]
    public class FirmwareTests : IDisposable
    {
        static readonly string Cfg = AppDomain.CurrentDomain.BaseDirectory + "sys.cfg";
        static readonly string Dir = MeterDir();
        readonly byte[] saved = File.ReadAllBytes(Cfg);
        readonly string image = Path.Combine(Path.GetTempPath(), "fw" + Guid.NewGuid().ToString("N").Substring(0, 8));
        Process meter;

        static string MeterDir()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "PRIRALIO.slnx"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            return Path.Combine(root, "stubs/meter/bin/Debug/");
        }

        /// <summary>Starts the meter with a data file of stubs/meter/data and extra data lines; points sys.cfg at it.</summary>
        void Start(string kind, string priAddr, string password, string data, params string[] lines)
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            var psi = new ProcessStartInfo("mono", "\"" + Dir + "Meter.exe\" --tcp " + port + " \"" + Dir + "data/" + data + "\"" + string.Concat(lines.Select(x => " \"" + x + "\"")))
            { UseShellExecute = false, RedirectStandardOutput = true };
            psi.EnvironmentVariables["LD_LIBRARY_PATH"] = AppDomain.CurrentDomain.BaseDirectory;
            psi.EnvironmentVariables.Remove("LD_PRELOAD");
            meter = Process.Start(psi);
            Assert.Equal("ready", meter.StandardOutput.ReadLine());
            var ini = new IniFiles.IniFiles { IniFileName = Cfg };
            ini.WriteStrValue("Config", "MeterKind", kind);
            ini.WriteStrValue("Config", "PriAddr", priAddr);
            ini.WriteStrValue("Config", "Password", password);
            ini.WriteStrValue("Config", "TCPIP", "True");
            ini.WriteStrValue("Config", "AMIServerIP", "127.0.0.1");
            ini.WriteStrValue("Config", "AMIPort", port.ToString());
            ini.WriteStrValue("COM", "SleeppingTime", "5");
        }

        /// <summary>The SKAT 315E meter: data/meter.txt, then the lines of data/skat315e.txt and the model.</summary>
        void Start315(string kind, string model)
        {
            Start(kind, "17", "00000000", "meter.txt", File.ReadAllLines(Dir + "data/skat315e.txt").Where(x => x.Trim() != "" && !x.StartsWith("#")).Concat(new[] { "model " + model }).ToArray());
        }

        public void Dispose()
        {
            meter?.Kill();
            meter?.WaitForExit();
            File.WriteAllBytes(Cfg, saved);
            foreach (string f in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(image) + ".*")) File.Delete(f);
        }

        /// <summary>An Intel HEX record: length, address, type, data, checksum.</summary>
        static string Record(int address, int type, byte[] data)
        {
            byte[] b = new[] { (byte)data.Length, (byte)(address >> 8), (byte)address, (byte)type }.Concat(data).ToArray();
            return ":" + BitConverter.ToString(b.Concat(new[] { (byte)-b.Sum(x => x) }).ToArray()).Replace("-", "");
        }

        /// <summary>A HEX image with data at 0x08000000 and 0x08001000: 17 blocks of 256 bytes, the gap filled with FF.</summary>
        string Hex()
        {
            byte[] data = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
            File.WriteAllLines(image + ".hex", new[] { Record(0, 4, new byte[] { 0x08, 0x00 }), Record(0, 0, data), Record(0x1000, 0, data), Record(0, 1, new byte[0]) });
            return image + ".hex";
        }

        /// <summary>A .bin image of 3300 bytes: 17 blocks of 192 bytes and a short one.</summary>
        string Bin()
        {
            File.WriteAllBytes(image + ".bin", Enumerable.Range(0, 3300).Select(i => (byte)(i * 7 + 1)).ToArray());
            return image + ".bin";
        }

        /// <summary>
        /// The screen's transfer job: the window and the screen as ShowChildForm makes them, the file
        /// opened with the screen's Open button, its Write button; the log must end in success.
        /// </summary>
        static void Upgrade<TMain>(Func<TMain, UserControl> newScreen, string file) where TMain : Form, new()
        {
            Ui.Run(() =>
            {
                var main = new TMain();
                main.Show();
                UserControl screen = newScreen(main);
                screen.Dock = DockStyle.Fill;
                main.Controls.Find("pnMain", true)[0].Controls.Add(screen);
                Application.DoEvents();
                Ui.Files.Enqueue(file);
                ((Button)screen.Controls.Find("btnOpen", true)[0]).PerformClick();
                ((Button)screen.Controls.Find("btnWriteMeter", true)[0]).PerformClick();
                string log = main.Controls.Find("richTextBox", true)[0].Text;
                main.Close();
                Assert.DoesNotContain("Failure", log);
                Assert.EndsWith("Activating the firmwareSuccess\rFinished\r", log);
            });
            Assert.Empty(Ui.Messages);
        }

        [Fact]
        public void BN90001_FirmwareUpgrade_transfers_verifies_and_activates_a_HEX_image()
        {
            Start("BN90001", "48", "0123456789ABCDEF", "skat115stirods.txt");
            Upgrade<PRIRALIO.BRADENOR.Main_BN90001>(m => new PRIRALIO.BRADENOR.FirmwareUpgrade(m, true), Hex());
        }

        [Fact]
        public void CN8N503_FirmwareUpgrade_transfers_verifies_and_activates_a_HEX_image()
        {
            Start("CN8N503", "17", "12345678", "cn8n503.txt");
            Upgrade<PRIRALIO.CN8N503.Main_CN8N503>(m => new PRIRALIO.CN8N503.FirmwareUpgrade(m, true), Hex());
        }

        [Fact]
        public void CN8N503_FirmwareUpgradePatch_transfers_verifies_and_activates_a_bin_patch()
        {
            Start("CN8N503", "17", "12345678", "cn8n503.txt");
            Upgrade<PRIRALIO.CN8N503.Main_CN8N503>(m => new PRIRALIO.CN8N503.FirmwareUpgradePatch(m, true), Bin());
        }

        [Fact]
        public void SELTEVIA_FirmwareUpgrade_transfers_verifies_and_activates_a_HEX_image()
        {
            Start("SELTEVIA", "17", "00000000", "skat115stirod.txt");
            Upgrade<PRIRALIO.SELTEVIA.PRIRALIO_SELTEVIA>(m => new PRIRALIO.SELTEVIA.FirmwareUpgrade(m, true), Hex());
        }

        [Fact]
        public void SELTEVIA_FirmwareUpgradePatch_transfers_verifies_and_activates_a_bin_patch()
        {
            Start("SELTEVIA", "17", "00000000", "skat115stirod.txt");
            Upgrade<PRIRALIO.SELTEVIA.PRIRALIO_SELTEVIA>(m => new PRIRALIO.SELTEVIA.FirmwareUpgradePatch(m, true), Bin());
        }

        [Fact]
        public void VALRARA_FirmwareUpgradePatch_transfers_verifies_and_activates_a_bin_patch()
        {
            Start315("VALRARA", "SKAT 315E SIRP");
            Upgrade<PRIRALIO.VALRARA.Main_VALRARA>(m => new PRIRALIO.VALRARA.FirmwareUpgradePatch(m, true), Bin());
        }

        [Fact]
        public void ZALDEREX_FirmwareUpgradePatch_transfers_verifies_and_activates_a_bin_patch()
        {
            Start315("ZALDEREX", "SKAT315E STIROD");
            Upgrade<PRIRALIO.ZALDEREX.Main_ZALDEREX>(m => new PRIRALIO.ZALDEREX.FirmwareUpgradePatch(m, true), Bin());
        }
    }
}
