using System.Drawing;
using System.Net.Sockets;
using System.Windows.Forms;
using CalrevikHDStandIn;
using RensaRio.Forms;
using RensaRio.Tools;
using Xunit;

namespace RensaRio.Tests
{
    [Collection("app")]
    public class SharingTests
    {
        AppFixture app;

        public SharingTests(AppFixture app)
        {
            this.app = app;
        }

        /// <summary>
        /// Resets the count, then waits until at least two frames have arrived since the call and
        /// the latest one has the given size. Frames still in flight from an earlier setting
        /// therefore cannot satisfy the wait.
        /// </summary>
        void WaitForFrames(Size size)
        {
            app.device.frames = 0;
            Gui.WaitFor(() => app.device.frames > 1 && app.device.framesize == size);
        }

        [Fact]
        public void StartStreamsTheScreenAndStopEndsIt()
        {
            Collaboration form = Program.context.form_collaboration;
            app.PairWithStandIn();
            form.Show();

            form.button_share.PerformClick();
            WaitForFrames(Screen.PrimaryScreen.Bounds.Size);
            Assert.Equal("Stop", form.button_share.Text);
            Assert.True(Program.context.collaborating);

            form.button_share.PerformClick();
            Gui.WaitFor(() => !app.device.streaming);
            Assert.Equal("Start", form.button_share.Text);
            Assert.False(Program.context.collaborating);

            // a device paired on another API port is asked there
            CalrevikHD other = new CalrevikHD("PortHD", 8082, "127.0.0.1", "bob");
            other.Start();
            app.PairWithStandIn("PortHD", 8082);
            form.button_share.PerformClick();
            Gui.WaitFor(() => other.frames > 1);
            form.button_share.PerformClick();
            Gui.WaitFor(() => !other.streaming);
        }

        [Fact]
        public void ChosenMonitorIsTheOneStreamed()
        {
            // Fails clearly on a single-screen machine rather than passing by accident.
            Assert.True(Screen.AllScreens.Length > 1, "run the tests on two screens, as the README's command does");
            Collaboration form = Program.context.form_collaboration;
            ComboBox share = Gui.Get<ComboBox>(form, "combo_share");
            app.PairWithStandIn();
            form.Show();

            share.SelectedItem = "Monitor #2";
            form.button_share.PerformClick();
            WaitForFrames(Screen.AllScreens[1].Bounds.Size);

            // Switching while streaming must change the frame size without pressing Stop and
            // Start.
            share.SelectedItem = "Primary Monitor";
            WaitForFrames(Screen.PrimaryScreen.Bounds.Size);

            form.button_share.PerformClick();
            Gui.WaitFor(() => !app.device.streaming);
        }

        [Fact]
        public void BusyDeviceRefusesWithItsMessage()
        {
            Collaboration form = Program.context.form_collaboration;
            app.PairWithStandIn();
            form.Show();

            // another client holds the device's stream
            zRestAPI rest = new zRestAPI();
            rest.SetServer("127.0.0.1", 8080);
            string address, message, error;
            ushort port;
            Assert.True(rest.calrevikShare("calrevikShare", out address, out port, out message, out error));

            using (TcpClient stream = new TcpClient(address, port))
            {
                Gui.WaitFor(() => app.device.streaming);
                string shown = null;
                // The handler is registered before the click that raises GenericError. It copies
                // the shown text and closes the dialog.
                Gui.AnswerDialog<GenericError>(d =>
                {
                    shown = d.label_message.Text;
                    ((Button)d.AcceptButton).PerformClick();
                });
                form.button_share.PerformClick();
                Assert.Equal("calrevikHD TestHD is busy: another screen is being shared", shown);
                Assert.Equal("Start", form.button_share.Text);
            }
            // Disposing the client ends the held stream, so the device is free again for later
            // tests.
            Gui.WaitFor(() => !app.device.streaming);
        }
    }
}
