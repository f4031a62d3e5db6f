using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using PRIRALIO.VALRARA;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The stand-in meter on a TCP port of 127.0.0.1 with the objects of the SKAT 315E screens
    /// (stubs/meter/data/skat315e.txt after data/meter.txt), and sys.cfg pointed at it until Dispose.
    /// </summary>
    internal sealed class Meter315 : IDisposable
    {
        readonly Process meter;
        readonly string cfg = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sys.cfg");
        readonly string saved;

        public Meter315(string kind, string model)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "PRIRALIO.slnx"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            string data = Path.Combine(root, "stubs/meter/data/");
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string lines = string.Concat(File.ReadAllLines(data + "skat315e.txt").Where(l => l.Trim() != "" && !l.StartsWith("#")).Select(l => " \"" + l + "\""));
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(root, "stubs/meter/bin/Debug/Meter.exe") + "\" --tcp " + port + " \"" + data + "meter.txt\"" + lines + " \"model " + model + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true };
            meter = Process.Start(psi);
            Assert.Equal("ready", meter.StandardOutput.ReadLine());
            saved = File.ReadAllText(cfg);
            IniFiles.IniFiles ini = new IniFiles.IniFiles { IniFileName = cfg };
            if (kind != "")
                ini.WriteStrValue("Config", "MeterKind", kind);
            ini.WriteStrValue("Config", "TCPIP", "True");
            ini.WriteStrValue("Config", "AMIServerIP", "127.0.0.1");
            ini.WriteStrValue("Config", "AMIPort", port.ToString());
            ini.WriteStrValue("COM", "SleeppingTime", "5");
            ini.WriteStrValue("COM", "WaittingTime", "2000");
        }

        public void Dispose()
        {
            meter.Kill();
            meter.WaitForExit();
            File.WriteAllText(cfg, saved);
        }
    }

    /// <summary>
    /// The SKAT 315E SIRP window (kind VALRARA) and its screens, created as ShowChildForm creates
    /// them (behind the licence check, which refuses here).
    /// </summary>
    [Collection("sys.cfg")]
    public class VALRARATests
    {
        /// <summary>The main window of a kind, as Program.Main makes it.</summary>
        internal static Form Start(string kind)
        {
            Form main = PRIRALIO.Program.CreateMainWindow(kind);
            main.Show();
            return main;
        }

        /// <summary>Adds a screen to the window's screen pane, as ShowChildForm's Show does.</summary>
        internal static T Open<T>(Form main, T screen) where T : Control
        {
            screen.Dock = DockStyle.Fill;
            main.Controls.Find("pnMain", true)[0].Controls.Add(screen);
            screen.Show();
            return screen;
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        internal static string Log(Form main)
        {
            return Find<RichTextBox>(main, "richTextBox").Text;
        }

        /// <summary>Asserts that a read or write logged success and no failure.</summary>
        internal static void Succeeded(Form main)
        {
            string log = Log(main);
            Assert.True(log.Contains("Handshake......Success") && !log.Contains("Failure"), log);
        }

        /// <summary>Runs body with the window of the kind and the stand-in meter of the model.</summary>
        internal static void WithMeter(string kind, string model, Action<Form> body)
        {
            using (new Meter315(kind, model))
                Ui.Run(() =>
                {
                    Form main = Start(kind);
                    body(main);
                    main.Close();
                });
        }

        internal static string Cell(DataGridView grid, int row, string column)
        {
            return grid.Rows[row].Cells[column].Value.ToString();
        }

        /// <summary>
        /// Connects through FormConnect to the stand-in meter of the model chosen as the meter type,
        /// then opens the window of the kind FormConnect wrote, as Program.Main does; the licence
        /// check keeps the tree's screens shut.
        /// </summary>
        internal static void Connect_and_start(string meterType, string model, string kind, string tag)
        {
            using (new Meter315("", model))
                Ui.Run(() =>
                {
                    PRIRALIO.FormConnect connect = new PRIRALIO.FormConnect();
                    connect.Show();
                    ComboBox types = Find<ComboBox>(connect, "cmbProtocol");
                    types.SelectedIndex = types.FindStringExact(meterType);
                    Find<Button>(connect, "btnConnect").PerformClick();
                    Assert.True(connect.bConnected);
                    IniFiles.IniFiles ini = new IniFiles.IniFiles { IniFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sys.cfg") };
                    Assert.Equal(kind, ini.ReadStrValue("Config", "MeterKind", ""));
                    Form main = Start(ini.ReadStrValue("Config", "MeterKind", ""));
                    TreeView tree = Find<TreeView>(main, "treeView1");
                    Assert.Equal(2, tree.Nodes.Count);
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
                Main_VALRARA main = (Main_VALRARA)Start("VALRARA");
                MeterPara screen = Open(main, new MeterPara(main, true, true));
                Find<CheckBox>(screen, "ckAesKey").Checked = true;
                Find<TextBox>(screen, "txtAesKey").Text = "12345";
                Find<Button>(screen, "btnWriteMeter").PerformClick();
                Assert.Equal("", Log(main));
                main.Close();
            });
            Assert.Equal(new[] { "Need16Password" }, Ui.Messages);
        }
    
        [Fact]
        public void MeterPara_reads_the_settings_from_the_meter()
        {
            WithMeter("VALRARA", "SKAT 315E SIRP", m =>
            {
                Main_VALRARA main = (Main_VALRARA)m;
                MeterPara screen = Open(main, new MeterPara(main, true, true));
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
                MeterPara screen = Open(main, new MeterPara(main, true, true));
                Find<CheckBox>(screen, "ckMeterNumber").Checked = true;
                Find<TextBox>(screen, "txtMeterNo").Text = "87654321";
                Find<Button>(screen, "btnWriteMeter").PerformClick();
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
                EventParameter screen = Open(main, new EventParameter(main, true, true));
                Find<CheckBox>(screen, "ckAll").Checked = true;
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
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
                EventParameter screen = Open(main, new EventParameter(main, true, true));
                Find<CheckBox>(screen, "ckOverVoltageValue").Checked = true;
                Find<NumericUpDown>(screen, "numOverVoltageValue").Value = 265.5m;
                Find<Button>(screen, "btnWriteMeter").PerformClick();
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
                ReadInstantaneousData screen = Open(main, new ReadInstantaneousData(main, true));
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
                DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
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
                ReadDemand screen = Open(main, new ReadDemand(main, true));
                Find<Button>(screen, "btnReadMeter").PerformClick();
                Succeeded(main);
                DataGridView grid = Find<DataGridView>(screen, "dataGridView1");
                Assert.Equal(4, grid.Rows.Count);
                Assert.Equal("0.5 kW--15/01/2026 12:00:00", Cell(grid, 0, "ReturnData"));
                Assert.Equal("5", Find<TextBox>(screen, "txtCT1").Text);
                string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
                Ui.Files.Enqueue(file);
                Find<Button>(screen, "btnExport").PerformClick();
                Assert.True(new FileInfo(file).Length > 0);
                File.Delete(file);
            });
        }

        [Fact]
        public void BillingData_reads_the_monthly_energies()
        {
            WithMeter("VALRARA", "SKAT 315E SIRP", m =>
            {
                Main_VALRARA main = (Main_VALRARA)m;
                BillingData screen = Open(main, new BillingData(main, true));
                Find<RadioButton>(screen, "rbEnergy").Checked = true;
                Find<RadioButton>(screen, "rbAllData").Checked = true;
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
                ReadLoadProfile_MD screen = Open(main, new ReadLoadProfile_MD(main, true));
                Find<RadioButton>(screen, "rbSelectTime").Checked = true;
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
                CurAndVolEventData screen = Open(main, new CurAndVolEventData(main, true, true));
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
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string data = ":10000000000102030405060708090A0B0C0D0E0F78";
            File.WriteAllLines(Path.Combine(dir, "bad.hex"), new[] { data, ":00000001FF" });
            File.WriteAllLines(Path.Combine(dir, "image.hex"), new[] { ":020000040800F2", data, ":00000001FF" });
            Ui.Run(() =>
            {
                Main_VALRARA main = (Main_VALRARA)Start("VALRARA");
                FirmwareUpgradePatch screen = Open(main, new FirmwareUpgradePatch(main, true));
                DataGridView image = Find<DataGridView>(screen, "dgvImageData");
                Ui.Files.Enqueue(Path.Combine(dir, "bad.hex"));
                Find<Button>(screen, "btnOpen").PerformClick();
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
        public void Exfunction_writes_the_meter_mode_and_reads_it_back()
        {
            WithMeter("VALRARA", "SKAT 315E SIRP", m =>
            {
                Main_VALRARA main = (Main_VALRARA)m;
                Exfunction screen = Open(main, new Exfunction(main));
                ComboBox mode = Find<ComboBox>(screen, "cbMeterModeList");
                Find<CheckBox>(screen, "ckMeterMode").Checked = true;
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
