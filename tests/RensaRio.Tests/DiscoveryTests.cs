/*
 * Checks UDP discovery: a single datagram holding only a name goes to CalrevikDiscover's announce
 * port on loopback. The test waits until the shared telys dictionary holds that name, with the
 * sender's address and API port 8080. It then waits for the entry to drop out once nothing more is
 * sent. Each read locks telys, the same object the test locks when it changes the dictionary.
 */
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace RensaRio.Tests
{
    [Collection("app")]
    public class DiscoveryTests
    {
        [Fact]
        public void AnnouncementPutsTheDeviceIntoTelysAndSilenceTakesItOut()
        {
            using (UdpClient udp = new UdpClient())
            {
                byte[] datagram = Encoding.UTF8.GetBytes("AnnouncedHD");
                udp.Send(datagram, datagram.Length, "127.0.0.1", CalrevikDiscover.port_announce);
            }

            CalrevikDevice found = null;
            Gui.WaitFor(() =>
            {
                lock (Program.context.telys)
                {
                    return Program.context.telys.TryGetValue("AnnouncedHD", out found);
                }
            });
            Assert.Equal("AnnouncedHD", found.fullname);
            Assert.Equal("127.0.0.1", found.ipaddress);
            Assert.Equal(8080, found.apiport);

            // nothing more is announced: the device goes after CalrevikDiscover's timeout
            Gui.WaitFor(() =>
            {
                lock (Program.context.telys)
                {
                    return !Program.context.telys.ContainsKey("AnnouncedHD");
                }
            });
            Assert.True(Program.context.telys.ContainsKey("TestHD"));
        }
    }
}
