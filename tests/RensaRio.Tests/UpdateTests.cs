/*
 * Tests the Update form against a local HTTP server that serves the stubs/update-server folder.
 * With no server running, the form must report that the server is unreachable and disable
 * downloading. With the server running, it must show version 1.1.0 as available. Downloading from
 * the form's download URL must then give a file identical to the served setup file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using RensaRio.Forms;
using RensaRio.Tools;
using Xunit;

namespace RensaRio.Tests
{
    [Collection("app")]
    public class UpdateTests
    {
        [Fact]
        public void CheckReportsAnUnreachableServerThenFindsTheNewerVersionAndDownloadWritesTheFile()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder until it reaches the one that contains
            // stubs.
            while (!Directory.Exists(Path.Combine(root, "stubs")))
            {
                root = Path.GetDirectoryName(root);
            }
            string served = Path.Combine(root, "stubs", "update-server");

            // before the server is started
            Update unreachable = new Update();
            unreachable.Show();
            Assert.Equal("The update server could not be reached.", Gui.Get<Label>(unreachable, "label_message").Text);
            Assert.False(Gui.Get<Button>(unreachable, "button_download").Enabled);
            unreachable.Close();

            // the update-server stand-in, on the port that this project's App.config names
            using (Process server = Process.Start(new ProcessStartInfo("python3", "-m http.server --bind 127.0.0.1 8071 --directory " + served) { UseShellExecute = false }))
            {
                try
                {
                    // Polls until the port accepts a TCP connection. A SocketException means the
                    // server is not listening yet.
                    Gui.WaitFor(() =>
                    {
                        try
                        {
                            new TcpClient("127.0.0.1", 8071).Close();
                            return true;
                        }
                        catch (SocketException)
                        {
                            return false;
                        }
                    });

                    Update form = new Update();
                    form.Show();
                    Assert.StartsWith("1.1.0", Gui.Get<Label>(form, "label_available").Text);
                    Assert.True(Gui.Get<Button>(form, "button_download").Enabled);

                    string file = Path.GetTempFileName();
                    // downloadurl is read from the form, so the download uses the URL the form
                    // found.
                    Assert.True(new zRestAPI().Download(Gui.Get<string>(form, "downloadurl"), file));
                    Assert.Equal(File.ReadAllBytes(Path.Combine(served, "RensaRio", "calrevikShare-setup-1.1.0.exe")), File.ReadAllBytes(file));
                    form.Close();
                }
                finally
                {
                    // Kills the server in finally, so a failed assertion does not leave it running
                    // on port 8071.
                    server.Kill();
                }
            }
        }
    }
}
