using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace RensaRio.Tools
{
    /// <summary>
    /// The most recently used devices, most recent first, kept in mru.json in the program's folder
    /// under the user's application data.
    /// </summary>
    class zMRU
    {
        const int max_entries = 5;

        LinkedList<CalrevikDevice> list;
        string path;

        public zMRU()
        {
            list = new LinkedList<CalrevikDevice>();
            path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RensaRio", "mru.json");
        }

        /// <summary>
        /// Puts the device first; an older entry with the same address is dropped.
        /// </summary>
        public void Add(CalrevikDevice device)
        {
            foreach (CalrevikDevice old in list.Where(d => d.ipaddress == device.ipaddress).ToList())
            {
                list.Remove(old);
            }
            list.AddFirst(device);
            while (list.Count > max_entries)
            {
                list.RemoveLast();
            }
        }

        public LinkedList<CalrevikDevice> Fetch()
        {
            return list;
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(list.Select(d => new { d.fullname, d.shortname, d.ipaddress, d.apiport }), Formatting.Indented));
        }

        public void Load()
        {
            list = new LinkedList<CalrevikDevice>();
            if (File.Exists(path))
            {
                list = new LinkedList<CalrevikDevice>(JsonConvert.DeserializeObject<List<CalrevikDevice>>(File.ReadAllText(path)));
            }
        }
    }
}
