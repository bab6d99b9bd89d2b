// calrevikHD device stand-in: see CalrevikHD.cs.
// Usage: mono calrevikHD.exe [name] [http port] [address to announce to] [signed-in user, "" for none]
using System;
using System.Threading;

namespace CalrevikHDStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            string name = args.Length > 0 ? args[0] : "calrevikHD-stand-in";
            int port = args.Length > 1 ? int.Parse(args[1]) : 8080;
            string address = args.Length > 2 ? args[2] : "127.0.0.1";
            string user = args.Length > 3 ? args[3] : "alice";

            CalrevikHD device = new CalrevikHD(name, port, address, user == "" ? null : user);
            device.Start();
            Console.WriteLine("calrevikHD stand-in '" + name + "' on port " + port + ", announcing to " + address + ":" + CalrevikHD.port_announce + "; frames go to " + device.framepath);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
