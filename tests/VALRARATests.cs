/*
 * Drives the VALRARA main window and its screens against a meter whose objects come from
 * skat315e.txt, appended after meter.txt together with a model line. WithMeter starts that meter
 * and runs the body inside InWindow; Open then creates the wanted screen through ShowChildForm,
 * and Succeeded checks the log pane after a meter exchange. Connect_and_start goes the other way,
 * from FormConnect to the window, to check that the tree opens nothing without the licence. Each
 * screen is cast to its VALRARA type, so a tag that opens a screen of another type fails at the
 * cast.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PRIRALIO.VALRARA;
using Xunit;
using static Tests.Screens;

namespace Tests
{
    /// <summary>
    /// The SKAT 315E SIRP window (kind VALRARA) and its screens, created as ShowChildForm creates
    /// them (behind the licence check, which refuses here).
    /// </summary>
    [Collection("sys.cfg")]
    public class VALRARATests : SysCfgTests
    {
        /// <summary>
        /// The stand-in meter with the objects of the SKAT 315E screens (stubs/meter/data/skat315e.txt
        /// after data/meter.txt) as the model, and sys.cfg pointed at it.
        /// </summary>
        internal static StandInMeter Meter315(string model)
        {
            // Blank lines and lines starting with # are dropped, so only data lines reach the
            // meter's command line, each quoted by StandInMeter.
            string[] lines = File.ReadAllLines(Path.Combine(Root(), "stubs/meter/data/skat315e.txt")).Where(l => l.Trim() != "" && !l.StartsWith("#")).ToArray();
            // The model line goes after all object lines; the logon uses password 00000000 and
            // client address 17.
            return StandInMeter.OnTcp("meter.txt", "00000000", "17", lines.Concat(new[] { "model " + model }).ToArray());
        }

        /// <summary>Asserts that a read or write logged success and no failure.</summary>
        internal static void Succeeded(Form main)
        {
            string log = Log(main);
            // Both must hold: a successful handshake and no Failure anywhere in the pane, so a
            // failed step after a good logon still fails; the log itself becomes the assertion's
            // message.
            Assert.True(log.Contains("Handshake......Success") && !log.Contains("Failure"), log);
        }

        /// <summary>Runs body with the window of the kind and the stand-in meter of the model.</summary>
        internal static void WithMeter(string kind, string model, Action<Form> body)
        {
            using (Meter315(model))
                InWindow(kind, body);
        }

        internal static string Cell(DataGridView grid, int row, string column)
        {
            // ToString throws on an empty cell, so this is only used where a value must exist; an
            // empty cell is checked with Assert.Null directly.
            return grid.Rows[row].Cells[column].Value.ToString();
        }

        /// <summary>
        /// Connects through FormConnect to the stand-in meter of the model chosen as the meter type,
        /// then opens the window of the kind FormConnect wrote, as Program.Main does; the licence
        /// check keeps the tree's screens shut.
        /// </summary>
        internal static void Connect_and_start(string meterType, string model, string kind, string tag)
        {
            using (Meter315(model))
                Ui.Run(() =>
                {
                    PRIRALIO.FormConnect connect = new PRIRALIO.FormConnect();
                    connect.Show();
                    ComboBox types = Find<ComboBox>(connect, "cmbProtocol");
                    types.SelectedIndex = types.FindStringExact(meterType);
                    Find<Button>(connect, "btnConnect").PerformClick();
                    // FormConnect must have reached and recognised the meter, then written the
                    // expected kind to sys.cfg.
                    Assert.True(connect.bConnected);
                    IniFiles.IniFiles ini = Cfg();
                    Assert.Equal(kind, ini.ReadStrValue("Config", "MeterKind", ""));
                    // The window is built from the kind read back from sys.cfg, not from the kind
                    // argument.
                    Form main = Window(ini.ReadStrValue("Config", "MeterKind", ""));
                    TreeView tree = Find<TreeView>(main, "treeView1");
                    // The tree has two top-level groups; the screens are their child nodes.
                    Assert.Equal(2, tree.Nodes.Count);
                    // Selecting the node goes through the tree's handler and the licence check,
                    // which must leave pnMain without a screen.
                    tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => (string)n.Tag == tag);
                    Assert.Empty(Find<Panel>(main, "pnMain").Controls);
                    main.Close();
                });
        }

        [Fact]
        public void Connecting_to_a_SKAT_315E_SIRP_starts_its_window_and_the_licence_keeps_the_screens_shut()
        {
            Connect_and_start("SKAT 315E SIRP", "SKAT 315E SIRP", "VALRARA", "ReadDemand");
        }

        [Fact]
        public void MeterPara_refuses_an_AES_key_that_is_not_16_characters_before_connecting()
        {
            Ui.Run(() =>
            {
                // No meter is started: the key check must come before any connection.
                Main_VALRARA main = (Main_VALRARA)Window("VALRARA");
                MeterPara screen = (MeterPara)Open(main, "MeterPara");
                Find<CheckBox>(screen, "ckAesKey").Checked = true;
                Find<TextBox>(screen, "txtAesKey").Text = "12345";
                Find<Button>(screen, "btnWriteMeter").PerformClick();
                Assert.Equal("", Log(main));
                main.Close();
            });
            // Checked after Ui.Run returns; this screen shows the key text itself rather than a
            // translation.
            Assert.Equal(new[] { "Need16Password" }, Ui.Messages);
        }
    
        [Fact]
        public void MeterPara_reads_the_settings_from_the_meter()
        {
            WithMeter("VALRARA", "SKAT 315E SIRP", m =>
            {
                Main_VALRARA main = (Main_VALRARA)m;
                MeterPara screen = (MeterPara)Open(main, "MeterPara");
                // ckAll ticks every item, so the read covers all settings, among them the number
                // and the device value 32.
                Find<CheckBox>(screen, "ckAll").Checked = true;
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
                Assert.Equal("12345678", Find<TextBox>(screen, "txtMeterNo").Text);
                Assert.Equal(32, Find<NumericUpDown>(screen, "nudDevice").Value);
            });
        }

        [Fact]
        public void MeterPara_writes_the_meter_number_and_reads_it_back()
        {
            WithMeter("VALRARA", "SKAT 315E SIRP", m =>
            {
                Main_VALRARA main = (Main_VALRARA)m;
                MeterPara screen = (MeterPara)Open(main, "MeterPara");
                Find<CheckBox>(screen, "ckMeterNumber").Checked = true;
                Find<TextBox>(screen, "txtMeterNo").Text = "87654321";
                Find<Button>(screen, "btnWriteMeter").PerformClick();
                // Clearing the box before the read means the final value proves the meter stored
                // 87654321.
                Find<TextBox>(screen, "txtMeterNo").Text = "";
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
                Assert.Equal("87654321", Find<TextBox>(screen, "txtMeterNo").Text);
            });
        }

        [Fact]
        public void EventParameter_reads_the_thresholds_scaled_by_the_meter()
        {
            WithMeter("VALRARA", "SKAT 315E SIRP", m =>
            {
                Main_VALRARA main = (Main_VALRARA)m;
                EventParameter screen = (EventParameter)Open(main, "EventParameter");
                Find<CheckBox>(screen, "ckAll").Checked = true;
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
                // 180 and 69 are what the screen shows after applying the meter's scalers to the
                // stored thresholds.
                Assert.Equal(180m, Find<NumericUpDown>(screen, "numLowVoltageValue1").Value);
                Assert.Equal(69m, Find<NumericUpDown>(screen, "numOverLoadValue").Value);
            });
        }

        [Fact]
        public void EventParameter_writes_a_threshold_that_reads_back()
        {
            WithMeter("VALRARA", "SKAT 315E SIRP", m =>
            {
                Main_VALRARA main = (Main_VALRARA)m;
                EventParameter screen = (EventParameter)Open(main, "EventParameter");
                Find<CheckBox>(screen, "ckOverVoltageValue").Checked = true;
                // 265.5 has a fraction, so the value must survive scaling on the way to the meter
                // and back.
                Find<NumericUpDown>(screen, "numOverVoltageValue").Value = 265.5m;
                Find<Button>(screen, "btnWriteMeter").PerformClick();
                // Setting 250 locally before the read means only the meter's stored value can
                // bring back 265.5.
                Find<NumericUpDown>(screen, "numOverVoltageValue").Value = 250m;
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
                Assert.Equal(265.5m, Find<NumericUpDown>(screen, "numOverVoltageValue").Value);
            });
        }

        [Fact]
        public void ReadInstantaneousData_lists_the_values_with_their_units()
        {
            WithMeter("VALRARA", "SKAT 315E SIRP", m =>
            {
                Main_VALRARA main = (Main_VALRARA)m;
                ReadInstantaneousData screen = (ReadInstantaneousData)Open(main, "ReadInstantaneousData");
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
                DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                // Seven rows; rows 0, 3 and 6 show a voltage, a current and a power with their
                // units.
                Assert.Equal(7, grid.Rows.Count);
                Assert.Equal("230.15 V", Cell(grid, 0, "ReturnData"));
                Assert.Equal("5.123 A", Cell(grid, 3, "ReturnData"));
                Assert.Equal("3.512 kW", Cell(grid, 6, "ReturnData"));
            });
        }

        [Fact]
        public void ReadDemand_lists_the_maximum_demands_with_their_times_and_exports_them()
        {
            WithMeter("VALRARA", "SKAT 315E SIRP", m =>
            {
                Main_VALRARA main = (Main_VALRARA)m;
                ReadDemand screen = (ReadDemand)Open(main, "ReadDemand");
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
                DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                // Four rows, the first with value, unit and time joined by two dashes, and the CT
                // box showing 5 after the same read.
                Assert.Equal(4, grid.Rows.Count);
                Assert.Equal("0.5 kW--15/01/2026 12:00:00", Cell(grid, 0, "ReturnData"));
                Assert.Equal("5", Find<TextBox>(screen, "txtCT1").Text);
                // A random name keeps the export clear of files from other runs; the size check
                // proves the export wrote it.
                string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
                Ui.Files.Enqueue(file);
                Find<Button>(screen, "btnExport").PerformClick();
                Assert.True(new FileInfo(file).Length > 0);
                File.Delete(file);
            });
        }

        [Fact]
        public void ReadDemand_keeps_each_group_in_its_own_rows_when_a_time_read_fails()
        {
            // The lines are taken as in Meter315 but without the object line starting obj 1
            // 1.0.1.6.0.254, so the meter cannot answer for that object.
            string[] lines = File.ReadAllLines(Path.Combine(Root(), "stubs/meter/data/skat315e.txt"))
                .Where(l => l.Trim() != "" && !l.StartsWith("#") && !l.StartsWith("obj 1 1.0.1.6.0.254")).ToArray();
            using (StandInMeter.OnTcp("meter.txt", "00000000", "17", lines.Concat(new[] { "model SKAT 315E SIRP" }).ToArray()))
                InWindow("VALRARA", m =>
                {
                    ReadDemand screen = (ReadDemand)Open((Main_VALRARA)m, "ReadDemand");
                    Find<Button>(screen, "btnReadMeter").PerformClick();
                    DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                    // Still four rows: the failed group leaves row 0 empty while row 2 keeps its
                    // own value starting 0.3, so groups do not shift into each other's rows.
                    Assert.Equal(4, grid.Rows.Count);
                    Assert.Null(grid.Rows[0].Cells["ReturnData"].Value);
                    Assert.StartsWith("0.3 ", Cell(grid, 2, "ReturnData"));
                });
        }

        [Fact]
        public void BillingData_reads_the_monthly_energies()
        {
            WithMeter("VALRARA", "SKAT 315E SIRP", m =>
            {
                Main_VALRARA main = (Main_VALRARA)m;
                BillingData screen = (BillingData)Open(main, "BillingData");
                main.Width = 1200; // narrower than designed, so the billing columns scroll
                Find<RadioButton>(screen, "rbEnergy").Checked = true;
                Find<RadioButton>(screen, "rbAllData").Checked = true;
                Find<Button>(screen, "btnReadMeter").PerformClick();
                // The read runs twice; afterwards the grid must have three rows and four columns.
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
                DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                Assert.Equal(3, grid.Rows.Count);
                Assert.Equal(4, grid.Columns.Count);
            });
        }

        [Fact]
        public void ReadLoadProfile_MD_reads_the_rows_between_the_dates()
        {
            WithMeter("VALRARA", "SKAT 315E SIRP", m =>
            {
                Main_VALRARA main = (Main_VALRARA)m;
                ReadLoadProfile_MD screen = (ReadLoadProfile_MD)Open(main, "ReadLoadProfile_MD");
                Find<RadioButton>(screen, "rbSelectTime").Checked = true;
                // From 00:15 to 01:15 the meter must give two rows.
                Find<DateTimePicker>(screen, "dtTimeFrom").Value = new DateTime(2026, 1, 1, 0, 15, 0);
                Find<DateTimePicker>(screen, "dtTimeTo").Value = new DateTime(2026, 1, 1, 1, 15, 0);
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
                DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                Assert.Equal(2, grid.Rows.Count);
            });
        }

        [Fact]
        public void CurAndVolEventData_reads_the_power_failures_and_clears_them()
        {
            WithMeter("VALRARA", "SKAT 315E SIRP", m =>
            {
                Main_VALRARA main = (Main_VALRARA)m;
                CurAndVolEventData screen = (CurAndVolEventData)Open(main, "CurAndVolEventData");
                // Only the first event kind is ticked; the read gives two rows, then the write
                // clears that log, which Succeeded checks through the pane.
                Find<CheckedListBox>(screen, "listEvent").SetItemChecked(0, true);
                Find<RadioButton>(screen, "rbAllData").Checked = true;
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Assert.Equal(2, Find<DataGridView>(screen, "dataGridView1").Rows.Count);
                Find<Button>(screen, "btnWriteMeter").PerformClick();
                Succeeded(main);
            });
        }

        [Fact]
        public void FirmwareUpgradePatch_loads_a_hex_image_and_refuses_one_without_its_address_record()
        {
            // Each run gets its own folder, deleted with both files at the end.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string data = ":10000000000102030405060708090A0B0C0D0E0F78";
            // bad.hex has the data and end records but no type 04 address record; image.hex adds
            // one giving upper address 0x0800, so its data sits at 0x08000000.
            File.WriteAllLines(Path.Combine(dir, "bad.hex"), new[] { data, ":00000001FF" });
            File.WriteAllLines(Path.Combine(dir, "image.hex"), new[] { ":020000040800F2", data, ":00000001FF" });
            Ui.Run(() =>
            {
                Main_VALRARA main = (Main_VALRARA)Window("VALRARA");
                FirmwareUpgradePatch screen = (FirmwareUpgradePatch)Open(main, "FirmwareUpgradePatch");
                DataGridView image = Find<DataGridView>(screen, "dgvImageData");
                Ui.Files.Enqueue(Path.Combine(dir, "bad.hex"));
                Find<Button>(screen, "btnOpen").PerformClick();
                // bad.hex must add no rows and log Failed!; image.hex then gives one block whose
                // column 0F is the sixteenth byte, with a size of 262.
                Assert.Equal(0, image.Rows.Count);
                Assert.Contains("Failed!", Log(main));
                Ui.Files.Enqueue(Path.Combine(dir, "image.hex"));
                Find<Button>(screen, "btnOpen").PerformClick();
                Assert.Equal(1, image.Rows.Count);
                Assert.Equal("0F", image.Rows[0].Cells["0F"].Value);
                Assert.Equal("262", Find<TextBox>(screen, "tbSize").Text);
                main.Close();
            });
            Directory.Delete(dir, true);
        }

        [Fact]
        public void FirmwareUpgradePatch_finds_no_missing_block_after_sending_a_hex_image_of_130_blocks()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".hex");
            // Builds one Intel HEX record: length, address high and low byte, type, data, then a
            // checksum that makes all bytes sum to zero modulo 256. For record(0, 1, {}) the bytes
            // 00 00 00 01 sum to 1, and -1 cast to byte is FF, giving :00000001FF.
            Func<int, int, byte[], string> record = (address, type, data) =>
            {
                byte[] b = new[] { (byte)data.Length, (byte)(address >> 8), (byte)address, (byte)type }.Concat(data).ToArray();
                return ":" + BitConverter.ToString(b.Concat(new[] { (byte)-b.Sum(x => x) }).ToArray()).Replace("-", "");
            };
            byte[] bytes = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
            // A type 04 record setting upper address 0x0800, then 130 data records of bytes 1 to
            // 16, each at the start of its own 256-byte page, then the end record, so the image
            // spans 130 pages.
            File.WriteAllLines(file, new[] { record(0, 4, new byte[] { 0x08, 0x00 }) }
                .Concat(Enumerable.Range(0, 130).Select(p => record(p * 0x100, 0, bytes))).Concat(new[] { record(0, 1, new byte[0]) }));
            WithMeter("VALRARA", "SKAT 315E SIRP", m =>
            {
                FirmwareUpgradePatch screen = (FirmwareUpgradePatch)Open((Main_VALRARA)m, "FirmwareUpgradePatch");
                Ui.Files.Enqueue(file);
                Find<Button>(screen, "btnOpen").PerformClick();
                Find<Button>(screen, "btnWriteMeter").PerformClick();
                string log = Log(m);
                // Sending must report no missing block, and the log must end with Finished and a
                // line break.
                Assert.DoesNotContain("missing blocks", log);
                Assert.EndsWith("Finished\r", log);
            });
            File.Delete(file);
        }

        [Fact]
        public void Exfunction_writes_the_meter_mode_and_reads_it_back()
        {
            WithMeter("VALRARA", "SKAT 315E SIRP", m =>
            {
                Main_VALRARA main = (Main_VALRARA)m;
                // The tag is ExFunction with a capital F, while the screen type is Exfunction.
                Exfunction screen = (Exfunction)Open(main, "ExFunction");
                ComboBox mode = Find<ComboBox>(screen, "cbMeterModeList");
                Find<CheckBox>(screen, "ckMeterMode").Checked = true;
                // Entry 1 is written, the box is set back to 0 locally, and the read must restore
                // 1 from the meter.
                mode.SelectedIndex = 1;
                Find<Button>(screen, "btnWriteMeter").PerformClick();
                mode.SelectedIndex = 0;
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
                Assert.Equal(1, mode.SelectedIndex);
            });
        }
    }
}
