// calrevikHD device stand-in. Not the device's software: a small replacement that lets RensaRio
// run where no calrevikHD can be had. It answers the REST API that RensaRio calls
// (http://address:port/api/execute?function=NAME), announces its name by UDP as RensaRio's
// discovery expects, and receives the shared screen as MJPEG, writing the newest frame to a JPEG.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace CalrevikHDStandIn
{
    public class CalrevikHD
    {
        // RensaRio's CalrevikDiscover.port_announce
        public const int port_announce = 8090;
        const int announce_interval = 2000;

        public string name;
        public int port;
        public string address_announce;
        // The signed-in user, null when signed out
        public string user;

        // The newest frame received, its size and how many have come
        public string framepath;
        public Size framesize;
        public int frames;
        public volatile bool streaming;

        HttpListener http;

        public CalrevikHD(string name, int port, string address_announce, string user)
        {
            this.name = name;
            this.port = port;
            this.address_announce = address_announce;
            this.user = user;
            framepath = Path.Combine(Path.GetTempPath(), "calrevikHD-" + name + ".jpg");
        }

        public void Start()
        {
            http = new HttpListener();
            http.Prefixes.Add("http://*:" + port + "/");
            http.Start();

            StartThread(Serve);
            StartThread(Announce);
        }

        static void StartThread(ThreadStart start)
        {
            Thread thread = new Thread(start);
            thread.IsBackground = true;
            thread.Start();
        }

        private void Announce()
        {
            using (UdpClient udp = new UdpClient())
            {
                byte[] datagram = Encoding.UTF8.GetBytes(name);
                while (true)
                {
                    udp.Send(datagram, datagram.Length, address_announce, port_announce);
                    Thread.Sleep(announce_interval);
                }
            }
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context = http.GetContext();
                string function = context.Request.QueryString["function"];
                string type = "text/xml";
                byte[] body;

                Console.WriteLine("request: " + context.Request.Url.PathAndQuery);
                switch (function)
                {
                    case "getversion":
                        body = Zxml("<parameter key=\"applicationversion\" value=\"1.0.0-stand-in\"/>");
                        break;
                    case "getcurrentuser":
                        body = Zxml(user == null ? "" : "<parameter key=\"skypename\" value=\"" + user + "\"/>"
                            + "<parameter key=\"displayname\" value=\"" + user + "\"/>"
                            + "<parameter key=\"status\" value=\"Online\"/>");
                        break;
                    case "getlocalavatar":
                        type = "image/png";
                        body = user == null ? new byte[0] : Avatar();
                        break;
                    case "signin":
                        user = context.Request.QueryString["skypename"];
                        body = Zxml("");
                        break;
                    case "signout":
                        user = null;
                        body = Zxml("");
                        break;
                    case "calrevikShare":
                        type = "application/json";
                        body = Encoding.UTF8.GetBytes(Share(context.Request.LocalEndPoint.Address.ToString()));
                        break;
                    default:
                        Console.WriteLine("not handled by the stand-in: " + function);
                        body = Zxml("");
                        break;
                }

                context.Response.ContentType = type;
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        static byte[] Zxml(string parameters)
        {
            return Encoding.UTF8.GetBytes("<zxml><response>" + parameters + "</response></zxml>");
        }

        /// <summary>
        /// A 64x64 PNG: a colour taken from the user's name, with its first letter.
        /// </summary>
        private byte[] Avatar()
        {
            using (Bitmap bitmap = new Bitmap(64, 64))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 28))
            using (MemoryStream png = new MemoryStream())
            {
                int hash = user.GetHashCode();
                g.Clear(Color.FromArgb(255, 64 + (hash & 127), 64 + ((hash >> 8) & 127), 64 + ((hash >> 16) & 127)));
                g.DrawString(user.Substring(0, 1).ToUpper(), font, Brushes.White, 12, 10);
                bitmap.Save(png, ImageFormat.Png);
                return png.ToArray();
            }
        }

        /// <summary>
        /// Opens a listener for one MJPEG stream and gives its address and port; while a stream is
        /// connected the device is busy.
        /// </summary>
        private string Share(string address)
        {
            if (streaming)
            {
                return JsonConvert.SerializeObject(new { error = new { message = "calrevikHD " + name + " is busy: another screen is being shared" } });
            }

            TcpListener listener = new TcpListener(IPAddress.Any, 0);
            listener.Start();
            StartThread(() => Receive(listener));

            int listenport = ((IPEndPoint)listener.LocalEndpoint).Port;
            return JsonConvert.SerializeObject(new { result = new { callback = address, port = listenport, message = "ready" } });
        }

        private void Receive(TcpListener listener)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                listener.Stop();
                streaming = true;
                Console.WriteLine("stream connected; frames go to " + framepath);

                Stream stream = client.GetStream();
                byte[] frame;
                while ((frame = ReadFrame(stream)) != null)
                {
                    File.WriteAllBytes(framepath, frame);
                    using (Image image = Image.FromStream(new MemoryStream(frame)))
                    {
                        framesize = image.Size;
                    }
                    frames++;
                    Console.WriteLine("frame " + frames + ": " + frame.Length + " bytes, " + framesize.Width + "x" + framesize.Height);
                }

                streaming = false;
                Console.WriteLine("stream ended");
            }
        }

        /// <summary>
        /// Reads one part: header lines up to the blank line after Content-Length, then that many
        /// bytes. Null at the end of the stream.
        /// </summary>
        static byte[] ReadFrame(Stream stream)
        {
            int length = -1;
            string line;
            while ((line = ReadLine(stream)) != null)
            {
                if (line.StartsWith("Content-Length:"))
                {
                    length = int.Parse(line.Substring("Content-Length:".Length).Trim());
                }
                else if (line == "" && length >= 0)
                {
                    byte[] frame = new byte[length];
                    int read = 0;
                    int n = 1;
                    while (read < length && (n = stream.Read(frame, read, length - read)) > 0)
                    {
                        read += n;
                    }
                    return n > 0 ? frame : null;
                }
            }
            return null;
        }

        static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int c;
            while ((c = stream.ReadByte()) >= 0)
            {
                if (c == '\n')
                {
                    return line.ToString().TrimEnd('\r');
                }
                line.Append((char)c);
            }
            return null;
        }
    }
}
