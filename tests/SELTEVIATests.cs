/*
 * Drives the SELTEVIA main window and each of its screens against the meter process that
 * StandInMeter.OnTcp starts on a free TCP port and points sys.cfg at. Screen starts that meter,
 * opens the window through InWindow and hands the test both the window and the screen that
 * ShowChildForm added, so every step runs on Ui's single STA thread. Buttons are clicked with
 * PerformClick, message boxes and file dialogs are answered from Ui's queues, and results are read
 * back from grids, boxes and the log pane. SysCfgTests restores sys.cfg after each test, since
 * Window, OnTcp and FormConnect all write to it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PRIRALIO;
using Xunit;
using static Tests.Screens;

namespace Tests
{
    /// <summary>
    /// The SKAT 115E STIROD window (kind SELTEVIA, PRIRALIO_SELTEVIA) and its screens, created as
    /// Program and ShowChildForm create them, behind the licence check.
    /// </summary>
    [Collection("sys.cfg")]
    public class SELTEVIATests : SysCfgTests
    {
        [Fact]
        public void The_start_opens_the_window_whose_tree_opens_each_screen_with_the_admin_rights()
        {
            Ui.Run(() =>
            {
                // Window writes MeterKind to sys.cfg and sets the admin level before Program
                // builds the window, so the type name checked next is the one chosen for that
                // kind.
                Form main = Window("SELTEVIA");
                Assert.Equal("PRIRALIO_SELTEVIA", main.GetType().Name);
                string[] tags = TreeTags(main);
                // Assert.Equal compares the two sequences element by element, so an added, missing
                // or reordered screen in the tree fails here.
                Assert.Equal(new[] { "ReadDemand", "BillingData", "ReadInstantaneousData", "ReadLoadProfile_MD", "ReadLoadProfile_Instant",
                    "OtherEventData", "MeterPara", "FirmwareUpgrade", "FirmwareUpgradePatch" }, tags);

                // Without the licence key a tree node opens nothing.
                TreeView tree = main.Controls.Find("treeView1", true).OfType<TreeView>().Single();
                // Selecting a node goes through the tree's own handler rather than calling
                // ShowChildForm; Find searches the whole window recursively, so an empty result
                // means the screen was not created at any depth.
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                Assert.Empty(main.Controls.Find("ReadDemand", true));

                // Open calls ShowChildForm itself, so each screen is built although the tree
                // opened none; because Window set the admin level, every read or write button must
                // come up enabled, and tag plus button name form the failure message.
                foreach (string tag in tags)
                    Assert.All(Buttons(Open(main, tag)), b => Assert.True(b.Enabled, tag + "." + b.Name));
                main.Close();
            });
        }

        /// <summary>
        /// Only the offsets in minutes from this day matter, for the load profile range below.
        /// </summary>
        static readonly DateTime Day = new DateTime(2026, 12, 1);

        /// <summary>Runs a screen of the window against the SKAT115 STIROD stand-in meter.</summary>
        static void Screen(string tag, Action<Form, Control> drive)
        {
            // The using block kills the meter process only after InWindow has closed the window,
            // so the screen is never driven without its meter.
            using (StandInMeter.OnTcp("skat115stirod.txt"))
                InWindow("SELTEVIA", main => drive(main, Open(main, tag)));
        }

        [Fact]
        public void FormConnect_finds_the_SKAT115_STIROD_as_kind_SELTEVIA()
        {
            using (StandInMeter.OnTcp("skat115stirod.txt"))
                Ui.Run(() =>
                {
                    FormConnect connect = new FormConnect();
                    connect.Show();
                    ComboBox types = Find<ComboBox>(connect, "cmbProtocol");
                    // FindStringExact returns the index of the entry whose whole text matches, or
                    // -1 when none does.
                    types.SelectedIndex = types.FindStringExact("SKAT 115E STIROD");
                    Find<Button>(connect, "btnConnect").PerformClick();
                    Assert.True(connect.bConnected);
                    connect.Close();
                });
            // Read after Ui.Run returns: having recognised the meter, FormConnect wrote its kind
            // to sys.cfg, which Program uses to pick the window.
            Assert.Equal("SELTEVIA", Cfg().ReadStrValue("Config", "MeterKind", ""));
        }

        [Fact]
        public void MeterPara_reads_the_parameters_and_writes_a_new_meter_number()
        {
            Screen("MeterPara", (main, screen) =>
            {
                // Only the ticked items are read: the number, the counting way and the device
                // value, which come back as 12345678, entry 1 and 17.
                Find<CheckBox>(screen, "ckMeterNumber").Checked = true;
                Find<CheckBox>(screen, "ckCountWay_DL").Checked = true;
                Find<CheckBox>(screen, "cbDevice").Checked = true;
                Find<Button>(screen, "btnReadMeter").PerformClick();
                TextBox number = Find<TextBox>(screen, "txtMeterNo");
                Assert.Equal("12345678", number.Text);
                Assert.Equal(1, Find<ComboBox>(screen, "cbCountWay_DL").SelectedIndex);
                Assert.Equal(17m, Find<NumericUpDown>(screen, "nudDevice").Value);

                // Unticking these two leaves the meter number as the only ticked item, so the
                // write sends just the new number.
                Find<CheckBox>(screen, "ckCountWay_DL").Checked = false;
                Find<CheckBox>(screen, "cbDevice").Checked = false;
                number.Text = "87654321";
                Find<Button>(screen, "btnWriteMeter").PerformClick();
                // Clearing the box before reading back means the 87654321 shown afterwards can
                // only have come from the meter.
                number.Text = "";
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Assert.Equal("87654321", number.Text);
            });
        }

        [Fact]
        public void MeterPara_refuses_an_AES_key_that_is_not_16_characters_before_connecting()
        {
            Screen("MeterPara", (main, screen) =>
            {
                Find<CheckBox>(screen, "ckAesKey").Checked = true;
                // Four characters against the 16 required, so the screen must refuse before it
                // connects.
                Find<TextBox>(screen, "txtAesKey").Text = "0123";
                Find<Button>(screen, "btnWriteMeter").PerformClick();
                // Ui.Run clears Messages first, so exactly one box with the translated
                // Need16Password text is expected from this run.
                Assert.Equal(new[] { new Language().GetLanguage("Need16Password") }, Ui.Messages);
                // An empty log pane shows the screen logged nothing, so the refusal came before
                // any exchange with the meter.
                Assert.Equal("", Log(main));
            });
        }

        [Fact]
        public void ReadDemand_reads_the_demand_registers_with_their_times_in_kW_and_exports_them()
        {
            Screen("ReadDemand", (main, screen) =>
            {
                Find<Button>(screen, "btnReadMeter").PerformClick();
                DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                // Each row pairs an OBIS code with value, unit and time joined by two dashes, the
                // time written day first.
                Assert.Equal(new[] { "1.6.0", "2.6.0" }, Column(grid, "Obis"));
                Assert.Equal(new[] { "3.5 kW--01/12/2026 09:00:00", "1.234 kW--01/12/2026 10:00:00" }, Column(grid, "ReturnData"));

                string file = Path.Combine(Path.GetTempPath(), "seltevia_demand.xlsx");
                // Deleting any earlier file means the size check below can only pass if this
                // export wrote the file.
                File.Delete(file);
                // The next save dialog takes this name from Ui.Files and is confirmed, so the
                // export runs without anyone at the dialog.
                Ui.Files.Enqueue(file);
                Find<Button>(screen, "btnExport").PerformClick();
                Assert.True(new FileInfo(file).Length > 0);
                Assert.Equal(new[] { new Language().GetLanguage("ExportOK") }, Ui.Messages);
                File.Delete(file);
            });
        }

        [Fact]
        public void ReadInstantaneousData_reads_the_values_the_meter_lists_with_their_scalers()
        {
            Screen("ReadInstantaneousData", (main, screen) =>
            {
                Find<Button>(screen, "btnReadMeter").PerformClick();
                // The raw values come out multiplied by their scalers and followed by their units,
                // one row per value.
                Assert.Equal(new[] { "232 V", "5 A", "1 kW" }, Column(Find<DataGridView>(screen, "dataGridView1"), "ReturnData"));
            });
        }

        [Fact]
        public void BillingData_reads_the_energy_billing_entries_newest_first()
        {
            Screen("BillingData", (main, screen) =>
            {
                Find<Button>(screen, "btnReadMeter").PerformClick();
                DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                // Cells 2 and 3 of the second row must hold these values; with entries listed
                // newest first, which entry lands in row 1 depends on that order.
                Assert.Equal("12345", grid.Rows[1].Cells[2].Value);
                Assert.Equal("10000", grid.Rows[1].Cells[3].Value);
            });
        }

        [Fact]
        public void ReadLoadProfile_MD_reads_the_rows_between_the_dates_chosen()
        {
            Screen("ReadLoadProfile_MD", (main, screen) =>
            {
                // The time range option makes the read use the two pickers below instead of all
                // data.
                Find<RadioButton>(screen, "rbSelectTime").Checked = true;
                Find<DateTimePicker>(screen, "dtTimeFrom").Value = Day.AddMinutes(15);
                Find<DateTimePicker>(screen, "dtTimeTo").Value = Day.AddMinutes(45);
                Find<Button>(screen, "btnReadMeter").PerformClick();
                DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                // The range from 15 to 45 minutes past Day gives three rows; the filter drops the
                // blank row a grid keeps for a new entry.
                Assert.Equal(new[] { "200", "300", "400" }, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => (string)r.Cells[2].Value));
            });
        }

        [Fact]
        public void ReadLoadProfile_Instant_reads_the_voltage_scaled()
        {
            Screen("ReadLoadProfile_Instant", (main, screen) =>
            {
                Find<RadioButton>(screen, "rbAllData").Checked = true;
                Find<Button>(screen, "btnReadMeter").PerformClick();
                DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                // The first row's third cell must show the voltage after scaling, 230.
                Assert.Equal("230", grid.Rows[0].Cells[2].Value);
            });
        }

        [Fact]
        public void OtherEventData_reads_the_event_log_and_clears_it()
        {
            Screen("OtherEventData", (main, screen) =>
            {
                // Only the first event kind in the list is ticked, so the read and the clear below
                // cover just that log.
                Find<CheckedListBox>(screen, "listEvent").SetItemChecked(0, true);
                Find<RadioButton>(screen, "rbAllData").Checked = true;
                Find<Button>(screen, "btnReadMeter").PerformClick();
                DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                // Each cell becomes text, null turning into an empty string, so Contains can
                // search the row as plain strings.
                string[] cells = grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => "" + c.Value).ToArray();
                Assert.Contains(new Language().GetLanguage("EventData20"), cells);
                Assert.Contains(cells, c => c.StartsWith("01/12/2026 08:05"));

                // The write button clears the ticked event log; the pane must then end with the
                // translated Success text and a line break.
                Find<Button>(screen, "btnWriteMeter").PerformClick();
                // Replace turns every \n into \r, so the check holds whichever of the two line
                // endings the pane returns.
                Assert.EndsWith(new Language().GetLanguage("Success") + "\r", Log(main).Replace("\n", "\r"));
            });
        }

        [Fact]
        public void FirmwareUpgrade_loads_an_Intel_HEX_image_and_refuses_to_start_without_one()
        {
            string file = Path.GetTempFileName();
            // Three Intel HEX records: a type 04 record giving the upper address 0x0008, one data
            // record of 16 bytes 00 to 0F at offset 0, and the end record, so the image starts at
            // 0x00080000.
            File.WriteAllLines(file, new[] { ":020000040008F2", ":10000000000102030405060708090A0B0C0D0E0F78", ":00000001FF" });
            Screen("FirmwareUpgrade", (main, screen) =>
            {
                // With no image loaded yet, starting the upgrade is refused with a single
                // Error_LoadImgFile message.
                Find<Button>(screen, "btnWriteMeter").PerformClick();
                Assert.Equal(new[] { new Language().GetLanguage("Error_LoadImgFile") }, Ui.Messages);

                Ui.Files.Enqueue(file);
                Find<Button>(screen, "btnOpen").PerformClick();
                DataGridView blocks = Find<DataGridView>(screen, "dgvImageData");
                // The block address is the 04 record's 0x0008 placed in the upper half, 00080000;
                // column 0F holds the sixteenth data byte, and column 10, past the data, shows FF.
                Assert.Equal("00080000", blocks.Rows[0].Cells["Address"].Value);
                Assert.Equal("0F", blocks.Rows[0].Cells["0F"].Value);
                Assert.Equal("FF", blocks.Rows[0].Cells["10"].Value);
                Assert.Equal("262", Find<TextBox>(screen, "tbSize").Text);
            });
            File.Delete(file);
        }

        [Fact]
        public void FirmwareUpgrade_loads_an_image_at_address_zero_in_blocks_of_256_bytes()
        {
            string file = Path.GetTempFileName();
            // A base address of 0, then 17 data records of 16 bytes: record i sits at offset i*16
            // and repeats the byte i, so the last, i = 16, lands at 0x100.
            File.WriteAllLines(file, new[] { ":020000040000FA" }
                .Concat(Enumerable.Range(0, 17).Select(i => ":10" + (i * 16).ToString("X4") + "00" + string.Concat(Enumerable.Repeat(i.ToString("X2"), 16)) + "00"))
                .Concat(new[] { ":00000001FF" }));
            Screen("FirmwareUpgrade", (main, screen) =>
            {
                Ui.Files.Enqueue(file);
                Find<Button>(screen, "btnOpen").PerformClick();
                DataGridView blocks = Find<DataGridView>(screen, "dgvImageData");
                // The 272 bytes from 0x000 to 0x10F span two 256-byte blocks, giving rows at
                // 00000000 and 00000100.
                Assert.Equal(new[] { "00000000", "00000100" }, blocks.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Address"].Value));
                // Offset 0xF0 of the first block is the first byte of record 15, so its cell shows
                // 0F.
                Assert.Equal("0F", blocks.Rows[0].Cells["F0"].Value);
            });
            File.Delete(file);
        }

        [Fact]
        public void FirmwareUpgradePatch_takes_a_bin_image_and_refuses_one_that_starts_with_00003000()
        {
            string good = Path.Combine(Path.GetTempPath(), "patch_v2.bin"), bad = Path.Combine(Path.GetTempPath(), "patch_bad.bin");
            // The good file has five bytes; the bad one's first four bytes are 00 00 30 00, the
            // start the screen refuses.
            File.WriteAllBytes(good, new byte[] { 0x12, 0x34, 0x56, 0x78, 0x9A });
            File.WriteAllBytes(bad, new byte[] { 0x00, 0x00, 0x30, 0x00, 0x01 });
            Screen("FirmwareUpgradePatch", (main, screen) =>
            {
                Ui.Files.Enqueue(good);
                Find<Button>(screen, "btnOpen").PerformClick();
                // The size is the byte count, 5, and the identifier is the file name without its
                // extension.
                Assert.Equal("5", Find<TextBox>(screen, "tbSize").Text);
                Assert.Equal("patch_v2", Find<TextBox>(screen, "tbImageIdentifier").Text);

                // Clearing the size first shows that the refused file leaves it empty rather than
                // filling it.
                Find<TextBox>(screen, "tbSize").Text = "";
                Ui.Files.Enqueue(bad);
                Find<Button>(screen, "btnOpen").PerformClick();
                // The refusal is a single message box whose text is this English literal, not a
                // translated key.
                Assert.Equal(new[] { "This firmware file is incorrect!" }, Ui.Messages);
                Assert.Equal("", Find<TextBox>(screen, "tbSize").Text);
            });
            File.Delete(good);
            File.Delete(bad);
        }
    }
}
