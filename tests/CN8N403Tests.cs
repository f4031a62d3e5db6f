/*
 * Exercises the CN8N403 window and its screens. One fact goes through FormConnect and then
 * Program.CreateMainWindow, with the kind that connecting stored in the config; the rest build the
 * window with Window and open screens with Open. Facts that talk to the meter wrap Ui.Run in a
 * using that starts StandInMeter.OnTcp with cn8n403.txt and disposes it after the run. Facts that
 * only check refusals or settings start no meter and expect an empty log. Write facts clear or
 * change a field before reading again, so the asserts depend on the meter's reply.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PRIRALIO;
using Xunit;
using static Tests.Screens;

namespace Tests
{
    /// <summary>
    /// The SKAT 315E SIRD window (kind CN8N403) and its screens, created as Program and the
    /// window's ShowChildForm create them.
    /// </summary>
    [Collection("sys.cfg")]
    public class CN8N403Tests : SysCfgTests
    {
        [Fact]
        public void Connecting_to_a_SIRD_meter_starts_its_window_and_the_licence_keeps_the_screens_shut()
        {
            // The using covers only the Ui.Run call, so the meter stops as soon as the run
            // returns.
            using (StandInMeter.OnTcp("cn8n403.txt", "12345678"))
                Ui.Run(() =>
                {
                    FormConnect connect = new FormConnect();
                    connect.Show();
                    ComboBox types = Find<ComboBox>(connect, "cmbProtocol");
                    // FindStringExact returns -1 when no item matches, which clears the selection,
                    // and the connect would then not reach this meter kind.
                    types.SelectedIndex = types.FindStringExact("SKAT 315E SIRD");
                    Find<Button>(connect, "btnConnect").PerformClick();
                    Assert.True(connect.bConnected);
                    IniFiles.IniFiles ini = Cfg();
                    // The window is built from the kind the connect stored, the same way Program
                    // builds it.
                    Form main = Program.CreateMainWindow(ini.ReadStrValue("Config", "MeterKind", ""));
                    main.Show();
                    TreeView tree = Find<TreeView>(main, "treeView1");
                    // Screens are found by their Tag rather than by position. Single throws if no
                    // leaf, or more than one, is tagged BillingData.
                    TreeNode billing = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => (string)n.Tag == "BillingData");
                    tree.SelectedNode = billing;
                    // Selecting the screen is refused by the licence check, so pnMain stays empty.
                    Assert.Empty(Find<Panel>(main, "pnMain").Controls);
                    main.Close();
                });
        }

        [Fact]
        public void The_window_opens_with_a_font_size_that_is_not_a_number()
        {
            // A value that is not a number must not stop the window from opening; the tree then
            // uses 13-point text.
            Cfg().WriteStrValue("Config", "MenuFontSize", "large");
            Ui.Run(() =>
            {
                Form main = Window("CN8N403");
                Assert.Equal(13f, Find<TreeView>(main, "treeView1").Font.Size);
                main.Close();
            });
        }

        [Fact]
        public void The_administrator_gets_read_and_write_on_the_parameters()
        {
            Ui.Run(() =>
            {
                Form main = Window("CN8N403");
                // No meter is started: the check is only that both buttons are enabled on the
                // parameters screen.
                UserControl para = Open(main, "MeterPara");
                Assert.True(Find<Button>(para, "btnReadMeter").Enabled);
                Assert.True(Find<Button>(para, "btnWriteMeter").Enabled);
                main.Close();
            });
        }

        [Fact]
        public void A_key_that_is_not_16_characters_is_refused_before_anything_is_sent()
        {
            Ui.Run(() =>
            {
                Form main = Window("CN8N403");
                UserControl para = Open(main, "MeterPara");
                Find<CheckBox>(para, "ckAesKey").Checked = true;
                // Ten characters, short of the sixteen needed.
                Find<TextBox>(para, "txtAesKey").Text = "0123456789";
                Find<Button>(para, "btnWriteMeter").PerformClick();
                // An empty log shows the key was refused before any request was made; the reason
                // goes to a message instead.
                Assert.Equal("", Log(main));
                main.Close();
            });
            // Ui.Messages is checked after the run, once the window is closed.
            Assert.Equal(new[] { "The key must have 16 characters" }, Ui.Messages);
        }
    
        [Fact]
        public void MeterPara_reads_the_meter_and_a_written_number_reads_back()
        {
            using (StandInMeter.OnTcp("cn8n403.txt", "12345678"))
                Ui.Run(() =>
                {
                    Form main = Window("CN8N403");
                    UserControl para = Open(main, "MeterPara");
                    // Several boxes are ticked, so one read fills all five fields.
                    Tick(para, "ckMeterNumber", "ckCountWay_DL", "ckDigiNums", "ckCalcWay", "cbDevice");
                    Find<Button>(para, "btnReadMeter").PerformClick();
                    Assert.Equal("AB00000000012", Find<TextBox>(para, "txtMeterNo").Text);
                    Assert.Equal(0, Find<ComboBox>(para, "cbCountWay_DL").SelectedIndex);
                    Assert.Equal(2, Find<ComboBox>(para, "cbDigiNums").SelectedIndex);
                    Assert.Equal(1, Find<ComboBox>(para, "cbCalcWay").SelectedIndex);
                    // The device address reads 48, matching the last argument given to
                    // StandInMeter.OnTcp in the BN90001 tests.
                    Assert.Equal(48, Find<NumericUpDown>(para, "nudDevice").Value);
                    Tick(para, "ckMeterNumber");
                    Find<TextBox>(para, "txtMeterNo").Text = "CD00000000345";
                    Find<Button>(para, "btnWriteMeter").PerformClick();
                    // The number box is emptied so the read must refill it from the meter.
                    Find<TextBox>(para, "txtMeterNo").Text = "";
                    Find<Button>(para, "btnReadMeter").PerformClick();
                    Assert.Equal("CD00000000345", Find<TextBox>(para, "txtMeterNo").Text);
                    // The log covers both reads and the write, so no step of the round trip may
                    // fail.
                    Assert.DoesNotContain("Failure", Log(main));
                    main.Close();
                });
        }
    
        [Fact]
        public void EventParameter_reads_the_limits_scaled_and_a_written_limit_reads_back()
        {
            using (StandInMeter.OnTcp("cn8n403.txt", "12345678"))
                Ui.Run(() =>
                {
                    Form main = Window("CN8N403");
                    UserControl ev = Open(main, "EventParameter");
                    // The limits come back scaled, as whole volts and seconds in the boxes.
                    Tick(ev, "ckLowVoltageValue1", "ckLowVoltageTime", "ckOverVoltageValue", "ckCutPhaseValue");
                    Find<Button>(ev, "btnReadMeter").PerformClick();
                    Assert.Equal(200m, Find<NumericUpDown>(ev, "numLowVoltageValue1").Value);
                    Assert.Equal(60m, Find<NumericUpDown>(ev, "numLowVoltageTime").Value);
                    Assert.Equal(260m, Find<NumericUpDown>(ev, "numOverVoltageValue").Value);
                    Assert.Equal(120m, Find<NumericUpDown>(ev, "numCutPhaseValue").Value);
                    Tick(ev, "ckLowVoltageValue1");
                    // 187.5 has a fraction, so the round trip fails if the meter keeps only whole
                    // volts.
                    Find<NumericUpDown>(ev, "numLowVoltageValue1").Value = 187.5m;
                    Find<Button>(ev, "btnWriteMeter").PerformClick();
                    // Setting the box to 0 requires numLowVoltageValue1's Minimum to be at most 0,
                    // or the NumericUpDown throws.
                    Find<NumericUpDown>(ev, "numLowVoltageValue1").Value = 0m;
                    Find<Button>(ev, "btnReadMeter").PerformClick();
                    Assert.Equal(187.5m, Find<NumericUpDown>(ev, "numLowVoltageValue1").Value);
                    Assert.DoesNotContain("Failure", Log(main));
                    main.Close();
                });
        }

        [Fact]
        public void BillingData_shows_each_billing_period_in_a_column()
        {
            using (StandInMeter.OnTcp("cn8n403.txt", "12345678"))
                Ui.Run(() =>
                {
                    Form main = Window("CN8N403");
                    UserControl billing = Open(main, "BillingData");
                    main.Width = 1200; // narrower than designed, so the billing columns scroll
                    // The radios are checked by setting Checked, with no click.
                    Find<RadioButton>(billing, "rbEnergy").Checked = true;
                    Find<RadioButton>(billing, "rbAllData").Checked = true;
                    Find<Button>(billing, "btnReadMeter").PerformClick();
                    DataGridView grid = Find<DataGridView>(billing, "dataGridView1");
                    // Three rows and four columns: the periods run across the columns rather than
                    // down the rows.
                    Assert.Equal(3, grid.Rows.Count);
                    Assert.Equal(4, grid.Columns.Count);
                    Assert.Equal("01/02/2026 00:00:00", grid.Rows[0].Cells[2].Value);
                    // The cell value is turned to text with ToString because it need not be held
                    // as a string.
                    Assert.Equal("2001", grid.Rows[1].Cells[2].Value.ToString());
                    // A second read on the same screen must also run without a failure line.
                    Find<Button>(billing, "btnReadMeter").PerformClick();
                    Assert.DoesNotContain("Failure", Log(main));
                    main.Close();
                });
        }

        [Fact]
        public void ReadLoadProfile_MD_reads_only_the_records_between_the_dates()
        {
            using (StandInMeter.OnTcp("cn8n403.txt", "12345678"))
                Ui.Run(() =>
                {
                    Form main = Window("CN8N403");
                    UserControl profile = Open(main, "ReadLoadProfile_MD");
                    Find<RadioButton>(profile, "rbSelectTime").Checked = true;
                    Find<DateTimePicker>(profile, "dtTimeFrom").Value = new DateTime(2026, 1, 1, 0, 15, 0);
                    Find<DateTimePicker>(profile, "dtTimeTo").Value = new DateTime(2026, 1, 1, 1, 15, 0);
                    Find<Button>(profile, "btnReadMeter").PerformClick();
                    // Only two records fall between 00:15 and 01:15, so the range is applied to
                    // what the meter returns.
                    Assert.Equal(2, Find<DataGridView>(profile, "dataGridView1").Rows.Count);
                    Assert.DoesNotContain("Failure", Log(main));
                    main.Close();
                });
        }

        [Fact]
        public void ReadLoadProfile_MD_refuses_a_start_after_the_end()
        {
            Ui.Run(() =>
            {
                Form main = Window("CN8N403");
                UserControl profile = Open(main, "ReadLoadProfile_MD");
                Find<RadioButton>(profile, "rbSelectTime").Checked = true;
                Find<DateTimePicker>(profile, "dtTimeFrom").Value = new DateTime(2026, 1, 2);
                // The start is a day after the end, so the screen refuses before reading.
                Find<DateTimePicker>(profile, "dtTimeTo").Value = new DateTime(2026, 1, 1);
                Find<Button>(profile, "btnReadMeter").PerformClick();
                // An empty log shows no request was sent; the refusal is the message checked after
                // the run.
                Assert.Equal("", Log(main));
                main.Close();
            });
            Assert.Equal(new[] { "The time is not valid." }, Ui.Messages);
        }

        [Fact]
        public void ClearData_runs_the_ticked_clear_actions()
        {
            using (StandInMeter.OnTcp("cn8n403.txt", "12345678"))
                Ui.Run(() =>
                {
                    Form main = Window("CN8N403");
                    UserControl clear = Open(main, "ClearData");
                    Tick(clear, "ckClearEvent", "ckClearAll");
                    Find<Button>(clear, "btnWriteMeter").PerformClick();
                    // Counting by split: a log holding Success three times splits into four parts,
                    // so subtracting one gives 3.
                    Assert.Equal(3, Log(main).Split(new[] { "Success" }, StringSplitOptions.None).Length - 1);
                    Assert.DoesNotContain("Failure", Log(main));
                    main.Close();
                });
        }
    }
}
