/*
 * Drives the ZALDEREX meter window through its screens: most tests open one screen, set its
 * controls, click its read or write button and check the grid, text boxes or log that result. Most
 * go through WithMeter with the window kind and Model, whose callback receives the window and
 * casts it to Main_ZALDEREX; two use InWindow, one of them with edited meter data passed to
 * StandInMeter.OnTcp. In most tests, Succeeded(main) follows a read or write before the screen's
 * values are checked. As members of the xUnit collection "sys.cfg", these tests do not run in
 * parallel with other tests of that collection.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PRIRALIO.ZALDEREX;
using Xunit;
using static Tests.Screens;
using static Tests.VALRARATests;

namespace Tests
{
    /// <summary>
    /// The SKAT 315E STIROD window (kind ZALDEREX) and its screens, created as ShowChildForm creates
    /// them (behind the licence check, which refuses here).
    /// </summary>
    [Collection("sys.cfg")]
    public class ZALDEREXTests : SysCfgTests
    {
        [Fact]
        public void Connecting_to_a_SKAT315E_STIROD_starts_its_window_with_the_ten_screens_of_its_folder()
        {
            Connect_and_start("SKAT 315E STIROD", Model, "ZALDEREX", "FirmwareUpgradePatch");
            Ui.Run(() =>
            {
                Form main = Window("ZALDEREX");
                TreeView tree = Find<TreeView>(main, "treeView1");
                // The tree is expected to hold two groups, of 7 and 3 screens, ten in all, with
                // "Firmware upgrade" third in the second group.
                Assert.Equal(new[] { 7, 3 }, tree.Nodes.Cast<TreeNode>().Select(n => n.Nodes.Count));
                Assert.Equal("Firmware upgrade", tree.Nodes[1].Nodes[2].Text);
                main.Close();
            });
        }

        /// <summary>
        /// Model name given to WithMeter, and written as the "model" line of the data used in the
        /// time-failure test.
        /// </summary>
        const string Model = "SKAT315E STIROD";

        [Fact]
        public void ConfigData_grants_the_administrator_every_screen_of_the_tree()
        {
            Ui.Run(() =>
            {
                Form main = Window("ZALDEREX");
                Database.DatabaseTool db = new Database.DatabaseTool(Database.DatabaseFunc.Kind);
                // SelectMany flattens the two groups, so every screen node below the roots is
                // checked, but not the group nodes themselves.
                foreach (TreeNode node in Find<TreeView>(main, "treeView1").Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()))
                {
                    // Exactly one row must exist per screen, matched on the node's Tag as MenuName
                    // with ArtRightCode 3 and meter type ZALDEREX; the Tag is also the assertion
                    // message, naming the screen that fails.
                    System.Data.DataTable rights = db.GetTable("Select * From ArtRightList Where ArtRightCode=3 and MenuName='" + node.Tag + "' and MeterType='ZALDEREX'");
                    Assert.True(rights.Rows.Count == 1 && rights.Rows[0]["CanRead"].ToString() == "True" && rights.Rows[0]["CanWrite"].ToString() == "True", (string)node.Tag);
                }
                main.Close();
            });
        }

        [Fact]
        public void MeterPara_reads_the_settings_from_the_meter()
        {
            WithMeter("ZALDEREX", Model, m =>
            {
                Main_ZALDEREX main = (Main_ZALDEREX)m;
                MeterPara screen = (MeterPara)Open(main, "MeterPara");
                // With ckAll checked, a single read is expected to fill both txtMeterNo and
                // nudDevice.
                Find<CheckBox>(screen, "ckAll").Checked = true;
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
                Assert.Equal("12345678", Find<TextBox>(screen, "txtMeterNo").Text);
                Assert.Equal(32, Find<NumericUpDown>(screen, "nudDevice").Value);
            });
        }

        [Fact]
        public void A_wrong_password_fails_the_handshake_with_its_message_and_nothing_is_read()
        {
            WithMeter("ZALDEREX", Model, m =>
            {
                Main_ZALDEREX main = (Main_ZALDEREX)m;
                // The password is changed in the configuration before the screen is opened and the
                // read is started, so it is in place for the handshake that the click begins.
                Cfg().WriteStrValue("Config", "Password", "11111111");
                MeterPara screen = (MeterPara)Open(main, "MeterPara");
                Find<CheckBox>(screen, "ckMeterNumber").Checked = true;
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Assert.Contains("Handshake......Failure(Authentication failure!)", Log(main));
                Assert.DoesNotContain("Success", Log(main));
                // txtMeterNo must stay empty, showing that the failed handshake stopped the read
                // before any value was filled in.
                Assert.Equal("", Find<TextBox>(screen, "txtMeterNo").Text);
            });
            Assert.Single(Ui.Messages);
        }

        [Fact]
        public void EventParameter_writes_a_threshold_that_reads_back()
        {
            WithMeter("ZALDEREX", Model, m =>
            {
                Main_ZALDEREX main = (Main_ZALDEREX)m;
                EventParameter screen = (EventParameter)Open(main, "EventParameter");
                Find<CheckBox>(screen, "ckLowVoltageValue1").Checked = true;
                Find<NumericUpDown>(screen, "numLowVoltageValue1").Value = 175.5m;
                Find<Button>(screen, "btnWriteMeter").PerformClick();
                // The control is set to another value before the read, so 175.5 can only come back
                // from the meter and not from what the write left in the box.
                Find<NumericUpDown>(screen, "numLowVoltageValue1").Value = 100m;
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
                Assert.Equal(175.5m, Find<NumericUpDown>(screen, "numLowVoltageValue1").Value);
            });
        }

        [Fact]
        public void ReadInstantaneousData_lists_the_values_with_their_units()
        {
            WithMeter("ZALDEREX", Model, m =>
            {
                Main_ZALDEREX main = (Main_ZALDEREX)m;
                ReadInstantaneousData screen = (ReadInstantaneousData)Open(main, "ReadInstantaneousData");
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
                DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                // Seven rows are expected, the first showing its value and unit joined as in
                // "230.15 V".
                Assert.Equal(7, grid.Rows.Count);
                Assert.Equal("230.15 V", Cell(grid, 0, "ReturnData"));
            });
        }

        [Fact]
        public void ReadDemand_lists_the_maximum_demands_with_their_times()
        {
            WithMeter("ZALDEREX", Model, m =>
            {
                Main_ZALDEREX main = (Main_ZALDEREX)m;
                ReadDemand screen = (ReadDemand)Open(main, "ReadDemand");
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
                DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                Assert.Equal(4, grid.Rows.Count);
                // ReturnData joins the value and unit to the time with "--"; the same row 2 text
                // is checked again in the test where a time read fails.
                Assert.Equal("0.3 kvar--15/01/2026 12:00:00", Cell(grid, 2, "ReturnData"));
            });
        }

        [Fact]
        public void ReadDemand_keeps_each_group_in_its_own_rows_when_a_time_read_fails()
        {
            // The meter data file without blank lines, lines starting with "#", and the lines
            // starting with "obj 1 1.0.1.6.0.254"; leaving those out is what makes a time read
            // fail here.
            string[] lines = System.IO.File.ReadAllLines(System.IO.Path.Combine(Root(), "stubs/meter/data/skat315e.txt"))
                .Where(l => l.Trim() != "" && !l.StartsWith("#") && !l.StartsWith("obj 1 1.0.1.6.0.254")).ToArray();
            // StandInMeter.OnTcp receives the filtered lines plus a model line built from Model,
            // and is disposed once the window callback returns.
            using (StandInMeter.OnTcp("meter.txt", "00000000", "17", lines.Concat(new[] { "model " + Model }).ToArray()))
                InWindow("ZALDEREX", m =>
                {
                    ReadDemand screen = (ReadDemand)Open((Main_ZALDEREX)m, "ReadDemand");
                    Find<Button>(screen, "btnReadMeter").PerformClick();
                    DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                    Assert.Equal(4, grid.Rows.Count);
                    // Row 0's ReturnData stays null while row 2 shows the same text as with the
                    // full data, so the failed read does not shift later groups into its rows.
                    Assert.Null(grid.Rows[0].Cells["ReturnData"].Value);
                    Assert.Equal("0.3 kvar--15/01/2026 12:00:00", Cell(grid, 2, "ReturnData"));
                });
        }

        [Fact]
        public void BillingData_reads_the_monthly_and_the_daily_energies()
        {
            WithMeter("ZALDEREX", Model, m =>
            {
                Main_ZALDEREX main = (Main_ZALDEREX)m;
                BillingData screen = (BillingData)Open(main, "BillingData");
                main.Width = 1200; // narrower than designed, so the billing columns scroll
                Find<RadioButton>(screen, "rbEnergy").Checked = true;
                Find<RadioButton>(screen, "rbAllData").Checked = true;
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
                Assert.Equal(3, Find<DataGridView>(screen, "dataGridView1").Rows.Count);
                // The second read uses the same grid, so its two rows must replace the three of
                // the first read rather than add to them.
                Find<RadioButton>(screen, "rbEnergy_Day").Checked = true;
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
                Assert.Equal(2, Find<DataGridView>(screen, "dataGridView1").Rows.Count);
            });
        }

        [Fact]
        public void ReadLoadProfile_MD_reads_the_whole_buffer()
        {
            WithMeter("ZALDEREX", Model, m =>
            {
                Main_ZALDEREX main = (Main_ZALDEREX)m;
                ReadLoadProfile_MD screen = (ReadLoadProfile_MD)Open(main, "ReadLoadProfile_MD");
                // rbAllData asks for the whole buffer, which is expected to come back as four
                // rows.
                Find<RadioButton>(screen, "rbAllData").Checked = true;
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
                Assert.Equal(4, Find<DataGridView>(screen, "dataGridView1").Rows.Count);
            });
        }

        [Fact]
        public void ReadLoadProfile_Instant_reads_the_rows_between_the_dates()
        {
            WithMeter("ZALDEREX", Model, m =>
            {
                Main_ZALDEREX main = (Main_ZALDEREX)m;
                ReadLoadProfile_Instant screen = (ReadLoadProfile_Instant)Open(main, "ReadLoadProfile_Instant");
                Find<RadioButton>(screen, "rbSelectTime").Checked = true;
                // The time range set on the two pickers is expected to hold exactly two rows.
                Find<DateTimePicker>(screen, "dtTimeFrom").Value = new DateTime(2026, 1, 1, 0, 10, 0);
                Find<DateTimePicker>(screen, "dtTimeTo").Value = new DateTime(2026, 1, 1, 0, 40, 0);
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
                Assert.Equal(2, Find<DataGridView>(screen, "dataGridView1").Rows.Count);
            });
        }

        [Fact]
        public void CurAndVolEventData_reads_the_minimum_voltage_events()
        {
            WithMeter("ZALDEREX", Model, m =>
            {
                Main_ZALDEREX main = (Main_ZALDEREX)m;
                CurAndVolEventData screen = (CurAndVolEventData)Open(main, "CurAndVolEventData");
                // Item 10 of listEvent is the one checked, and the fifth grid column, Cells[4], is
                // expected to carry the minimum value with its unit.
                Find<CheckedListBox>(screen, "listEvent").SetItemChecked(10, true);
                Find<RadioButton>(screen, "rbAllData").Checked = true;
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
                DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal("Minimum=200 V", grid.Rows[0].Cells[4].Value);
            });
        }

        [Fact]
        public void OtherEventData_lists_its_event_logs_reads_one_and_clears_it()
        {
            WithMeter("ZALDEREX", Model, m =>
            {
                Main_ZALDEREX main = (Main_ZALDEREX)m;
                OtherEventData screen = (OtherEventData)Open(main, "OtherEventData");
                CheckedListBox events = Find<CheckedListBox>(screen, "listEvent");
                // The screen lists five event logs; only the first is checked, and reading all its
                // data yields one row before btnWriteMeter is clicked.
                Assert.Equal(5, events.Items.Count);
                events.SetItemChecked(0, true);
                Find<RadioButton>(screen, "rbAllData").Checked = true;
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Assert.Equal(1, Find<DataGridView>(screen, "dataGridView1").Rows.Count);
                Find<Button>(screen, "btnWriteMeter").PerformClick();
                // Succeeded follows the write click only; the read above is checked by its row
                // count alone.
                Succeeded(main);
            });
        }

        [Fact]
        public void FirmwareUpgradePatch_without_an_image_stops_after_the_handshake()
        {
            WithMeter("ZALDEREX", Model, m =>
            {
                Main_ZALDEREX main = (Main_ZALDEREX)m;
                FirmwareUpgradePatch screen = (FirmwareUpgradePatch)Open(main, "FirmwareUpgradePatch");
                Find<Button>(screen, "btnWriteMeter").PerformClick();
                // Succeeded is expected even though no image was chosen, and the only message
                // allowed is the image-load one checked after WithMeter returns.
                Succeeded(main);
            });
            Assert.Equal(new[] { "The image file cannot be loaded" }, Ui.Messages);
        }

        [Fact]
        public void FirmwareUpgradePatch_loads_a_HEX_data_record_shorter_than_16_bytes()
        {
            string hex = System.IO.Path.GetTempFileName() + ".hex";
            // Three records in Intel HEX form, the middle one a data record with fewer than 16
            // bytes.
            System.IO.File.WriteAllLines(hex, new[] { ":020000040800F2", ":080000000102030405060708D4", ":00000001FF" });
            InWindow("ZALDEREX", main =>
            {
                FirmwareUpgradePatch screen = (FirmwareUpgradePatch)Open(main, "FirmwareUpgradePatch");
                Ui.Files.Enqueue(hex);
                Find<Button>(screen, "btnOpen").PerformClick();
                DataGridView grid = Find<DataGridView>(screen, "dgvImageData");
                Assert.Equal(1, grid.Rows.Count);
                // The short record still gives one full row: its bytes end at column 07, and
                // column 08 after them holds FF rather than staying empty.
                Assert.Equal("08", grid.Rows[0].Cells["07"].Value);
                Assert.Equal("FF", grid.Rows[0].Cells["08"].Value);
            });
            System.IO.File.Delete(hex);
        }
    }
}
