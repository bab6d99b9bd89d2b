/*
 * Drives pairing through the collaboration window's device combo, the manual-address dialog, the
 * pairing dialog and the pairing service. The tests check the registry, the MRU list, the paired
 * flag and the service's active pairing. Every test shares one running application through
 * AppFixture, so each test sets up the pairing state it needs first. Results that appear
 * asynchronously are awaited with Gui.WaitFor, not asserted at once.
 */
using System.Linq;
using System.Windows.Forms;
using RensaRio.Forms;
using RensaRio.Tools;
using Xunit;

namespace RensaRio.Tests
{
    [Collection("app")]
    public class PairingTests
    {
        AppFixture app;

        /// <summary>
        /// xUnit passes in the shared fixture of the "app" collection.
        /// </summary>
        public PairingTests(AppFixture app)
        {
            this.app = app;
        }

        /// <summary>
        /// Null when nothing is paired, which the unpair step waits for.
        /// </summary>
        static CalrevikDevice Active()
        {
            CalrevikDevice active;
            Program.context.servicepairing.GetActivePairing(out active);
            return active;
        }

        [Fact]
        public void PairFromTheSelectorSavesAndConnects()
        {
            Collaboration form = Program.context.form_collaboration;
            // TestHD must be discovered first, because it is picked from the discovered list.
            Gui.WaitFor(() => Program.context.telys.ContainsKey("TestHD"));
            // Starts unpaired, so the selection below is what causes the pairing.
            Program.context.servicepairing.RemoveAllPairings();

            // opening the list refills it with the discovered devices
            Gui.Call(form.combo_telyhd, "OnDropDown", System.EventArgs.Empty);
            // Selecting the item is all it takes: no button is pressed before the status label is
            // expected to read "Connected".
            form.combo_telyhd.SelectedItem = form.combo_telyhd.Items.OfType<CalrevikDevice>().First(d => d.shortname == "TestHD");

            Gui.WaitFor(() => Gui.Get<ToolStripStatusLabel>(form, "label_pairing").Text == "TestHD : Connected");
            Assert.True(form.button_share.Enabled);
            Assert.True(Program.context.paired);
            Assert.Equal("TestHD", AppFixture.Registry().GetString("CalrevikDeviceName"));
            zMRU mru = new zMRU();
            mru.Load();
            // Fetch is ordered newest first, so the device just paired must head the saved list.
            Assert.Equal("TestHD", mru.Fetch().First.Value.shortname);
        }

        [Fact]
        public void PairByAddressPairsAndIgnoresAnEmptyAddress()
        {
            Collaboration form = Program.context.form_collaboration;
            // Clears the selection so that choosing index 0 below is a change.
            form.combo_telyhd.SelectedIndex = -1;

            // The handler is registered before the selection that brings up CalrevikPairingManual.
            // No port is entered, yet 8080 is expected.
            Gui.AnswerDialog<CalrevikPairingManual>(d =>
            {
                d.text_name.Text = "ManualHD";
                d.text_address.Text = "127.0.0.1";
                ((Button)d.AcceptButton).PerformClick();
            });
            form.combo_telyhd.SelectedIndex = 0;
            Gui.WaitFor(() => Active() != null && Active().fullname == "ManualHD");
            Assert.Equal(8080, Active().apiport);
            Assert.Equal("127.0.0.1", AppFixture.Registry().GetString("CalrevikDeviceAddress"));

            // The address is left empty this time, and nothing may change: the name in the
            // registry and the active pairing must stay ManualHD.
            Gui.AnswerDialog<CalrevikPairingManual>(d =>
            {
                d.text_name.Text = "EmptyHD";
                ((Button)d.AcceptButton).PerformClick();
            });
            form.combo_telyhd.SelectedIndex = 0;
            // There is no event to wait for when nothing should happen, so messages are pumped for
            // 500 ms before checking.
            Gui.Pump(500);
            Assert.Equal("ManualHD", AppFixture.Registry().GetString("CalrevikDeviceName"));
            Assert.Equal("ManualHD", Active().fullname);
        }

        [Fact]
        public void PairingDialogKeepsTheSelectionShowsTheUserAndPairs()
        {
            CalrevikDevice td = new CalrevikDevice();
            td.fullname = td.shortname = "DialogHD";
            td.ipaddress = "127.0.0.1";
            td.apiport = 8080;
            // Puts the device straight into telys, under the same lock as discovery readers, so
            // the dialog lists it without any announcement.
            lock (Program.context.telys)
            {
                Program.context.telys["DialogHD"] = td;
            }

            CalrevikPairing dialog = new CalrevikPairing();
            dialog.Show();
            ListBox list = Gui.Get<ListBox>(dialog, "list_telys");
            list.SelectedItem = td;
            // the worker has the UI thread rebuild the list every 250 ms, so read between
            // messages the list is never half built
            for (int i = 0; i < 4; i++)
            {
                System.DateTime end = System.DateTime.Now.AddMilliseconds(300);
                while (System.DateTime.Now < end)
                {
                    Assert.Same(td, list.SelectedItem);
                }
                Application.DoEvents();
            }
            PictureBox avatar = Gui.Get<PictureBox>(dialog, "picture_user");
            // The user name and avatar come from the device's REST API. The picture box is given
            // the device's getlocalavatar URL, not image bytes.
            Gui.WaitFor(() => Gui.Get<Label>(dialog, "label_skypename").Text == "alice" && avatar.ImageLocation != null);
            Assert.EndsWith("function=getlocalavatar", avatar.ImageLocation);

            Gui.Call(dialog, "button_pair_Click", null, System.EventArgs.Empty);
            // The name is expected in the registry immediately after the click, while the pairing
            // itself is awaited.
            Assert.Equal("DialogHD", AppFixture.Registry().GetString("CalrevikDeviceName"));
            Gui.WaitFor(() => Active() == td);

            Gui.Call(dialog, "button_unpair_Click", null, System.EventArgs.Empty);
            // Unpairing is expected to leave port 0 in the registry.
            Assert.Equal(0, AppFixture.Registry().GetInt("CalrevikDevicePort"));
            Gui.WaitFor(() => Active() == null);
            dialog.Close();
        }

        [Fact]
        public void PairedFlagFollowsPairingAndUnpairing()
        {
            app.PairWithStandIn();
            Assert.True(Program.context.paired);
            Assert.True(AppFixture.Registry().GetBool("paired"));

            Program.context.servicepairing.RemoveAllPairings();
            // SetPaired clears the flag first, then saves it
            Gui.WaitFor(() => !Program.context.paired && !AppFixture.Registry().GetBool("paired"));
        }
    }
}
