/*
 * Saves a most-recently-used list of devices and loads it into a new zMRU. The loaded list must
 * put the newest device first, keep one entry per address, and keep the API port.
 */
using System.Linq;
using RensaRio.Tools;
using Xunit;

namespace RensaRio.Tests
{
    [Collection("app")]
    public class MruTests
    {
        static CalrevikDevice Device(string name, string address)
        {
            CalrevikDevice td = new CalrevikDevice();
            td.fullname = td.shortname = name;
            td.ipaddress = address;
            td.apiport = 8080;
            return td;
        }

        [Fact]
        public void MostRecentComesFirstWithoutDuplicatesAfterSaveAndLoad()
        {
            zMRU mru = new zMRU();
            mru.Add(Device("First", "10.1.1.1"));
            mru.Add(Device("Second", "10.1.1.2"));
            mru.Add(Device("First again", "10.1.1.1"));
            mru.Save();

            zMRU loaded = new zMRU();
            loaded.Load();
            // ToString gives "name : [address]", so this compares order, names and addresses at
            // once.
            Assert.Equal(new[] { "First again : [10.1.1.1]", "Second : [10.1.1.2]" }, loaded.Fetch().Select(d => d.ToString()));
            Assert.All(loaded.Fetch(), d => Assert.Equal(8080, d.apiport));
        }
    }
}
