/*
 * Covers the CN8N503 window and its screens. One fact connects through FormConnect and builds the
 * window with Program.CreateMainWindow from the kind stored in the config; the others build it
 * with Window and open screens by tag with Open. Meter facts start StandInMeter.OnTcp with
 * cn8n503.txt for the length of Ui.Run, while the image-opening facts start none. Reads are
 * checked against grid cells and fields, writes by changing the field and reading back, and most
 * meter facts end by checking the window log for no Failure. The image facts write Intel HEX files
 * to temp and load them through btnOpen.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Tests.Screens;

namespace Tests
{
    /// <summary>
    /// The SKAT 315E TIRP window (kind CN8N503), written after Main_CN8N403, and its screens
    /// against the stand-in meter.
    /// </summary>
    [Collection("sys.cfg")]
    public class CN8N503Tests : SysCfgTests
    {
        [Fact]
        public void Connecting_to_a_TIRP_meter_starts_its_window_with_the_thirteen_screens_behind_the_licence()
        {
            using (StandInMeter.OnTcp("cn8n503.txt", "12345678"))
                Ui.Run(() =>
                {
                    PRIRALIO.FormConnect connect = new PRIRALIO.FormConnect();
                    connect.Show();
                    ComboBox types = Find<ComboBox>(connect, "cmbProtocol");
                    // FindStringExact returns -1 when the name is missing, which clears the
                    // selection rather than picking another meter.
                    types.SelectedIndex = types.FindStringExact("SKAT 315E TIRP");
                    Find<Button>(connect, "btnConnect").PerformClick();
                    Assert.True(connect.bConnected);
                    IniFiles.IniFiles ini = Cfg();
                    Form main = PRIRALIO.Program.CreateMainWindow(ini.ReadStrValue("Config", "MeterKind", ""));
                    main.Show();
                    TreeView tree = Find<TreeView>(main, "treeView1");
                    // Only the two-level tree is flattened: groups and their screens, and each
                    // group's children count as leaves.
                    TreeNode[] leaves = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).ToArray();
                    Assert.Equal(13, leaves.Length);
                    Assert.Equal("Meter information", leaves[0].Text);
                    tree.SelectedNode = leaves[0];
                    // The licence check refuses the first screen, leaving pnMain empty.
                    Assert.Empty(Find<Panel>(main, "pnMain").Controls);
                    main.Close();
                });
        }

        [Fact]
        public void ReadMeterInfo_reads_the_rows_of_the_meter_kind()
        {
            using (StandInMeter.OnTcp("cn8n503.txt", "12345678"))
                Ui.Run(() =>
                {
                    Form main = Window("CN8N503");
                    UserControl info = Open(main, "ReadMeterInfo");
                    Find<Button>(info, "btnReadMeter").PerformClick();
                    DataGridView grid = Find<DataGridView>(info, "dataGridView1");
                    // Exactly two rows, in this order, each cell value turned to text before
                    // comparing.
                    Assert.Equal(new[] { "AB00000000012", "V01.02" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["ReturnData"].Value.ToString()));
                    main.Close();
                });
        }

        [Fact]
        public void ReadInstantaneousData_shows_the_captured_values_scaled_with_units()
        {
            using (StandInMeter.OnTcp("cn8n503.txt", "12345678"))
                Ui.Run(() =>
                {
                    Form main = Window("CN8N503");
                    UserControl instant = Open(main, "ReadInstantaneousData");
                    Find<Button>(instant, "btnReadMeter").PerformClick();
                    DataGridView grid = Find<DataGridView>(instant, "dataGridView1");
                    Assert.Equal(6, grid.Rows.Count);
                    Assert.Equal("230 V", grid.Rows[0].Cells["ReturnData"].Value);
                    Assert.Equal("5 A", grid.Rows[3].Cells["ReturnData"].Value);
                    // If txtCT1 is empty the expected "20" meets "" and the fact fails. Otherwise
                    // the two boxes are divided as decimals, for example 100 and 5 give 20.
                    Assert.Equal("20", Find<TextBox>(instant, "txtCT1").Text.Length > 0 ? (Convert.ToDecimal(Find<TextBox>(instant, "txtCT1").Text) / Convert.ToDecimal(Find<TextBox>(instant, "txtCT2").Text)).ToString() : "");
                    Assert.DoesNotContain("Failure", Log(main));
                    main.Close();
                });
        }

        [Fact]
        public void ReadDemand_shows_each_maximum_demand_with_its_time()
        {
            using (StandInMeter.OnTcp("cn8n503.txt", "12345678"))
                Ui.Run(() =>
                {
                    Form main = Window("CN8N503");
                    UserControl demand = Open(main, "ReadDemand");
                    Find<Button>(demand, "btnReadMeter").PerformClick();
                    DataGridView grid = Find<DataGridView>(demand, "dataGridView1");
                    Assert.Equal(6, grid.Rows.Count);
                    // The first demand holds the value and its time joined by two dashes.
                    Assert.Equal("1.5 kW--15/01/2026 10:00:00", grid.Rows[0].Cells["ReturnData"].Value);
                    main.Close();
                });
        }

        [Fact]
        public void CTPT_reads_the_ratios_and_written_ratios_read_back()
        {
            using (StandInMeter.OnTcp("cn8n503.txt", "12345678"))
                Ui.Run(() =>
                {
                    Form main = Window("CN8N503");
                    UserControl ctpt = Open(main, "CTPT");
                    Tick(ctpt, "ckCT", "ckVT");
                    Find<Button>(ctpt, "btnReadMeter").PerformClick();
                    Assert.Equal(100m, Find<NumericUpDown>(ctpt, "numCT1").Value);
                    Assert.Equal(5m, Find<NumericUpDown>(ctpt, "numCT2").Value);
                    // The VT ratio is read as the combo box text.
                    Assert.Equal("1/1", Find<ComboBox>(ctpt, "cmbVT").Text);
                    Find<RadioButton>(ctpt, "rbtnCT2").Checked = true;
                    Find<NumericUpDown>(ctpt, "numCT1").Value = 200m;
                    // The text is set directly, so the written ratio is whatever the combo shows.
                    Find<ComboBox>(ctpt, "cmbVT").Text = "66kV/100V";
                    Find<Button>(ctpt, "btnWriteMeter").PerformClick();
                    Find<NumericUpDown>(ctpt, "numCT1").Value = 1m;
                    // Index 0 changes the combo text so the read has to restore 66kV/100V.
                    Find<ComboBox>(ctpt, "cmbVT").SelectedIndex = 0;
                    Find<Button>(ctpt, "btnReadMeter").PerformClick();
                    Assert.Equal(200m, Find<NumericUpDown>(ctpt, "numCT1").Value);
                    Assert.Equal("66kV/100V", Find<ComboBox>(ctpt, "cmbVT").Text);
                    Assert.DoesNotContain("Failure", Log(main));
                    main.Close();
                });
        }

        [Fact]
        public void OtherEventData_reads_the_event_logs_of_the_kind_and_clears_them()
        {
            using (StandInMeter.OnTcp("cn8n503.txt", "12345678"))
                Ui.Run(() =>
                {
                    Form main = Window("CN8N503");
                    UserControl other = Open(main, "OtherEventData");
                    CheckedListBox list = Find<CheckedListBox>(other, "listEvent");
                    // Cast<string> needs every item to be a string, and the list must hold exactly
                    // these two logs in this order.
                    Assert.Equal(new[] { "Event log", "Power failures" }, list.Items.Cast<string>());
                    list.SetItemChecked(0, true);
                    list.SetItemChecked(1, true);
                    Find<RadioButton>(other, "rbAllData").Checked = true;
                    Find<Button>(other, "btnReadMeter").PerformClick();
                    DataGridView grid = Find<DataGridView>(other, "dataGridView1");
                    // Both logs read with all data give three rows together.
                    Assert.Equal(3, grid.Rows.Count);
                    Assert.Equal("02/01/2026 08:00:00", grid.Rows[1].Cells["BeginTime"].Value);
                    // btnWriteMeter is clicked after the read, and the log check that follows
                    // covers it too.
                    Find<Button>(other, "btnWriteMeter").PerformClick();
                    Assert.DoesNotContain("Failure", Log(main));
                    main.Close();
                });
        }

        [Fact]
        public void ReadLoadProfile_Instant_reads_the_records_between_the_dates()
        {
            using (StandInMeter.OnTcp("cn8n503.txt", "12345678"))
                Ui.Run(() =>
                {
                    Form main = Window("CN8N503");
                    UserControl profile = Open(main, "ReadLoadProfile_Instant");
                    Find<RadioButton>(profile, "rbSelectTime").Checked = true;
                    Find<DateTimePicker>(profile, "dtTimeFrom").Value = new DateTime(2026, 1, 1, 0, 10, 0);
                    Find<DateTimePicker>(profile, "dtTimeTo").Value = new DateTime(2026, 1, 1, 0, 40, 0);
                    Find<Button>(profile, "btnReadMeter").PerformClick();
                    // Two records fall between 00:10 and 00:40.
                    Assert.Equal(2, Find<DataGridView>(profile, "dataGridView1").Rows.Count);
                    Assert.DoesNotContain("Failure", Log(main));
                    main.Close();
                });
        }
    
        [Fact]
        public void MeterPara_and_EventParameter_read_the_meter()
        {
            using (StandInMeter.OnTcp("cn8n503.txt", "12345678"))
                Ui.Run(() =>
                {
                    Form main = Window("CN8N503");
                    UserControl para = Open(main, "MeterPara");
                    Tick(para, "ckMeterNumber", "cbDevice");
                    Find<Button>(para, "btnReadMeter").PerformClick();
                    Assert.Equal("AB00000000012", Find<TextBox>(para, "txtMeterNo").Text);
                    Assert.Equal(48, Find<NumericUpDown>(para, "nudDevice").Value);
                    // A second screen is opened in the same window, so the Failure check covers
                    // both screens.
                    UserControl ev = Open(main, "EventParameter");
                    Tick(ev, "ckOverVoltageValue", "ckRatio");
                    Find<Button>(ev, "btnReadMeter").PerformClick();
                    Assert.Equal(260m, Find<NumericUpDown>(ev, "numOverVoltageValue").Value);
                    Assert.Equal(2m, Find<NumericUpDown>(ev, "numRatio").Value);
                    Assert.DoesNotContain("Failure", Log(main));
                    main.Close();
                });
        }

        [Fact]
        public void BillingData_and_ReadLoadProfile_MD_read_their_profiles()
        {
            using (StandInMeter.OnTcp("cn8n503.txt", "12345678"))
                Ui.Run(() =>
                {
                    Form main = Window("CN8N503");
                    UserControl billing = Open(main, "BillingData");
                    main.Width = 1200; // narrower than designed, so the billing columns scroll
                    // The first read uses the default billing kind with all data; the daily kind
                    // is then read on the same screen.
                    Find<RadioButton>(billing, "rbAllData").Checked = true;
                    Find<Button>(billing, "btnReadMeter").PerformClick();
                    Find<RadioButton>(billing, "rbEnergy_Day").Checked = true;
                    Find<Button>(billing, "btnReadMeter").PerformClick();
                    Assert.Equal(2, Find<DataGridView>(billing, "dataGridView1").Rows.Count);
                    UserControl profile = Open(main, "ReadLoadProfile_MD");
                    Find<RadioButton>(profile, "rbAllData").Checked = true;
                    Find<Button>(profile, "btnReadMeter").PerformClick();
                    // All four load-profile records are read when no range is chosen.
                    Assert.Equal(4, Find<DataGridView>(profile, "dataGridView1").Rows.Count);
                    Assert.DoesNotContain("Failure", Log(main));
                    main.Close();
                });
        }

        [Fact]
        public void CurAndVolEventData_reads_the_ticked_event_log()
        {
            using (StandInMeter.OnTcp("cn8n503.txt", "12345678"))
                Ui.Run(() =>
                {
                    Form main = Window("CN8N503");
                    UserControl events = Open(main, "CurAndVolEventData");
                    // Only the first log in listEvent is read.
                    Find<CheckedListBox>(events, "listEvent").SetItemChecked(0, true);
                    Find<RadioButton>(events, "rbAllData").Checked = true;
                    Find<Button>(events, "btnReadMeter").PerformClick();
                    Assert.Equal(2, Find<DataGridView>(events, "dataGridView1").Rows.Count);
                    Assert.DoesNotContain("Failure", Log(main));
                    main.Close();
                });
        }

        [Fact]
        public void FirmwareUpgrade_without_an_image_file_says_so()
        {
            using (StandInMeter.OnTcp("cn8n503.txt", "12345678"))
                Ui.Run(() =>
                {
                    Form main = Window("CN8N503");
                    UserControl upgrade = Open(main, "FirmwareUpgrade");
                    // Writing with no image opened produces the message checked after the run.
                    Find<Button>(upgrade, "btnWriteMeter").PerformClick();
                    main.Close();
                });
            Assert.Equal(new[] { "The image file cannot be loaded" }, Ui.Messages);
        }
    
        [Fact]
        public void FirmwareUpgrade_opens_an_Intel_HEX_image_in_blocks_of_256_bytes()
        {
            // The .HEX name is appended to the temp name, and that file is the one deleted at the
            // end.
            string file = System.IO.Path.GetTempFileName() + ".HEX";
            // Twenty data records follow the address record. Each has byte count 10 (16 bytes), a
            // four-digit address i*16, type 00, sixteen copies of byte i, and 00 in the checksum
            // place.
            System.IO.File.WriteAllLines(file, new[] { ":020000040800F2" }
                .Concat(Enumerable.Range(0, 20).Select(i => ":10" + (i * 16).ToString("X4") + "00" + string.Concat(Enumerable.Repeat((i % 256).ToString("X2"), 16)) + "00"))
                .Concat(new[] { ":00000001FF" }));
            Ui.Files.Enqueue(file);
            Ui.Run(() =>
            {
                Form main = Window("CN8N503");
                UserControl upgrade = Open(main, "FirmwareUpgrade");
                Find<Button>(upgrade, "btnOpen").PerformClick();
                // 20 records of 16 bytes make 320 bytes: one full 256-byte block plus 64 bytes,
                // hence two rows.
                Assert.Equal(2, Find<DataGridView>(upgrade, "dgvImageData").Rows.Count);
                Assert.Equal("524", Find<TextBox>(upgrade, "tbSize").Text);
                main.Close();
            });
            System.IO.File.Delete(file);
        }

        [Fact]
        public void FirmwareUpgrade_opens_an_Intel_HEX_image_at_address_zero_in_blocks_of_256_bytes()
        {
            string file = System.IO.Path.GetTempFileName() + ".HEX";
            // Same layout as the previous image, but the address record sets address zero.
            System.IO.File.WriteAllLines(file, new[] { ":020000040000FA" }
                .Concat(Enumerable.Range(0, 20).Select(i => ":10" + (i * 16).ToString("X4") + "00" + string.Concat(Enumerable.Repeat(i.ToString("X2"), 16)) + "00"))
                .Concat(new[] { ":00000001FF" }));
            Ui.Files.Enqueue(file);
            Ui.Run(() =>
            {
                Form main = Window("CN8N503");
                UserControl upgrade = Open(main, "FirmwareUpgrade");
                Find<Button>(upgrade, "btnOpen").PerformClick();
                DataGridView blocks = Find<DataGridView>(upgrade, "dgvImageData");
                // With address zero the blocks start at 0 and at 100 hex, which is 256.
                Assert.Equal(new[] { "00000000", "00000100" }, blocks.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Address"].Value));
                // Byte F0 (240) of the first block lies in record 15 (240 / 16), whose bytes are
                // all 0F.
                Assert.Equal("0F", blocks.Rows[0].Cells["F0"].Value);
                main.Close();
            });
            System.IO.File.Delete(file);
        }
    }
}
