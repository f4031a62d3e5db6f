using System;
using System.Linq;
using System.Windows.Forms;
using PRIRALIO;
using Xunit;
using static Tests.Screens;

namespace Tests
{
    /// <summary>
    /// The SKAT 115E SIRD/SIROD window (kind BH10005, Main_jallavik, laid out by its resx) and its
    /// screens, created as Program and ShowChildForm create them, behind the licence check.
    /// </summary>
    [Collection("sys.cfg")]
    public class BH10005Tests : SysCfgTests
    {
        /// <summary>
        /// Resets the static interval unit after the base cleanup, because several tests set it to
        /// 1 and the value would otherwise carry into the next test, such as the theory case that
        /// expects 15 for unit 0.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            CfgFile.iIntervalUnit = 0;
        }

        [Fact]
        public void The_start_opens_the_laid_out_window_whose_tree_opens_each_screen_with_the_admin_rights()
        {
            Ui.Run(() =>
            {
                Form main = Window("BH10005");
                Assert.Equal("Main_jallavik", main.GetType().Name);
                Assert.False(main.Controls.Find("menuStrip1", true).Single().Visible);
                Assert.Equal(Orientation.Horizontal, main.Controls.Find("splitContainer3", true).OfType<SplitContainer>().Single().Orientation);
                Assert.Equal(DockStyle.Fill, main.Controls.Find("pnMain", true).Single().Dock);
                string[] tags = TreeTags(main);
                Assert.Equal(new[] { "BillingData", "ReadLoadProfile_MD", "ReadLoadProfile_Instant", "ProfileConfig_MD", "EventParameter" }, tags);
                // Each button on every screen must be enabled; the message "tag.buttonName" names
                // the screen and button that failed.
                foreach (string tag in tags)
                    Assert.All(Buttons(Open(main, tag)), b => Assert.True(b.Enabled, tag + "." + b.Name));
                main.Close();
            });
        }

        /// <summary>
        /// The load profile test picks times 15 and 45 minutes after this day's midnight.
        /// </summary>
        static readonly DateTime Day = new DateTime(2026, 12, 1);

        [Fact]
        public void FormConnect_finds_the_meter_and_its_interval_unit_and_the_start_opens_its_window()
        {
            // Starting from 0 means the later check for 1 can only pass if FormConnect set the
            // unit from the meter's reply.
            CfgFile.iIntervalUnit = 0;
            using (StandInMeter.OnTcp("skat115sird.txt"))
                Ui.Run(() =>
                {
                    FormConnect connect = new FormConnect();
                    connect.Show();
                    ComboBox types = Find<ComboBox>(connect, "cmbProtocol");
                    // FindStringExact returns -1 when no item matches, which would leave no
                    // protocol selected.
                    types.SelectedIndex = types.FindStringExact("SKAT 115E SIRD/SIROD");
                    Find<Button>(connect, "btnConnect").PerformClick();
                    Assert.True(connect.bConnected);
                    connect.Close();
                    // The connect step records the kind under Config/MeterKind, and the window is
                    // then opened for that same kind.
                    Assert.Equal("BH10005", Cfg().ReadStrValue("Config", "MeterKind", ""));
                    Assert.Equal(1, CfgFile.iIntervalUnit);
                    Form main = Window("BH10005");
                    Assert.Equal("Main_jallavik", main.GetType().Name);
                    main.Close();
                });
        }

        [Fact]
        public void BillingData_reads_the_energy_billing_entries_newest_first()
        {
            using (StandInMeter.OnTcp("skat115sird.txt"))
                Ui.Run(() =>
                {
                    Form main = Window("BH10005");
                    Control screen = Open(main, "BillingData");
                    main.Width = 1200; // narrower than designed, so the billing columns scroll
                    Find<Button>(screen, "btnReadMeter").PerformClick();
                    DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                    // Row 0 holds the timestamp, which starts with the day written day first, and
                    // row 1 holds the energy values.
                    Assert.Equal("12345", grid.Rows[1].Cells["Data1"].Value);
                    Assert.Equal("10000", grid.Rows[1].Cells["Data2"].Value);
                    Assert.StartsWith("01/12/2026", (string)grid.Rows[0].Cells["Data1"].Value);
                    // A second read on the same screen must also succeed: the log may hold no
                    // Failure text from either read.
                    Find<Button>(screen, "btnReadMeter").PerformClick();
                    Assert.DoesNotContain(new Language().GetLanguage("Failure"), Log(main));
                    main.Close();
                });
        }

        [Fact]
        public void ReadLoadProfile_MD_reads_the_rows_between_the_dates_chosen()
        {
            using (StandInMeter.OnTcp("skat115sird.txt"))
                Ui.Run(() =>
                {
                    Form main = Window("BH10005");
                    Control screen = Open(main, "ReadLoadProfile_MD");
                    // The date pickers only apply when rbSelectTime is checked; the window from
                    // 00:15 to 00:45 yields exactly three rows.
                    Find<RadioButton>(screen, "rbSelectTime").Checked = true;
                    Find<DateTimePicker>(screen, "dtTimeFrom").Value = Day.AddMinutes(15);
                    Find<DateTimePicker>(screen, "dtTimeTo").Value = Day.AddMinutes(45);
                    Find<Button>(screen, "btnReadMeter").PerformClick();
                    DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                    // The grid's new-row placeholder is skipped, so only the read rows count.
                    Assert.Equal(new[] { "200", "300", "400" }, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => (string)r.Cells[2].Value));
                    Assert.Contains(new Language().GetLanguage("Success"), Log(main));
                    main.Close();
                });
        }

        [Fact]
        public void ReadLoadProfile_Instant_reads_the_voltage_scaled()
        {
            using (StandInMeter.OnTcp("skat115sird.txt"))
                Ui.Run(() =>
                {
                    Form main = Window("BH10005");
                    Control screen = Open(main, "ReadLoadProfile_Instant");
                    Find<RadioButton>(screen, "rbAllData").Checked = true;
                    Find<Button>(screen, "btnReadMeter").PerformClick();
                    DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                    // Any cell in any row holding the string 230 passes, so the check does not
                    // depend on column order.
                    Assert.Contains(grid.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>()), c => "230".Equals(c.Value));
                    main.Close();
                });
        }

        [Fact]
        public void ProfileConfig_MD_reads_the_interval_and_channels_and_writes_them_back()
        {
            // The meter's firmware is not V01.00/V01.01: FormConnect takes its interval in seconds.
            CfgFile.iIntervalUnit = 1;
            using (StandInMeter.OnTcp("skat115sird.txt"))
                Ui.Run(() =>
                {
                    Form main = Window("BH10005");
                    Control screen = Open(main, "ProfileConfig_MD");
                    // With the unit at 1, the meter's 15-minute interval shows as 900, and the
                    // read fills two OBIS channels.
                    Find<Button>(screen, "btnRead").PerformClick();
                    DataGridView grid = Find<DataGridView>(screen, "gridProfileItems");
                    Assert.Equal(new[] { "0.0.1.0.0.255", "1.0.1.8.0.255" }, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => (string)r.Cells["OBIS"].Value));

                    ComboBox interval = Find<ComboBox>(screen, "cbInterval");
                    Assert.Equal("900", interval.Text);
                    interval.SelectedIndex = interval.Items.IndexOf("1800");
                    TreeView tree = Find<TreeView>(screen, "treeAllProfileItems");
                    // Checking the tree node tagged 7010 appends its channel to the grid before
                    // the write.
                    tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Tag.ToString() == "7010").Checked = true;
                    Find<Button>(screen, "btnWrite").PerformClick();
                    // Setting the combo to another item before reading again means the 1800 seen
                    // afterwards must come from the meter.
                    interval.SelectedIndex = 0;
                    Find<Button>(screen, "btnRead").PerformClick();
                    Assert.Equal("1800", interval.Text);
                    // The channel added from the tree is read back as the last row.
                    Assert.Equal("1.0.32.7.0.255", grid.Rows[grid.Rows.Count - 1].Cells["OBIS"].Value);
                    main.Close();
                });
        }

        [Fact]
        public void ProfileConfig_MD_writes_an_empty_channel_list_when_the_grid_holds_no_rows()
        {
            using (StandInMeter.OnTcp("skat115sird.txt"))
                Ui.Run(() =>
                {
                    Form main = Window("BH10005");
                    Control screen = Open(main, "ProfileConfig_MD");
                    DataGridView grid = Find<DataGridView>(screen, "gridProfileItems");
                    // As after a read that matched no item.
                    grid.Rows.Clear();
                    // The empty grid is written, and the read that follows must leave no rows,
                    // showing zero channels were stored.
                    Find<Button>(screen, "btnWrite").PerformClick();
                    Find<Button>(screen, "btnRead").PerformClick();
                    Assert.Equal(0, grid.Rows.Count);
                    main.Close();
                });
        }

        [Fact]
        public void EventParameter_reads_the_under_voltage_threshold_and_writes_a_new_one()
        {
            using (StandInMeter.OnTcp("skat115sird.txt"))
                Ui.Run(() =>
                {
                    Form main = Window("BH10005");
                    Control screen = Open(main, "EventParameter");
                    Find<CheckBox>(screen, "ckLowVoltageValue1").Checked = true;
                    Find<CheckBox>(screen, "ckLowVoltageTime").Checked = true;
                    Find<Button>(screen, "btnReadMeter").PerformClick();
                    NumericUpDown threshold = Find<NumericUpDown>(screen, "numLowVoltageValue1");
                    Assert.Equal(200m, threshold.Value);
                    Assert.Equal(60m, Find<NumericUpDown>(screen, "numLowVoltageTime").Value);

                    // The fractional value checks that the decimal part survives the write and
                    // read.
                    threshold.Value = 180.5m;
                    Find<Button>(screen, "btnWriteMeter").PerformClick();
                    // Setting the control to its Minimum before reading means 180.5 can only come
                    // back from the meter.
                    threshold.Value = threshold.Minimum;
                    Find<Button>(screen, "btnReadMeter").PerformClick();
                    Assert.Equal(180.5m, threshold.Value);
                    main.Close();
                });
        }

        [Theory]
        [InlineData(0, "15")]
        [InlineData(1, "900")]
        public void The_load_profile_interval_is_offered_in_the_unit_that_FormConnect_found(int unit, string fifteenMinutes)
        {
            // Unit 0 offers minutes and unit 1 offers seconds, so fifteen minutes shows as 15 or
            // as 15 × 60 = 900.
            CfgFile.iIntervalUnit = unit;
            Ui.Run(() =>
            {
                Form main = Window("BH10005");
                Control screen = Open(main, "ProfileConfig_MD");
                Assert.Equal(fifteenMinutes, screen.Controls.Find("cbInterval", true).Single().Text);
                main.Close();
            });
        }

        [Fact]
        public void Checking_profile_items_lists_their_channels_and_more_than_24_are_refused_before_connecting()
        {
            Ui.Run(() =>
            {
                Form main = Window("BH10005");
                Control screen = Open(main, "ProfileConfig_MD");
                TreeView tree = screen.Controls.Find("treeAllProfileItems", true).OfType<TreeView>().Single();
                DataGridView grid = screen.Controls.Find("gridProfileItems", true).OfType<DataGridView>().Single();
                // The first root node holds nine profile items; checking the first one appends
                // 1.0.1.8.0.255 as the last grid row.
                Assert.Equal(9, tree.Nodes[0].Nodes.Count);
                tree.Nodes[0].Nodes[0].Checked = true;
                Assert.Equal("1.0.1.8.0.255", grid.Rows[grid.Rows.Count - 1].Cells["OBIS"].Value);

                // Blank rows are added until Rows.Count reaches 25, one more than the limit.
                while (grid.Rows.Count <= 24)
                    grid.Rows.Add();
                screen.Controls.Find("btnWrite", true).OfType<Button>().Single().PerformClick();
                // The only message shown is Max24Channel.
                Assert.Equal(new[] { new Language().GetLanguage("Max24Channel") }, Ui.Messages);
                // The log has no ShakeHand text, so the write was refused before any handshake.
                Assert.DoesNotContain(new Language().GetLanguage("ShakeHand"), main.Controls.Find("richTextBox", true).Single().Text);
                main.Close();
            });
        }
    }
}
