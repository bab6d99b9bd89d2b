using System;
using System.Drawing;
using System.Windows.Forms;

namespace RensaRio.Tools
{
    /// <summary>
    /// Copies one screen into a Bitmap. The primary screen is captured until another is selected.
    /// </summary>
    class zScreenCapture
    {
        Object mutex_area = new object();
        Rectangle area;

        public zScreenCapture()
        {
            SelectPrimaryMonitor();
        }

        //index counts from 0, as Screen.AllScreens does
        public void SelectMonitor(uint index)
        {
            lock (mutex_area)
            {
                area = Screen.AllScreens[index].Bounds;
            }
        }

        public void SelectPrimaryMonitor()
        {
            lock (mutex_area)
            {
                area = Screen.PrimaryScreen.Bounds;
            }
        }

        public Bitmap Capture()
        {
            Rectangle r;
            lock (mutex_area)
            {
                r = area;
            }

            Bitmap bitmap = new Bitmap(r.Width, r.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.CopyFromScreen(r.Location, Point.Empty, r.Size);
            }
            return bitmap;
        }
    }
}
