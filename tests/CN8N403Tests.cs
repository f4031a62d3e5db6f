using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using PRIRALIO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The SKAT 315E SIRD window (kind CN8N403) and its screens, created as Program and the
    /// window's ShowChildForm create them.
    /// </summary>
    [Collection("sys.cfg")]
    public class CN8N403Tests
    {
        /// <summary>
        /// The stand-in meter on a TCP port of 127.0.0.1 with a data file of stubs/meter/data, and
        /// sys.cfg pointing at it (LLS client 17); sys.cfg is put back when it is disposed.
        /// </summary>
        internal sealed class StandInMeter : IDisposable
        {
            static readonly string Cfg = Application.StartupPath + "/sys.cfg";
            readonly byte[] saved = File.ReadAllBytes(Cfg);
            readonly Process process;

            public StandInMeter(string data)
            {
                string root = Application.StartupPath;
                while (!File.Exists(Path.Combine(root, "PRIRALIO.slnx"))) root = Path.GetDirectoryName(root);
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                int port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                ProcessStartInfo start = new ProcessStartInfo("mono", string.Format("\"{0}\" --tcp {1} \"{2}\"",
                    Path.Combine(root, "stubs/meter/bin/Debug/Meter.exe"), port, Path.Combine(root, "stubs/meter/data", data)))
                { UseShellExecute = false, RedirectStandardOutput = true };
                start.EnvironmentVariables["LD_LIBRARY_PATH"] = Application.StartupPath;
                process = Process.Start(start);
                Assert.Equal("ready", process.StandardOutput.ReadLine());
                IniFiles.IniFiles ini = new IniFiles.IniFiles { IniFileName = Cfg };
                ini.WriteStrValue("Config", "TCPIP", "True");
                ini.WriteStrValue("Config", "AMIServerIP", "127.0.0.1");
                ini.WriteStrValue("Config", "AMIPort", port.ToString());
                ini.WriteStrValue("Config", "PriAddr", "17");
                ini.WriteStrValue("Config", "Password", "12345678");
                ini.WriteStrValue("COM", "SleeppingTime", "5");
            }

            public void Dispose()
            {
                process.Kill();
                process.WaitForExit();
                File.WriteAllBytes(Cfg, saved);
            }
        }

        /// <summary>The main window of a kind as Program creates it, shown.</summary>
        internal static Form Window(string kind)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles { IniFileName = Application.StartupPath + "\\sys.cfg" };
            ini.WriteStrValue("Config", "MeterKind", kind);
            Login.flag = Login.UserLevel.admin;
            Form main = Program.CreateMainWindow(kind);
            main.Show();
            return main;
        }

        /// <summary>Runs the window's ShowChildForm (rights from ArtRightList) and returns the screen it added.</summary>
        internal static UserControl Screen(Form main, string tag)
        {
            main.GetType().GetMethod("ShowChildForm", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { tag });
            Panel pnMain = (Panel)main.Controls.Find("pnMain", true).Single();
            return (UserControl)pnMain.Controls[0];
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        internal static string Log(Form main)
        {
            return Find<RichTextBox>(main, "richTextBox").Text;
        }

        /// <summary>Ticks only the named check boxes of a screen.</summary>
        internal static void Tick(Control screen, params string[] names)
        {
            foreach (CheckBox box in All<CheckBox>(screen))
                box.Checked = names.Contains(box.Name);
        }

        internal static System.Collections.Generic.IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T t in All<T>(c)) yield return t;
            }
        }

        [Fact]
        public void Connecting_to_a_SIRD_meter_starts_its_window_and_the_licence_keeps_the_screens_shut()
        {
            using (new StandInMeter("cn8n403.txt"))
                Ui.Run(() =>
                {
                    FormConnect connect = new FormConnect();
                    connect.Show();
                    ComboBox types = Find<ComboBox>(connect, "cmbProtocol");
                    types.SelectedIndex = types.FindStringExact("SKAT 315E SIRD");
                    Find<Button>(connect, "btnConnect").PerformClick();
                    Assert.True(connect.bConnected);
                    IniFiles.IniFiles ini = new IniFiles.IniFiles { IniFileName = Application.StartupPath + "\\sys.cfg" };
                    Form main = Program.CreateMainWindow(ini.ReadStrValue("Config", "MeterKind", ""));
                    main.Show();
                    TreeView tree = Find<TreeView>(main, "treeView1");
                    TreeNode billing = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => (string)n.Tag == "BillingData");
                    tree.SelectedNode = billing;
                    Assert.Empty(Find<Panel>(main, "pnMain").Controls);
                    main.Close();
                });
        }

        [Fact]
        public void The_administrator_gets_read_and_write_on_the_parameters()
        {
            Ui.Run(() =>
            {
                Form main = Window("CN8N403");
                UserControl para = Screen(main, "MeterPara");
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
                UserControl para = Screen(main, "MeterPara");
                Find<CheckBox>(para, "ckAesKey").Checked = true;
                Find<TextBox>(para, "txtAesKey").Text = "0123456789";
                Find<Button>(para, "btnWriteMeter").PerformClick();
                Assert.Equal("", Log(main));
                main.Close();
            });
            Assert.Equal(new[] { "The key must have 16 characters" }, Ui.Messages);
        }
    
        [Fact]
        public void MeterPara_reads_the_meter_and_a_written_number_reads_back()
        {
            using (new StandInMeter("cn8n403.txt"))
                Ui.Run(() =>
                {
                    Form main = Window("CN8N403");
                    UserControl para = Screen(main, "MeterPara");
                    Tick(para, "ckMeterNumber", "ckCountWay_DL", "ckDigiNums", "ckCalcWay", "cbDevice");
                    Find<Button>(para, "btnReadMeter").PerformClick();
                    Assert.Equal("AB00000000012", Find<TextBox>(para, "txtMeterNo").Text);
                    Assert.Equal(0, Find<ComboBox>(para, "cbCountWay_DL").SelectedIndex);
                    Assert.Equal(2, Find<ComboBox>(para, "cbDigiNums").SelectedIndex);
                    Assert.Equal(1, Find<ComboBox>(para, "cbCalcWay").SelectedIndex);
                    Assert.Equal(48, Find<NumericUpDown>(para, "nudDevice").Value);
                    Tick(para, "ckMeterNumber");
                    Find<TextBox>(para, "txtMeterNo").Text = "CD00000000345";
                    Find<Button>(para, "btnWriteMeter").PerformClick();
                    Find<TextBox>(para, "txtMeterNo").Text = "";
                    Find<Button>(para, "btnReadMeter").PerformClick();
                    Assert.Equal("CD00000000345", Find<TextBox>(para, "txtMeterNo").Text);
                    Assert.DoesNotContain("Failure", Log(main));
                    main.Close();
                });
        }
    
        [Fact]
        public void EventParameter_reads_the_limits_scaled_and_a_written_limit_reads_back()
        {
            using (new StandInMeter("cn8n403.txt"))
                Ui.Run(() =>
                {
                    Form main = Window("CN8N403");
                    UserControl ev = Screen(main, "EventParameter");
                    Tick(ev, "ckLowVoltageValue1", "ckLowVoltageTime", "ckOverVoltageValue", "ckCutPhaseValue");
                    Find<Button>(ev, "btnReadMeter").PerformClick();
                    Assert.Equal(200m, Find<NumericUpDown>(ev, "numLowVoltageValue1").Value);
                    Assert.Equal(60m, Find<NumericUpDown>(ev, "numLowVoltageTime").Value);
                    Assert.Equal(260m, Find<NumericUpDown>(ev, "numOverVoltageValue").Value);
                    Assert.Equal(120m, Find<NumericUpDown>(ev, "numCutPhaseValue").Value);
                    Tick(ev, "ckLowVoltageValue1");
                    Find<NumericUpDown>(ev, "numLowVoltageValue1").Value = 187.5m;
                    Find<Button>(ev, "btnWriteMeter").PerformClick();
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
            using (new StandInMeter("cn8n403.txt"))
                Ui.Run(() =>
                {
                    Form main = Window("CN8N403");
                    UserControl billing = Screen(main, "BillingData");
                    Find<RadioButton>(billing, "rbEnergy").Checked = true;
                    Find<RadioButton>(billing, "rbAllData").Checked = true;
                    Find<Button>(billing, "btnReadMeter").PerformClick();
                    DataGridView grid = Find<DataGridView>(billing, "dataGridView1");
                    Assert.Equal(3, grid.Rows.Count);
                    Assert.Equal(4, grid.Columns.Count);
                    Assert.Equal("01/02/2026 00:00:00", grid.Rows[0].Cells[2].Value);
                    Assert.Equal("2001", grid.Rows[1].Cells[2].Value.ToString());
                    Assert.DoesNotContain("Failure", Log(main));
                    main.Close();
                });
        }

        [Fact]
        public void ReadLoadProfile_MD_reads_only_the_records_between_the_dates()
        {
            using (new StandInMeter("cn8n403.txt"))
                Ui.Run(() =>
                {
                    Form main = Window("CN8N403");
                    UserControl profile = Screen(main, "ReadLoadProfile_MD");
                    Find<RadioButton>(profile, "rbSelectTime").Checked = true;
                    Find<DateTimePicker>(profile, "dtTimeFrom").Value = new DateTime(2026, 1, 1, 0, 15, 0);
                    Find<DateTimePicker>(profile, "dtTimeTo").Value = new DateTime(2026, 1, 1, 1, 15, 0);
                    Find<Button>(profile, "btnReadMeter").PerformClick();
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
                UserControl profile = Screen(main, "ReadLoadProfile_MD");
                Find<RadioButton>(profile, "rbSelectTime").Checked = true;
                Find<DateTimePicker>(profile, "dtTimeFrom").Value = new DateTime(2026, 1, 2);
                Find<DateTimePicker>(profile, "dtTimeTo").Value = new DateTime(2026, 1, 1);
                Find<Button>(profile, "btnReadMeter").PerformClick();
                Assert.Equal("", Log(main));
                main.Close();
            });
            Assert.Equal(new[] { "The time is not valid." }, Ui.Messages);
        }

        [Fact]
        public void ClearData_runs_the_ticked_clear_actions()
        {
            using (new StandInMeter("cn8n403.txt"))
                Ui.Run(() =>
                {
                    Form main = Window("CN8N403");
                    UserControl clear = Screen(main, "ClearData");
                    Tick(clear, "ckClearEvent", "ckClearAll");
                    Find<Button>(clear, "btnWriteMeter").PerformClick();
                    Assert.Equal(3, Log(main).Split(new[] { "Success" }, StringSplitOptions.None).Length - 1);
                    Assert.DoesNotContain("Failure", Log(main));
                    main.Close();
                });
        }
    }
}
