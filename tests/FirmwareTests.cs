using System;
using System.IO;
using System.Linq;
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
    public class FirmwareTests : SysCfgTests
    {
        readonly string image = Path.Combine(Path.GetTempPath(), "fw" + Guid.NewGuid().ToString("N").Substring(0, 8));

        public override void Dispose()
        {
            base.Dispose();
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
        static void Upgrade(string kind, string tag, string file)
        {
            Ui.Run(() =>
            {
                Form main = Screens.Window(kind);
                UserControl screen = Screens.Open(main, tag);
                Ui.Files.Enqueue(file);
                Screens.Find<Button>(screen, "btnOpen").PerformClick();
                Screens.Find<Button>(screen, "btnWriteMeter").PerformClick();
                string log = Screens.Log(main);
                main.Close();
                Assert.DoesNotContain("Failure", log);
                Assert.EndsWith("Activating the firmwareSuccess\rFinished\r", log);
            });
            Assert.Empty(Ui.Messages);
        }

        [Fact]
        public void BN90001_FirmwareUpgrade_transfers_verifies_and_activates_a_HEX_image()
        {
            using (StandInMeter.OnTcp("skat115stirods.txt", "0123456789ABCDEF", "48"))
                Upgrade("BN90001", "FirmwareUpgrade", Hex());
        }

        [Fact]
        public void CN8N503_FirmwareUpgrade_transfers_verifies_and_activates_a_HEX_image()
        {
            using (StandInMeter.OnTcp("cn8n503.txt", "12345678", "17"))
                Upgrade("CN8N503", "FirmwareUpgrade", Hex());
        }

        [Fact]
        public void CN8N503_FirmwareUpgrade_with_no_image_says_so_and_lets_one_be_opened()
        {
            using (StandInMeter.OnTcp("cn8n503.txt", "12345678", "17"))
                Ui.Run(() =>
                {
                    Form main = Screens.Window("CN8N503");
                    UserControl screen = Screens.Open(main, "FirmwareUpgrade");
                    Screens.Find<Button>(screen, "btnWriteMeter").PerformClick();
                    Assert.True(Screens.Find<Button>(screen, "btnOpen").Enabled);
                    main.Close();
                });
            Assert.Equal(new[] { new PRIRALIO.Language().GetLanguage("Error_LoadImgFile") }, Ui.Messages);
        }

        [Fact]
        public void CN8N503_FirmwareUpgradePatch_transfers_verifies_and_activates_a_bin_patch()
        {
            using (StandInMeter.OnTcp("cn8n503.txt", "12345678", "17"))
                Upgrade("CN8N503", "FirmwareUpgradePatch", Bin());
        }

        [Fact]
        public void SELTEVIA_FirmwareUpgrade_transfers_verifies_and_activates_a_HEX_image()
        {
            using (StandInMeter.OnTcp("skat115stirod.txt", "00000000", "17"))
                Upgrade("SELTEVIA", "FirmwareUpgrade", Hex());
        }

        [Fact]
        public void SELTEVIA_FirmwareUpgradePatch_transfers_verifies_and_activates_a_bin_patch()
        {
            using (StandInMeter.OnTcp("skat115stirod.txt", "00000000", "17"))
                Upgrade("SELTEVIA", "FirmwareUpgradePatch", Bin());
        }

        [Fact]
        public void VALRARA_FirmwareUpgradePatch_transfers_verifies_and_activates_a_bin_patch()
        {
            using (VALRARATests.Meter315("SKAT 315E SIRP"))
                Upgrade("VALRARA", "FirmwareUpgradePatch", Bin());
        }

        [Fact]
        public void ZALDEREX_FirmwareUpgradePatch_transfers_verifies_and_activates_a_bin_patch()
        {
            using (VALRARATests.Meter315("SKAT315E STIROD"))
                Upgrade("ZALDEREX", "FirmwareUpgradePatch", Bin());
        }
    }
}
