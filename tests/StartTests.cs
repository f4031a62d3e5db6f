/*
 * Drives FormConnect and the SetComSPODE settings dialog on Ui's thread and checks what they show
 * and write to sys.cfg. The private Connect picks a meter type by its text, clicks connect and
 * returns the info label; the refusal tests compare that label against meters started by
 * StandInMeter.OnTcp with a chosen password and client address.
 */
using System.Linq;
using System.Windows.Forms;
using PRIRALIO;
using Xunit;
using static Tests.Screens;

namespace Tests
{
    /// <summary>
    /// The start: FormConnect with the meter types of ConfigData, its settings dialogs, and closing
    /// without a connection.
    /// </summary>
    [Collection("sys.cfg")]
    public class StartTests : SysCfgTests
    {
        [Fact]
        public void FormConnect_lists_the_meter_types_and_restores_the_last_choice()
        {
            // ProtocolKind is the saved index of the meter type, so 4 must select the fifth of the
            // eight entries, SKAT 315E SIRP.
            Cfg().WriteStrValue("Config", "ProtocolKind", "4");
            Ui.Run(() =>
            {
                FormConnect form = new FormConnect();
                form.Show();
                ComboBox types = Find<ComboBox>(form, "cmbProtocol");
                Assert.Equal(8, types.Items.Count);
                Assert.Equal(4, types.SelectedIndex);
                Assert.Equal("SKAT 315E SIRP", types.Text);
                // Marking the form connected lets Close go ahead without the question it asks when
                // no connection was made.
                form.bConnected = true;
                form.Close();
            });
        }

        [Fact]
        public void Picking_a_SPODES_meter_saves_the_choice_and_the_HLS_client_address()
        {
            Cfg().WriteStrValue("Config", "ProtocolKind", "1");
            Cfg().WriteStrValue("Config", "PriAddr", "17");
            Ui.Run(() =>
            {
                FormConnect form = new FormConnect();
                form.Show();
                // Choosing entry 7 must, on close, save 7 as ProtocolKind and replace the client
                // address 17 with 48.
                Find<ComboBox>(form, "cmbProtocol").SelectedIndex = 7;
                form.bConnected = true;
                form.Close();
            });
            Assert.Equal("7", Cfg().ReadStrValue("Config", "ProtocolKind", ""));
            Assert.Equal("48", Cfg().ReadStrValue("Config", "PriAddr", ""));
            Assert.Equal(5, SetComSPODE.Protocol);
        }

        [Fact]
        public void The_settings_dialog_saves_what_was_typed_to_sys_cfg()
        {
            Ui.Run(() =>
            {
                SetComSPODE dialog = new SetComSPODE();
                dialog.Show();
                Find<TextBox>(dialog, "AMIPort").Text = "4321";
                Find<CheckBox>(dialog, "TCPIP").Checked = true;
                ((Button)dialog.AcceptButton).PerformClick();
                dialog.Close();
            });
            Assert.Equal("4321", Cfg().ReadStrValue("Config", "AMIPort", ""));
            Assert.Equal("True", Cfg().ReadStrValue("Config", "TCPIP", ""));
            Cfg().WriteStrValue("Config", "TCPIP", "False");
        }

        [Fact]
        public void Closing_without_a_connection_asks_first_and_No_keeps_the_window()
        {
            Ui.Run(() =>
            {
                FormConnect form = new FormConnect();
                form.Show();
                // The first close asks and gets No, so the window stays; the queue is then empty,
                // so the second question is answered Yes and the window closes, giving two boxes,
                // the first with a line break.
                Ui.Answers.Enqueue(DialogResult.No);
                form.Close();
                Assert.True(form.Visible);
                form.Close();
                Assert.False(form.Visible);
            });
            Assert.Equal(2, Ui.Messages.Count);
            Assert.Contains("\r\n", Ui.Messages[0]);
        }
    
        /// <summary>Connects with the type chosen in FormConnect; returns its info line.</summary>
        private static string Connect(string type, out bool connected)
        {
            string info = null;
            bool ok = false;
            Ui.Run(() =>
            {
                FormConnect form = new FormConnect();
                form.Show();
                ComboBox types = Find<ComboBox>(form, "cmbProtocol");
                types.SelectedIndex = types.FindStringExact(type);
                Find<Button>(form, "btnConnect").PerformClick();
                info = Find<Label>(form, "lbInfo").Text;
                ok = form.bConnected;
                // Set only after the result was read, so the Close below does not ask.
                form.bConnected = true;
                form.Close();
            });
            connected = ok;
            return info;
        }

        [Fact]
        public void FormConnect_refuses_a_meter_of_another_type_a_wrong_password_and_no_meter()
        {
            bool connected;
            using (StandInMeter.OnTcp("cn8n503.txt", "12345678"))
            {
                // The meter reports the TIRP type, so choosing SIRD is refused with a message
                // naming the type found.
                Assert.Equal("The meter is not of the chosen type:[SKAT 315E TIRP]", Connect("SKAT 315E SIRD", out connected));
                Assert.False(connected);
                // The meter keeps the password it was started with, so the different one now in
                // sys.cfg fails the logon.
                Cfg().WriteStrValue("Config", "Password", "87654321");
                Assert.StartsWith("Failure (", Connect("SKAT 315E TIRP", out connected));
                Assert.False(connected);
            }
            // After the using block the meter process is gone while sys.cfg still points at its
            // port, so no answer comes.
            Assert.Equal("Failure (No response!)\r", Connect("SKAT 315E TIRP", out connected));
            Assert.False(connected);
        }

        [Fact]
        public void FormConnect_refuses_a_SPODES_meter_whose_challenge_answer_does_not_match()
        {
            bool connected;
            // A SPODES meter with a 16-character key, client address 48 and one extra data line;
            // the connect must end in the unsupported message with no connection.
            using (StandInMeter.OnTcp("skat115stirods.txt", "0123456789ABCDEF", "48", "baseek 0F0E0D0C0B0A09080706050403020100"))
                Assert.Equal("This meter is not supported", Connect("SKAT 115E STIROD - SPODES", out connected));
            Assert.False(connected);
        }
    }
}
