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
            Cfg().WriteStrValue("Config", "ProtocolKind", "4");
            Ui.Run(() =>
            {
                FormConnect form = new FormConnect();
                form.Show();
                ComboBox types = Find<ComboBox>(form, "cmbProtocol");
                Assert.Equal(8, types.Items.Count);
                Assert.Equal(4, types.SelectedIndex);
                Assert.Equal("SKAT 315E SIRP", types.Text);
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
                Ui.Answers.Enqueue(DialogResult.No);
                form.Close();
                Assert.True(form.Visible);
                form.Close();
                Assert.False(form.Visible);
            });
            Assert.Equal(2, Ui.Messages.Count);
            Assert.Contains("\r\n", Ui.Messages[0]);
        }
    }
}
