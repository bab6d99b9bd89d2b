using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RensaRio
{
    /// <summary>
    /// Listens for calrevikHD announcements: UDP datagrams on port_announce whose text is the
    /// device's name, sent from the device's address every couple of seconds. Add is raised the
    /// first time a device is heard, Remove once it has been silent for timeout_seconds.
    /// </summary>
    class CalrevikDiscover
    {
        public const int port_announce = 8090;
        const int timeout_seconds = 10;

        public class Calrevik
        {
            public string name;
            public string ip;
        }

        public delegate void CalrevikAddHandler(CalrevikDiscover context, Calrevik e);
        public delegate void CalrevikRemoveHandler(CalrevikDiscover context, Calrevik e);

        public event CalrevikAddHandler Add;
        public event CalrevikRemoveHandler Remove;

        Thread thread;
        UdpClient udp;

        // Heard devices by "name@address", with the time each was last heard
        Dictionary<string, Calrevik> devices = new Dictionary<string, Calrevik>();
        Dictionary<string, DateTime> lastheard = new Dictionary<string, DateTime>();

        public void StartNetworking()
        {
            udp = new UdpClient(port_announce);
            udp.Client.ReceiveTimeout = 1000;

            thread = new Thread(Listen);
            thread.Name = "CalrevikDiscover";
            thread.IsBackground = true;
            thread.Start();
        }

        private void Listen()
        {
            while (true)
            {
                try
                {
                    IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                    byte[] datagram = udp.Receive(ref sender);
                    Calrevik device = new Calrevik();
                    device.name = Encoding.UTF8.GetString(datagram).Trim();
                    device.ip = sender.Address.ToString();
                    string key = device.name + "@" + device.ip;

                    lastheard[key] = DateTime.Now;
                    if (!devices.ContainsKey(key))
                    {
                        devices[key] = device;
                        Add?.Invoke(this, device);
                    }
                }
                catch (SocketException)
                {
                    // receive timeout: time to look for silent devices
                }

                foreach (string key in new List<string>(devices.Keys))
                {
                    if ((DateTime.Now - lastheard[key]).TotalSeconds > timeout_seconds)
                    {
                        Calrevik device = devices[key];
                        devices.Remove(key);
                        Remove?.Invoke(this, device);
                    }
                }
            }
        }
    }
}
