/*
 * Streams screen captures to a device over TCP. Start opens the connection and hands its stream to
 * a background thread running StreamFrames. Each pass of that thread captures a bitmap through
 * screencapture, encodes it as JPEG, writes a boundary header with its length, the bytes and a
 * trailing CRLF, then sleeps. Stop sets the volatile flag, closes the client and waits for the
 * thread.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using RensaRio.Tools;

namespace RensaRio.Forms
{
    /// <summary>
    /// Streams the selected screen to a calrevikHD as MJPEG: each frame is a JPEG after a part
    /// header, sent over one TCP connection a few times a second until Stop or until the device
    /// closes the connection.
    /// </summary>
    class VideoScreenSharing : Form
    {
        /// <summary>
        /// Milliseconds slept after each frame, giving at most about five frames a second; capture
        /// and encoding time add to the gap.
        /// </summary>
        const int frame_interval = 200;

        public zScreenCapture screencapture;

        TcpClient client;
        Thread thread_stream;
        volatile bool thread_reqstop;

        public VideoScreenSharing()
        {
            InitializeComponent();

            screencapture = new zScreenCapture();
            client = null;
            thread_stream = null;
            thread_reqstop = false;
        }

        public void Start(string address, ushort port)
        {
            client = new TcpClient(address, port);
            // The flag is cleared before the thread starts, so a Start after Stop is not ended at
            // once by the flag Stop left set.
            thread_reqstop = false;
            thread_stream = new Thread(StreamFrames);
            thread_stream.Name = "Video Screen Sharing";
            thread_stream.IsBackground = true;
            thread_stream.Start(client.GetStream());
        }

        public void Stop()
        {
            thread_reqstop = true;
            if (client != null)
            {
                // The connection is closed before Join so that a write in progress in StreamFrames
                // can fail and end the loop, rather than Join waiting on it.
                client.Close();
                client = null;
            }
            if (thread_stream != null)
            {
                thread_stream.Join();
                thread_stream = null;
            }
        }

        private void StreamFrames(object stream)
        {
            NetworkStream network = (NetworkStream)stream;

            try
            {
                while (!thread_reqstop)
                {
                    byte[] frame;
                    using (Bitmap bitmap = screencapture.Capture())
                    using (MemoryStream jpeg = new MemoryStream())
                    {
                        bitmap.Save(jpeg, ImageFormat.Jpeg);
                        frame = jpeg.ToArray();
                    }

                    // Content-Length is the JPEG's byte count; for example, a 48213-byte frame
                    // gives Content-Length: 48213, which tells the reader where the frame ends.
                    byte[] header = Encoding.ASCII.GetBytes("--frame\r\nContent-Type: image/jpeg\r\nContent-Length: " + frame.Length + "\r\n\r\n");
                    network.Write(header, 0, header.Length);
                    network.Write(frame, 0, frame.Length);
                    network.Write(Encoding.ASCII.GetBytes("\r\n"), 0, 2);

                    Thread.Sleep(frame_interval);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // the device closed the connection, or Stop closed it
                Console.WriteLine("Screen sharing ended: " + e.Message);
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VideoScreenSharing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 100);
            this.Name = "VideoScreenSharing";
            this.Text = "Video Screen Sharing";
            this.ResumeLayout(false);
        }
    }
}
