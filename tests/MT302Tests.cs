/*
 * Drives the MT302 window and its screens through their buttons against a meter process that
 * answers IEC 62056-21 requests from a data file over a pty. Each test then checks grids, the log
 * and the values left in the meter. A test that needs the meter first calls Meter, which writes
 * the data file, starts the meter on one end of the pty and points sys.cfg's COM entry and
 * password at the other. Dispose stops the meter, then the pty, before the base cleanup. Tests
 * that write read the result back through MeterValue, which opens its own Protocol session after
 * the window has closed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PRIRALIO;
using PRIRALIO.SinglePhaseBasic;
using Xunit;
using static Tests.Screens;

namespace Tests
{
    /// <summary>
    /// The IEC 62056-21 meter (kind MT302): the start, Main_SinglePhaseBasic and its screens,
    /// created as Program and the window's ShowChildForm create them, and the modem dial, against
    /// the stand-in meter on a pty pair (the tests run with LD_PRELOAD=libptyshim.so).
    /// </summary>
    [Collection("sys.cfg")]
    public class MT302Tests : SysCfgTests
    {
        /// <summary>
        /// Both stay null until Meter runs, so Dispose uses null-conditional calls for tests that
        /// never start a meter.
        /// </summary>
        private Pty pty;
        private StandInMeter meter;

        /// <summary>Starts the stand-in meter with these data lines on a pty and points sys.cfg at it.</summary>
        private void Meter(params string[] lines)
        {
            pty = new Pty();
            // Each extra line follows the iec form, an address then its value, after the identity
            // and password lines that every call adds.
            File.WriteAllLines(pty.Dir + "/data.txt", new[] { "iecid /SKT5MT302", "iecpassword 00000000" }.Concat(lines));
            meter = new StandInMeter("--serial " + pty.Dir + "/meter", pty.Dir + "/data.txt");
            // The meter listens on the pty's meter end while the application opens the com end.
            // The password here matches the iecpassword line above, so the handshake succeeds
            // unless a test overrides it.
            Cfg().WriteStrValue("COM", "COM", pty.Dir + "/com");
            Cfg().WriteStrValue("Config", "Password_IEC62056", "00000000");
        }

        public override void Dispose()
        {
            meter?.Dispose();
            pty?.Dispose();
            base.Dispose();
        }

        /// <summary>A value of the meter, read over the link as the screens read it.</summary>
        private static string MeterValue(string code)
        {
            // A fresh session with the same password as the meter, so values written by a screen
            // can be checked after its window has closed.
            Protocol.Protocol p = new Protocol.Protocol(1) { Password_IEC62056 = "00000000", MeterAddr = "", SleeppingTime = 20, WaittingTime = 1500 };
            p.SetCom(Cfg().ReadStrValue("COM", "COM", ""), 9600);
            string err = "";
            // A failed handshake fails the test with the error text as its message.
            Assert.True(p.ShakingHand(ref err), err);
            p.MeterCmd = code;
            string value = p.Read();
            p.ResetMeter();
            p.CloseCom();
            return value;
        }

        [Fact]
        public void Connecting_to_the_IEC_meter_starts_the_MT302_window_and_the_licence_keeps_its_screens_shut()
        {
            Meter();
            Ui.Run(() =>
            {
                FormConnect connect = new FormConnect();
                connect.Show();
                ComboBox types = Find<ComboBox>(connect, "cmbProtocol");
                // The protocol is chosen by its display text, and connecting stores MT302 as
                // MeterKind in sys.cfg.
                types.SelectedIndex = types.FindStringExact("MT302 (IEC 62056-21)");
                Find<Button>(connect, "btnConnect").PerformClick();
                Assert.True(connect.bConnected);
                Assert.Equal("MT302", Cfg().ReadStrValue("Config", "MeterKind", ""));
                Form main = Program.CreateMainWindow("MT302");
                main.Show();
                TreeView tree = Find<TreeView>(main, "treeView1");
                // Nodes[1] is the branch holding the TOU node. Selecting that node leaves pnMain
                // empty, so no screen is shown in this setup.
                tree.SelectedNode = tree.Nodes[1].Nodes.Cast<TreeNode>().First(n => (string)n.Tag == "TOU");
                Assert.Empty(Find<Panel>(main, "pnMain").Controls);
                main.Close();
            });
        }

        [Fact]
        public void Instantaneous_values_are_read_into_the_grid_and_the_phasor_diagram()
        {
            Meter("iec 32.7.0 230.1*V", "iec 31.7.0 5.02*A", "iec 15.7.0 1.150*kW", "iec 14.7.0 50.00*Hz");
            Ui.Run(() =>
            {
                Main_SinglePhaseBasic main = (Main_SinglePhaseBasic)Window("MT302");
                UserControl screen = Open(main, "ReadInstantaneousData");
                Find<Button>(screen, "btnReadMeter").PerformClick();
                DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                // Finds the one row whose Obis cell matches and returns its ReturnData cell.
                // Single throws if the grid lists the code twice or not at all.
                string Value(string obis) => (string)grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Obis"].Value == obis).Cells["ReturnData"].Value;
                Assert.Equal("230.1*V", Value("32.7.0"));
                Assert.Equal("50.00*Hz", Value("14.7.0"));
                // 13.7.0 is not among the meter's lines, so its row shows the error text instead
                // of a value.
                Assert.Equal("ER:NOT SUPPORT", Value("13.7.0"));
                Assert.Contains("Success", Log(main));
                main.Close();
            });
        }

        [Fact]
        public void Energy_snapshot_fills_the_consumption_rows_block_by_block()
        {
            // Each block holds five ten-character values n*100+i, so block 1 runs from 0000100.00
            // to 0000104.00 and block 7 starts with 0000700.00. All seven blocks are joined into
            // the one 99.81.3 reply.
            string block(int n) => string.Concat(Enumerable.Range(0, 5).Select(i => (n * 100 + i).ToString("0000000.00")));
            Meter("iec 99.81.3 " + string.Concat(Enumerable.Range(1, 7).Select(block)));
            Ui.Run(() =>
            {
                Main_SinglePhaseBasic main = (Main_SinglePhaseBasic)Window("MT302");
                UserControl screen = Open(main, "ReadCurrentEnergyData");
                Find<Button>(screen, "btnReadMeter").PerformClick();
                DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                // The first block fills ActiveImportEnergy from row 10 to row 14, and the seventh
                // block lands in ReactiveExportEnergy from row 10.
                Assert.Equal("0000100.00", grid.Rows[10].Cells["ActiveImportEnergy"].Value);
                Assert.Equal("0000104.00", grid.Rows[14].Cells["ActiveImportEnergy"].Value);
                Assert.Equal("0000700.00", grid.Rows[10].Cells["ReactiveExportEnergy"].Value);
                main.Close();
            });
        }

        [Fact]
        public void Maximum_demand_shows_each_value_with_the_time_it_happened()
        {
            // Each demand value is paired with a yyMMddHHmm time, so 2612131530 is expected to
            // show as 13/12/26 15:30.
            Meter("iec 1.6.0 002.345*kW", "iec 1.4.0 2612131530", "iec 3.6.2 000.120*kvar", "iec 3.4.2 2611020815");
            Ui.Run(() =>
            {
                Main_SinglePhaseBasic main = (Main_SinglePhaseBasic)Window("MT302");
                UserControl screen = Open(main, "ReadCurrentMDData");
                Find<Button>(screen, "btnReadMeter").PerformClick();
                DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                // The unit is dropped, and the value and time are joined by two spaces. The 3.6.2
                // pair lands in row 2 under ReactiveImportEnergy.
                Assert.Equal("002.345  13/12/26 15:30", grid.Rows[0].Cells["ActiveImportEnergy"].Value);
                Assert.Equal("000.120  02/11/26 08:15", grid.Rows[2].Cells["ReactiveImportEnergy"].Value);
                main.Close();
            });
        }

        [Fact]
        public void Demand_screen_reads_its_listed_addresses()
        {
            Meter("iec 1.6.0 002.345*kW", "iec 2.6.0 000.010*kW");
            Ui.Run(() =>
            {
                Main_SinglePhaseBasic main = (Main_SinglePhaseBasic)Window("MT302");
                UserControl screen = Open(main, "ReadDemand");
                Find<Button>(screen, "btnReadMeter").PerformClick();
                DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                // Row 0 holds the reply to 1.6.0 and row 1 the reply to 2.6.0, each with its unit
                // kept.
                Assert.Equal("002.345*kW", grid.Rows[0].Cells["ReturnData"].Value);
                Assert.Equal("000.010*kW", grid.Rows[1].Cells["ReturnData"].Value);
                main.Close();
            });
        }

        [Fact]
        public void Daily_profile_contents_are_read_as_a_bit_mask_and_a_ticked_item_is_written_back()
        {
            Meter("iec 99.82.1 0000000000000005");
            Ui.Run(() =>
            {
                Main_SinglePhaseBasic main = (Main_SinglePhaseBasic)Window("MT302");
                UserControl screen = Open(main, "ReadDailyProfileConfig");
                // Lets pending window messages run before the checkbox is set.
                Application.DoEvents();
                Find<CheckBox>(screen, "ckLoadConfigSetting").Checked = true;
                Find<Button>(screen, "btnReadMeter").PerformClick();
                // After the read, the label shows the raw mask 0000000000000005 and the node
                // tagged D02T is ticked.
                Assert.Equal("0000000000000005", Find<Label>(screen, "label3").Text);
                TreeView tree = Find<TreeView>(screen, "myTreeView1");
                Assert.True(tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => (string)n.Tag == "D02T").Checked);
                TreeNode bit1 = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => (string)n.Tag == "D01F");
                bit1.Checked = true;
                // Setting Checked in code raises AfterCheck with action Unknown. Calling
                // OnAfterCheck with ByMouse delivers the event as a mouse action instead, as a
                // user's click would.
                typeof(TreeView).GetMethod("OnAfterCheck", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { new TreeViewEventArgs(bit1, TreeViewAction.ByMouse) });
                Find<Button>(screen, "btnWriteMeter").PerformClick();
                main.Close();
            });
            // The write adds bit 1 to the mask that was read, turning 5 into 7.
            Assert.Equal("0000000000000007", MeterValue("99.82.1"));
        }

        [Fact]
        public void A_write_after_a_read_sends_the_mask_that_was_read_not_an_earlier_tick()
        {
            Meter("iec 99.82.1 0000000000000005");
            Ui.Run(() =>
            {
                Main_SinglePhaseBasic main = (Main_SinglePhaseBasic)Window("MT302");
                UserControl screen = Open(main, "ReadDailyProfileConfig");
                Application.DoEvents();
                Find<CheckBox>(screen, "ckLoadConfigSetting").Checked = true;
                TreeView tree = Find<TreeView>(screen, "myTreeView1");
                // Waits up to 100 rounds of 20 ms, about two seconds, for the tree to be filled
                // before a node is looked up.
                for (int i = 0; i < 100 && tree.Nodes.Count == 0; i++) { System.Threading.Thread.Sleep(20); Application.DoEvents(); }
                TreeNode bit1 = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => (string)n.Tag == "D01F");
                bit1.Checked = true;
                typeof(TreeView).GetMethod("OnAfterCheck", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { new TreeViewEventArgs(bit1, TreeViewAction.ByMouse) });
                // The read comes after the tick, so the mask read (5) replaces the ticked state,
                // and the write must send 5, not 7.
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Assert.Equal("0000000000000005", Find<Label>(screen, "label3").Text);
                Find<Button>(screen, "btnWriteMeter").PerformClick();
                main.Close();
            });
            Assert.Equal("0000000000000005", MeterValue("99.82.1"));
        }

        /// <summary>Opens a tab of the tariff screen: a button is clicked only where the user sees it.</summary>
        private static void Tab(UserControl tou, int index)
        {
            Find<TabControl>(tou, "tabControl1").SelectedIndex = index;
        }

        /// <summary>Builds one day profile (two periods), one week and one season, as a user would.</summary>
        private static void Schedule(UserControl tou)
        {
            // cbNums is set first so the spans grid has the two rows filled below.
            Find<ComboBox>(tou, "cbNums").SelectedIndex = 1;
            DataGridView spans = Find<DataGridView>(tou, "dataGridView1");
            spans.Rows[0].Cells[1].Value = "00:00";
            spans.Rows[0].Cells[2].Value = "T1";
            spans.Rows[1].Cells[1].Value = "07:30";
            spans.Rows[1].Cells[2].Value = "T2";
            Find<Button>(tou, "btnAddDayProfile").PerformClick();
            Tab(tou, 1);
            // Every weekday combo must pick a day profile; a week with an empty day is refused, as
            // A_week_with_a_day_left_empty_is_refused checks.
            for (int i = 1; i <= 7; i++)
                Find<ComboBox>(tou, "cbTou" + i).SelectedIndex = 0;
            Find<Button>(tou, "btnWeekProfile_Add").PerformClick();
            Tab(tou, 2);
            // The season starts on 15 March, which a reopened file shows again as 15/03.
            Find<DateTimePicker>(tou, "dtSeasonDate").Value = new DateTime(2026, 3, 15);
            Find<ComboBox>(tou, "cbWeek").SelectedIndex = 0;
            Find<Button>(tou, "btnSeasonProfile_Add").PerformClick();
        }

        [Fact]
        public void Tariff_plan_is_written_to_the_passive_calendar_of_the_meter()
        {
            Meter();
            Ui.Run(() =>
            {
                Main_SinglePhaseBasic main = (Main_SinglePhaseBasic)Window("MT302");
                UserControl tou = Open(main, "TOU");
                Schedule(tou);
                // The second period runs from 07:30 to midnight, written as 00:00.
                Assert.Equal("00:00-07:30  T1\r\n07:30-00:00  T2", Find<DataGridView>(tou, "Grid_DayProfile").Rows[0].Cells["DayProfile_Data"].Value);
                Find<CheckBox>(tou, "ckDaylightSaving").Checked = true;
                Find<Button>(tou, "btnWrite").PerformClick();
                Assert.DoesNotContain("Failure", Log(main));
                main.Close();
            });
            // Each passive calendar item read back is padded with F to a fixed length of 60, 64 or
            // 124 characters, and 84.60 reads as twelve F characters.
            Assert.Equal("000001073002".PadRight(60, 'F'), MeterValue("84.11"));
            Assert.Equal("01010101010101", MeterValue("84.31"));
            Assert.Equal("03150001".PadRight(64, 'F'), MeterValue("84.51"));
            Assert.Equal("FFFFFFFFFFFF", MeterValue("84.60"));
            Assert.Equal("01".PadRight(124, 'F'), MeterValue("85.10"));
        }

        [Fact]
        public void A_saved_tariff_file_opens_to_the_same_plan()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".tou");
            Ui.Run(() =>
            {
                Main_SinglePhaseBasic main = (Main_SinglePhaseBasic)Window("MT302");
                UserControl tou = Open(main, "TOU");
                Schedule(tou);
                Tab(tou, 3);
                Find<DateTimePicker>(tou, "dtFixHoliday").Value = new DateTime(2026, 12, 25);
                Find<ComboBox>(tou, "cbDT_FixHoliday").SelectedIndex = 0;
                Find<Button>(tou, "btnFixHoliday_Add").PerformClick();
                Ui.Files.Enqueue(file);
                Find<Button>(tou, "btnSave").PerformClick();
                // btnInitUI clears the plan, so the empty week grid shows that the values checked
                // next come from the file.
                Find<Button>(tou, "btnInitUI").PerformClick();
                Assert.Equal(0, Find<DataGridView>(tou, "Grid_WeekProfile").Rows.Count);
                Ui.Files.Enqueue(file);
                Find<Button>(tou, "btnOpen").PerformClick();
                Assert.Equal("DT01", Find<DataGridView>(tou, "Grid_WeekProfile").Rows[0].Cells[7].Value);
                Assert.Equal("15/03", Find<DataGridView>(tou, "Grid_SeasonProfile").Rows[0].Cells[1].Value);
                // The fixed holiday of 25 December comes back month first as 12/25, unlike the
                // season's day-first 15/03.
                Assert.Equal("12/25", Find<DataGridView>(tou, "gridFixDay").Rows[0].Cells[1].Value);
                // Opening the file also restores the day profile count to one.
                Assert.Equal(1, Find<NumericUpDown>(tou, "numDayProfileNum").Value);
                main.Close();
            });
            File.Delete(file);
        }

        [Fact]
        public void A_week_with_a_day_left_empty_is_refused()
        {
            Ui.Run(() =>
            {
                Main_SinglePhaseBasic main = (Main_SinglePhaseBasic)Window("MT302");
                UserControl tou = Open(main, "TOU");
                Tab(tou, 1);
                // No weekday combo has been set, so the add is refused: the week grid stays empty
                // and one message is shown.
                Find<Button>(tou, "btnWeekProfile_Add").PerformClick();
                Assert.Equal(0, Find<DataGridView>(tou, "Grid_WeekProfile").Rows.Count);
                Assert.Equal(new[] { "The data is incomplete." }, Ui.Messages);
                main.Close();
            });
        }

        [Fact]
        public void A_wrong_password_fails_the_handshake_and_nothing_is_read()
        {
            Meter("iec 32.7.0 230.1*V");
            // Overrides the password Meter wrote with one the meter does not hold, so the
            // handshake fails.
            Cfg().WriteStrValue("Config", "Password_IEC62056", "11111111");
            Ui.Run(() =>
            {
                Main_SinglePhaseBasic main = (Main_SinglePhaseBasic)Window("MT302");
                UserControl screen = Open(main, "ReadInstantaneousData");
                Find<Button>(screen, "btnReadMeter").PerformClick();
                // The failed handshake leaves the first ReturnData cell null, logs Failure and
                // shows exactly one message.
                Assert.Null(Find<DataGridView>(screen, "dataGridView1").Rows[0].Cells["ReturnData"].Value);
                Assert.Contains("Failure", Log(main));
                Assert.Single(Ui.Messages);
                main.Close();
            });
        }

        [Fact]
        public void The_modem_dial_connects_and_hangs_up()
        {
            Meter();
            // A dial number is set in sys.cfg's COM section before the Dial form opens.
            Cfg().WriteStrValue("COM", "DialNumber", "0123456");
            Ui.Run(() =>
            {
                PRIRALIO.Dial dial = new PRIRALIO.Dial();
                dial.Show();
                Find<Button>(dial, "btnDial").PerformClick();
                Find<Button>(dial, "btnStop").PerformClick();
                dial.Close();
            });
            // Dialling and then stopping each show one message, in that order.
            Assert.Equal(new[] { "Connected.", "Hung up." }, Ui.Messages);
        }
    }
}
