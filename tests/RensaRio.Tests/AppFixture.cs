using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalrevikHDStandIn;
using RensaRio.Forms;
using RensaRio.Tools;
using Xunit;

namespace RensaRio.Tests
{
    /// <summary>
    /// One running program for all tests, started as Program.Main starts it, with a pairing saved
    /// in the registry and the calrevikHD stand-in on port 8080 (the port that discovery gives).
    /// </summary>
    public class AppFixture
    {
        public CalrevikHD device;
        public CalrevikDevice device_startup;

        /// <summary>
        /// The registry values and the device are set up before the context and tray exist, so they
        /// are in place when the tray's Load starts the pairing service.
        /// </summary>
        public AppFixture()
        {
            // the MRU file goes to a folder of the tests' own
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "RensaRio.Tests." + Guid.NewGuid()));

            zRegistry registry = Registry();
            registry.SetString("CalrevikDeviceName", "SavedHD");
            registry.SetString("CalrevikDeviceAddress", "127.0.0.1");
            registry.SetInt("CalrevikDevicePort", 8080);

            device = new CalrevikHD("TestHD", 8080, "127.0.0.1", "alice");
            device.Start();

            Program.context = new CalrevikApplication();
            Program.context.systemtray = new SystemTray();
            // Load starts the pairing service, as Application.Run does
            Program.context.systemtray.Show();
            // Blocks for up to 20 seconds, pumping messages; device_startup receives whatever
            // pairing is active at that moment.
            Gui.WaitFor(() => Program.context.servicepairing.GetActivePairing(out device_startup));
        }

        /// <summary>
        /// Shared by the constructor and by tests that need to read or change the saved settings.
        /// </summary>
        internal static zRegistry Registry()
        {
            zRegistry registry = new zRegistry();
            registry.CreateKey(@"Software\CalrevikLabs\RemoteDesktop");
            registry.SetRoot(@"Software\CalrevikLabs\RemoteDesktop");
            return registry;
        }

        /// <summary>
        /// Pairs with a stand-in and waits until the status bar enables Start.
        /// </summary>
        public CalrevikDevice PairWithStandIn(string name = "TestHD", int port = 8080)
        {
            CalrevikDevice td = new CalrevikDevice();
            td.fullname = td.shortname = name;
            td.ipaddress = "127.0.0.1";
            td.apiport = port;
            // Clearing the pairings first leaves td as the only one, so the wait below ends only
            // when td is active and button_share is enabled.
            Program.context.servicepairing.RemoveAllPairings();
            Program.context.servicepairing.AddPairing(td);
            CalrevikDevice active;
            Gui.WaitFor(() => Program.context.servicepairing.GetActivePairing(out active) && active == td && Program.context.form_collaboration.button_share.Enabled);
            return td;
        }
    }

    /// <summary>
    /// xUnit creates AppFixture once and hands the same instance to every test class marked
    /// [Collection("app")].
    /// </summary>
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }

    static class Gui
    {
        /// <summary>
        /// The condition is checked before the deadline, so if it already holds the method returns
        /// at once; otherwise it polls every 50 ms, about 400 times for the default 20 seconds.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// GetField returns null for an unknown name, so a misspelt field surfaces as a
        /// NullReferenceException.
        /// </summary>
        public static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// GetMethod is given no parameter types, so an overloaded method name throws
        /// AmbiguousMatchException.
        /// </summary>
        public static void Call(object o, string method, params object[] args)
        {
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>
        /// Answers the next modal dialog of type T from its own message loop.
        /// </summary>
        public static void AnswerDialog<T>(Action<T> answer) where T : Form
        {
            // A Windows Forms timer ticks inside whatever message loop is running, including the
            // modal dialog's own loop. Call this before the step that opens the dialog; the timer
            // stops as soon as it finds a visible T, so answer runs once.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dialog != null && dialog.Visible)
                {
                    timer.Stop();
                    answer(dialog);
                }
            };
            timer.Start();
        }
    }
}
