/*
 * Drives the BN90001 main window and its screens through xUnit facts. Each fact opens one screen
 * inside a fresh window, sets its controls, clicks its buttons, and checks grids, text boxes, the
 * window log and Ui.Messages. The constructor starts the meter with StandInMeter.OnTcp, so every
 * fact talks to a meter of its own over TCP, and Dispose stops it before SysCfgTests does its own
 * cleanup. Most write facts change the fields after writing and only then read, so a passing
 * assert shows the value came back from the meter. One fact checks a written value over a separate
 * protocol link rather than through the screen.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Tests.Screens;

namespace Tests
{
    /// <summary>
    /// The SPODES window (kind BN90001) and its screens against the stand-in meter with the data of
    /// the SKAT115 STIRODS (stubs/meter/data/skat115stirods.txt). Each screen is opened by
    /// Main_BN90001.ShowChildForm (the licence check in front of it refuses here) and its buttons clicked.
    /// </summary>
    [Collection("sys.cfg")]
    public class BN90001Tests : SysCfgTests
    {
        /// <summary>
        /// xUnit builds this class anew for each fact, so this meter is started before every fact
        /// by the constructor and disposed after it.
        /// </summary>
        readonly StandInMeter meter;

        public BN90001Tests()
        {
            // The two strings after the data file are passed in the same order to
            // LinkTests.Connect in the communication-window fact, which has to reach this same
            // meter.
            meter = StandInMeter.OnTcp("skat115stirods.txt", "0123456789ABCDEF", "48");
        }

        public override void Dispose()
        {
            // The meter goes first, then SysCfgTests gets its turn through base.Dispose.
            meter.Dispose();
            base.Dispose();
        }

        /// <summary>Makes the window and one screen in it, runs the steps, then closes both.</summary>
        static void Screen(string tag, Action<Form, Control> steps)
        {
            // The screen is opened inside the InWindow callback, so it lives only as long as its
            // window. Steps get both: controls are looked up on the screen, while Log reads from
            // the window.
            InWindow("BN90001", main => steps(main, Open(main, tag)));
        }

        static void Click(Control screen, string button)
        {
            Find<Button>(screen, button).PerformClick();
        }

        [Fact]
        public void FormConnect_checks_the_SPODES_meter_and_chooses_the_BN90001_window()
        {
            // MeterKind is cleared first, so the assert after the run can only pass if connecting
            // wrote the kind.
            var ini = Cfg();
            ini.WriteStrValue("Config", "MeterKind", "");
            Ui.Run(() =>
            {
                var form = new PRIRALIO.FormConnect();
                form.Show();
                // The protocol is picked by position, so reordering the items of cmbProtocol
                // changes what this fact connects with.
                Find<ComboBox>(form, "cmbProtocol").SelectedIndex = 7;
                Find<Button>(form, "btnConnect").PerformClick();
                Assert.True(form.bConnected);
            });
            // The config is read after Ui.Run returns, once the connect handler has finished.
            Assert.Equal("BN90001", ini.ReadStrValue("Config", "MeterKind", ""));
        }

        [Fact]
        public void Window_tree_lists_the_screens_and_the_licence_check_opens_none()
        {
            Ui.Run(() =>
            {
                Form main = Window("BN90001");
                // DoEvents lets the window handle its queued messages before the tree is
                // inspected.
                Application.DoEvents();
                TreeView tree = Find<TreeView>(main, "treeView1");
                // Only the second level is counted: for each top-level group the number of its
                // child screens is added, which must come to 16.
                Assert.Equal(16, tree.Nodes.Cast<TreeNode>().Sum(n => n.Nodes.Count));
                Assert.Equal("Meter information", tree.Nodes[0].Nodes[0].Text);
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                // Selecting the first screen goes through the licence check, which refuses here.
                // pnMain therefore stays empty, and DoEvents lets any pending selection handling
                // finish before that is asserted.
                Application.DoEvents();
                Assert.Empty(Find<Panel>(main, "pnMain").Controls);
                main.Close();
            });
        }

        [Fact]
        public void ReadMeterInfo_reads_the_listed_objects_with_scaler_and_unit()
        {
            Screen("ReadMeterInfo", (main, s) =>
            {
                Click(s, "btnReadMeter");
                // Column returns the ReturnData cells in row order, so the three values must come
                // back in this order, scaled and with units.
                Assert.Equal(new[] { "00012345", "V1.00", "123.456 kWh" }, Column(Find<DataGridView>(s, "dataGridView1"), "ReturnData"));
                // Each object read writes a line to the window log, whose result is checked here
                // by text.
                Assert.Contains("Active energy import......Success", Log(main));
            });
        }

        [Fact]
        public void MeterPara_writes_the_meter_number_and_address_and_reads_them_back()
        {
            Screen("MeterPara", (main, s) =>
            {
                Find<CheckBox>(s, "ckMeterNumber").Checked = true;
                Find<CheckBox>(s, "cbDevice").Checked = true;
                Find<TextBox>(s, "txtMeterNo").Text = "00077777";
                // A NumericUpDown throws when given a value outside its Minimum and Maximum, so
                // 300 must lie in nudDevice's range.
                Find<NumericUpDown>(s, "nudDevice").Value = 300;
                Click(s, "btnWriteMeter");
                // Both fields are set to other values between the write and the read, so the
                // asserts below can pass only if the read refilled them from the meter.
                Find<TextBox>(s, "txtMeterNo").Text = "";
                Find<NumericUpDown>(s, "nudDevice").Value = 16;
                Click(s, "btnReadMeter");
                Assert.Equal("00077777", Find<TextBox>(s, "txtMeterNo").Text);
                Assert.Equal(300, Find<NumericUpDown>(s, "nudDevice").Value);
            });
        }

        [Fact]
        public void PushSetup_refuses_a_destination_not_written_as_ip_comma_port_before_connecting()
        {
            Screen("PushSetup", (main, s) =>
            {
                Find<CheckBox>(s, "cbDestination").Checked = true;
                // A colon stands between address and port where the screen expects a comma, so the
                // write is refused.
                Find<TextBox>(s, "tbIPPort").Text = "127.0.0.1:4061";
                Click(s, "btnWriteMeter");
                // Exactly one message is expected: the format complaint.
                Assert.Equal(new[] { "IP and Port format not right, please follow the format: 203.0.113.10,4060" }, Ui.Messages);
                // An empty log shows the refusal came before anything was sent to the meter.
                Assert.Equal("", Log(main));
            });
        }

        [Fact]
        public void PushSetup_writes_the_communication_window_as_an_hour_and_a_minute_byte()
        {
            Screen("PushSetup", (main, s) =>
            {
                Find<CheckBox>(s, "cbWindow").Checked = true;
                // Both pickers carry a date as well as a time; the expected reply below is fixed,
                // so changing either time changes the bytes the meter must return.
                Find<DateTimePicker>(s, "dtTimeFrom").Value = new DateTime(2026, 12, 1, 10, 45, 0);
                Find<DateTimePicker>(s, "dtTimeTo").Value = new DateTime(2026, 12, 1, 17, 15, 0);
                Click(s, "btnWriteMeter");
            });
            // The link is opened after Screen returns, with the window and screen already closed.
            // The port comes from the config key AMIPort, and int.Parse throws there if the key
            // holds no number.
            Protocol.Protocol link = LinkTests.Connect(5, "48", "0123456789ABCDEF", int.Parse(Cfg().ReadStrValue("Config", "AMIPort", "")));
            string error = "";
            // ShakingHand fills error on failure, and that text becomes the assert message.
            Assert.True(link.ShakingHand(ref error), error);
            // The command is sent as raw hex, and the whole reply is compared as hex text, so the
            // check does not go through the screen's own read path.
            link.MeterCmd = "00280001190900FF0400";
            Assert.Equal("0202090CFFFFFFFFFF0A2D00FF800000090CFFFFFFFFFF110F00FF800000", link.Read());
            LinkTests.Done(link);
        }

        [Fact]
        public void EventParameter_writes_a_threshold_in_hundredths_of_a_volt_and_reads_it_back()
        {
            Screen("EventParameter", (main, s) =>
            {
                Find<CheckBox>(s, "ckLowVoltageValue1").Checked = true;
                Find<CheckBox>(s, "ckOverLoadValue").Checked = true;
                // 200.5 has a fraction, so the round trip passes only if the stored value keeps
                // the tenths digit.
                Find<NumericUpDown>(s, "numLowVoltageValue1").Value = 200.5m;
                Find<NumericUpDown>(s, "numOverLoadValue").Value = 50;
                Click(s, "btnWriteMeter");
                // Both values are reset before the read so that the asserts see only what the
                // meter returns.
                Find<NumericUpDown>(s, "numLowVoltageValue1").Value = 100;
                Find<NumericUpDown>(s, "numOverLoadValue").Value = 1;
                Click(s, "btnReadMeter");
                Assert.Equal(200.5m, Find<NumericUpDown>(s, "numLowVoltageValue1").Value);
                Assert.Equal(50m, Find<NumericUpDown>(s, "numOverLoadValue").Value);
            });
        }

        [Fact]
        public void RelayControl_reads_the_relay_state_and_disconnects_it()
        {
            Screen("RelayControl", (main, s) =>
            {
                Find<CheckBox>(s, "ckRelayCurrentState").Checked = true;
                Find<CheckBox>(s, "ckRelayControlState").Checked = true;
                Click(s, "btnReadMeter");
                // Both states must read Connected before the write, so the disconnect below is a
                // real change.
                Assert.Equal("Connected", Find<TextBox>(s, "txtRelayCurrentState").Text);
                Assert.Equal("Connected", Find<TextBox>(s, "txtRelayControlState").Text);
                Find<CheckBox>(s, "ckRelayAction").Checked = true;
                // PerformClick on the radio button checks it as a user click would.
                Find<RadioButton>(s, "rbDisConnect").PerformClick();
                Click(s, "btnWriteMeter");
                // The success line ends with a bare carriage return; the failure line in the
                // ExFunction fact ends with CR LF, so both asserts depend on those exact endings.
                Assert.EndsWith("Disconnect the relay......Success\r", Log(main));
            });
        }

        [Fact]
        public void OpticalHDLCSetup_and_PushSetup_read_their_objects()
        {
            // Each Screen call builds and closes its own window, so the PushSetup read below
            // starts in a fresh one.
            Screen("OpticalHDLCSetup", (main, s) =>
            {
                Find<CheckBox>(s, "ckOpticalHDLCSetup").Checked = true;
                Click(s, "btnReadMeter");
                Assert.Equal("9600", Find<ComboBox>(s, "cmbSpeed").Text);
                Assert.Equal(120m, Find<NumericUpDown>(s, "nudInactivityTimeOut").Value);
            });
            Screen("PushSetup", (main, s) =>
            {
                Find<CheckBox>(s, "cbDestination").Checked = true;
                Find<CheckBox>(s, "cbRetry").Checked = true;
                Click(s, "btnReadMeter");
                // The destination is shown in the same address-comma-port form that PushSetup's
                // write insists on.
                Assert.Equal("127.0.0.1,4059", Find<TextBox>(s, "tbIPPort").Text);
                Assert.Equal(3m, Find<NumericUpDown>(s, "nudRetry").Value);
            });
        }

        [Fact]
        public void AssociationLN_reads_the_current_association()
        {
            Screen("AssociationLN", (main, s) =>
            {
                Find<CheckBox>(s, "ckAssociationLN").Checked = true;
                Click(s, "btnReadMeter");
                // Both boxes show the association data as text, compared character for character.
                Assert.Equal("090760857405080201", Find<TextBox>(s, "tbAuth").Text);
                Assert.Equal("1602", Find<TextBox>(s, "tbAssociationStatus").Text);
            });
        }

        [Fact]
        public void Exfunction_writes_the_encryption_key_and_logs_one_of_the_wrong_length()
        {
            Screen("ExFunction", (main, s) =>
            {
                Find<CheckBox>(s, "cbPwdEK").Checked = true;
                // Sixteen characters, the length this screen accepts.
                Find<TextBox>(s, "tbPwdEK").Text = "ABCDEFGHIJKLMNOP";
                Click(s, "btnWriteMeter");
                Assert.EndsWith("Encryption key (EK)......Success\r", Log(main));
                // Three characters is refused. Unlike the CN8N403 parameters screen, which shows a
                // message and logs nothing, this screen writes the reason to the log.
                Find<TextBox>(s, "tbPwdEK").Text = "ABC";
                Click(s, "btnWriteMeter");
                Assert.EndsWith("Encryption key (EK):The key must have 16 characters\r\n", Log(main));
            });
        }

        [Fact]
        public void ReadInstantaneousData_fills_its_grid_with_the_values_scaled()
        {
            Screen("ReadInstantaneousData", (main, s) =>
            {
                Click(s, "btnReadMeter");
                // Where keeps the rows at index 0, 3 and 8 of the grid, in that order, and only
                // those are compared.
                Assert.Equal(new[] { "230 V", "5 A", "1.15 kW" }, Column(Find<DataGridView>(s, "dataGridView1"), "ReturnData").Where((v, i) => i == 0 || i == 3 || i == 8));
            });
        }

        [Fact]
        public void ReadDemand_fills_its_grid_with_the_maximum_demands_and_their_times()
        {
            Screen("ReadDemand", (main, s) =>
            {
                Click(s, "btnReadMeter");
                string[] data = Column(Find<DataGridView>(s, "dataGridView1"), "ReturnData");
                // A demand with a time holds the value and the time joined by two dashes; row 9
                // holds a value with no time.
                Assert.Equal("4 kW--01/12/2026 10:30:00", data[0]);
                Assert.Equal("20 kW", data[9]);
            });
        }

        [Fact]
        public void BillingData_reads_the_daily_billing_between_the_dates_chosen()
        {
            Screen("BillingData", (main, s) =>
            {
                main.Width = 1200; // narrower than designed, so the billing columns scroll
                // A first read with the screen's default choices comes before switching to daily
                // billing, so the second read runs on a screen that has already read once.
                Click(s, "btnReadMeter");
                Find<RadioButton>(s, "rbEnergy_Day").PerformClick();
                Find<RadioButton>(s, "rbSelectTime").PerformClick();
                Find<DateTimePicker>(s, "dtTimeFrom").Value = new DateTime(2026, 12, 3);
                Find<DateTimePicker>(s, "dtTimeTo").Value = new DateTime(2026, 12, 6);
                Click(s, "btnReadMeter");
                // Four rows for 3 to 6 December means one row each for the 3rd, 4th, 5th and 6th,
                // so both chosen dates are included.
                Assert.Equal(4, Find<DataGridView>(s, "dataGridView1").Rows.Count);
            });
        }

        [Fact]
        public void ReadLoadProfile_MD_reads_only_the_rows_between_the_times_chosen()
        {
            Screen("ReadLoadProfile_MD", (main, s) =>
            {
                Find<DateTimePicker>(s, "dtTimeFrom").Value = new DateTime(2026, 12, 12, 0, 0, 0);
                Find<DateTimePicker>(s, "dtTimeTo").Value = new DateTime(2026, 12, 12, 3, 0, 0);
                Click(s, "btnReadMeter");
                DataGridView grid = Find<DataGridView>(s, "dataGridView1");
                Assert.Equal(7, grid.Rows.Count);
                // Cells[1] holds the time as text; the last of the seven rows falling at exactly
                // 03:00 shows the end time is included.
                Assert.Equal("12/12/2026 03:00:00", grid.Rows[6].Cells[1].Value);
            });
            Screen("ReadLoadProfile_Instant", (main, s) =>
            {
                // All data is read here, with no time range.
                Find<RadioButton>(s, "rbAllData").PerformClick();
                Click(s, "btnReadMeter");
                Assert.Equal("230.01", Find<DataGridView>(s, "dataGridView1").Rows[1].Cells[2].Value);
            });
        }

        [Fact]
        public void FirmwareUpgrade_loads_an_Intel_HEX_image_into_256_byte_blocks()
        {
            string file = Path.GetTempFileName();
            // Three Intel HEX records: an extended-address record, one data record of 16 bytes 00
            // to 0F, and the end record.
            File.WriteAllLines(file, new[] { ":020000040008F2", ":10000000000102030405060708090A0B0C0D0E0F78", ":00000001FF" });
            // The file is enqueued in Ui.Files before btnOpen is clicked below.
            Ui.Files.Enqueue(file);
            Screen("FirmwareUpgrade", (main, s) =>
            {
                Click(s, "btnOpen");
                DataGridView blocks = Find<DataGridView>(s, "dgvImageData");
                // The extended-address record moves the block's address to 00080000 instead of
                // zero.
                Assert.Equal("00080000", blocks.Rows[0].Cells["Address"].Value);
                // Byte 0F of the block holds the 16th data byte, 0F; byte 10 lies past the data
                // and reads FF, so the rest of the 256-byte block is filled with FF.
                Assert.Equal("0F", blocks.Rows[0].Cells["0F"].Value);
                Assert.Equal("FF", blocks.Rows[0].Cells["10"].Value);
                Assert.Equal("262", Find<TextBox>(s, "tbSize").Text);
            });
            // The temp file is removed only after the screen and window are closed.
            File.Delete(file);
        }

        [Fact]
        public void Event_screens_read_the_logs_chosen()
        {
            Screen("CurAndVolEventData", (main, s) =>
            {
                // The log is picked by its index in listEvent, so reordering the list changes
                // which log is read.
                Find<CheckedListBox>(s, "listEvent").SetItemChecked(10, true);
                Find<RadioButton>(s, "rbAllData").PerformClick();
                Click(s, "btnReadMeter");
                Assert.Equal("Minimum=201 V", Find<DataGridView>(s, "dataGridView1").Rows[1].Cells[4].Value);
            });
            Screen("EventProfileData", (main, s) =>
            {
                Find<RadioButton>(s, "rbAllData").PerformClick();
                Click(s, "btnReadMeter");
                DataGridView grid = Find<DataGridView>(s, "dataGridView1");
                // The count in textBox1 must match the two grid rows.
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal("2", Find<TextBox>(s, "textBox1").Text);
                Assert.Equal("1", grid.Rows[0].Cells[0].Value);
                Assert.Equal("11/12/2026 09:30:00", grid.Rows[0].Cells[1].Value);
                // The last column of the second row is checked through Columns.Count, so the
                // assert holds whatever the number of columns.
                Assert.Equal("2", grid.Rows[1].Cells[grid.Columns.Count - 1].Value);
            });
        }
    }
}
