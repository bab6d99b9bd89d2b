using System;

namespace RensaRio.Forms
{
    /// <summary>
    /// Shown by a second launch while calrevikShare already runs; OK closes it and so ends that
    /// launch.
    /// </summary>
    public class SingleInstance : GenericError
    {
        public SingleInstance()
        {
            label_message.Text = "calrevikShare is already running. Use its icon in the notification area.";
        }
    }
}
