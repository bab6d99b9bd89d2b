/*
 * Covers the application shell. It checks the pairing taken up at startup from the registry,
 * tray-icon and menu control of the collaboration window, and the About box. The window is shared
 * by all tests, so each test leaves it hidden or closed again.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using RensaRio.Forms;
using Xunit;

namespace RensaRio.Tests
{
    [Collection("app")]
    public class ProgramTests
    {
        AppFixture app;

        public ProgramTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void StartupTakesUpThePairingSavedInTheRegistry()
        {
            // device_startup is the fixture's record of what the program paired with at startup.
            // It must match the SavedHD entry held in the registry.
            Assert.Equal("SavedHD", app.device_startup.fullname);
            Assert.Equal("127.0.0.1", app.device_startup.ipaddress);
            Assert.Equal(8080, app.device_startup.apiport);
        }

        [Fact]
        public void TrayClickTogglesTheWindowAndClosingOnlyHidesIt()
        {
            Form window = Program.context.form_collaboration;
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
            // Starting hidden makes the first tray click show the window and the second hide it.
            window.Hide();

            Gui.Call(Program.context.systemtray, "icon_notify_MouseClick", null, click);
            Assert.True(window.Visible);
            Gui.Call(Program.context.systemtray, "icon_notify_MouseClick", null, click);
            Assert.False(window.Visible);

            Program.context.systemtray.menu_collaborate.PerformClick();
            Assert.True(window.Visible);
            // Closing must only hide the window, so it can be shown again without being rebuilt.
            window.Close();
            Assert.False(window.Visible);
            Assert.False(window.IsDisposed);

            // a double click raises MouseClick for its first click, then MouseDoubleClick
            NotifyIcon icon = Program.context.systemtray.icon_notify;
            Gui.Call(icon, "OnMouseClick", click);
            Gui.Call(icon, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            // The window was closed before this, so the first click shows it. The following double
            // click must not hide it again.
            Assert.True(window.Visible);
            window.Hide();
        }

        [Fact]
        public void AboutShowsTheNameAndVersion()
        {
            Gui.Call(Program.context.systemtray, "menu_about_Click", null, EventArgs.Empty);
            // Single also asserts that exactly one About box is open.
            AboutBox about = Application.OpenForms.OfType<AboutBox>().Single();
            Assert.Equal("calrevikShare", Gui.Get<Label>(about, "label_product").Text);
            Assert.Equal("Version " + Program.context.version, Gui.Get<Label>(about, "label_version").Text);
            about.Close();
        }
    }
}
