using System;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Drawing;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;

namespace RensaRio.Forms
{
    public partial class Collaboration : Form
    {
        Tools.zRegistry vncreg = null;
        Form form_rectangle;
        DateTime serverstarttime;
        VideoScreenSharing form_sharing;
        CalrevikDevice selecteddev;

        public Collaboration()
        {
            InitializeComponent();

            // setup vnd regstry
            vncreg = new Tools.zRegistry();

            label_version.Text = "v"+Program.context.version;

            // populate the share list in the dialog now
            if (!Program.context.multimonitor)
            {
                combo_share.Items.Clear();
                combo_share.Items.Add("Desktop");
            }
            else
            {
                combo_share.Items.Clear();
                combo_share.Items.Add("Primary Monitor");
                for (int i=0;i<Program.context.nummonitors;i++)
                {
                    combo_share.Items.Add(String.Format("Monitor #{0}",i+1));
                }

            }

            // start it off initially to the first selection
            combo_share.SelectedItem = combo_share.Items[0];

            // update the pairing status
            UpdateStatus();

            // initialize screen share form
            form_sharing = new VideoScreenSharing();

            // pre-load the MRU
            Program.context.zmru.Load();

            // setup drawing mode for combo to be owerdraw
            combo_telyhd.DrawMode = DrawMode.OwnerDrawFixed;
            combo_telyhd.DrawItem += new DrawItemEventHandler(combo_telyhd_DrawItem);
            combo_telyhd.SelectedValueChanged += new EventHandler(combo_telyhd_SelectedValueChanged);
            combo_telyhd.DropDown += new EventHandler(combo_telyhd_DropDown);

            // fill the calrevikHD selector
            FillCalrevikHDSelector();

            // clear out the selected telydevice as well
            selecteddev = null;

            if (Program.context.zmru.Fetch().Count > 0) {
                // With a non-empty MRU the list is "Enter IP Address" (0), "{line}" (1), then the
                // first MRU entry (2). Because the handler is attached above, this selection pairs
                // with that device, rewrites the registry and refills the list. It must stay after
                // FillCalrevikHDSelector.
                combo_telyhd.SelectedIndex = 2;
            }
        }

        private void combo_telyhd_DropDown(object sender, EventArgs e)
        {
            // devices are discovered after start-up too, so the list is refilled as it opens
            FillCalrevikHDSelector();
        }

        private void combo_telyhd_SelectedValueChanged(object sender, EventArgs e)
        {
            bool dirty = false;

            // The spacer test compares references, not text. It only matches because
            // FillCalrevikHDSelector adds the same "{line}" literal, and C# interns identical
            // string literals. Any spacer built at run time would slip past this check. Setting
            // SelectedIndex to -1 raises this handler again, and with index -1 neither branch
            // runs.
            if (combo_telyhd.SelectedItem == (object)"{line}")
            {
                // select the first one
                Console.WriteLine("User picked a spacer");
                selecteddev = null;
                combo_telyhd.SelectedIndex = -1;
            } else if (combo_telyhd.SelectedIndex>=0)
            { 
                // Exact type match, so an object of a derived type would not be handled here.
                if (combo_telyhd.SelectedItem.GetType() == typeof(CalrevikDevice))
                {
                    CalrevikDevice newdev = (CalrevikDevice)combo_telyhd.SelectedItem;

                    // pair with the new device
                    Program.context.servicepairing.RemoveAllPairings();
                    Program.context.servicepairing.AddPairing(newdev);
                    // The last chosen device is stored in the registry as name, address and port.
                    Program.context.zRegistry.SetString("CalrevikDeviceName", newdev.fullname);
                    Program.context.zRegistry.SetString("CalrevikDeviceAddress", newdev.ipaddress);
                    Program.context.zRegistry.SetInt("CalrevikDevicePort", newdev.apiport);

                    // put in MRU
                    Program.context.zmru.Add(newdev);

                    // and select it
                    selecteddev = newdev;
                    dirty = true;
                }
                else if ((string)combo_telyhd.SelectedItem == "Enter IP Address")
                {
                    // show the manual dialog
                    CalrevikPairingManual form = new CalrevikPairingManual();
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        string name = form.text_name.Text;
                        string address = form.text_address.Text;
                        // An empty address, or a cancelled dialog, leaves pairing, registry and
                        // MRU untouched. The name may be empty.
                        if (address.Length > 0)
                        {
                            CalrevikDevice td = new CalrevikDevice();
                            td.fullname = form.text_name.Text;
                            td.shortname = form.text_name.Text;
                            td.ipaddress = form.text_address.Text;
                            // Manually entered devices always get port 8080, and their short name
                            // equals the full name.
                            td.apiport = 8080;
                            Program.context.zRegistry.SetString("CalrevikDeviceName", td.fullname);
                            Program.context.zRegistry.SetString("CalrevikDeviceAddress", td.ipaddress);
                            Program.context.zRegistry.SetInt("CalrevikDevicePort", td.apiport);

                            // pair with the new device
                            Program.context.servicepairing.RemoveAllPairings();
                            Program.context.servicepairing.AddPairing(td);

                            // put in MRU
                            Program.context.zmru.Add(td);
                            // and select it
                            selecteddev = td;
                            dirty = true;
                        }
                    }
                }
            }

            // Refilling clears the list and its selection. selecteddev keeps the chosen device so
            // the collapsed box can still draw it. Any re-entry while clearing sees index -1 and
            // changes nothing.
            if (dirty)
            {
                // update MRU file
                Program.context.zmru.Save();
                // Reload after saving so the list is rebuilt from the stored MRU.
                Program.context.zmru.Load();

                // update the drop down
                FillCalrevikHDSelector();
            }
        }

        /// <summary>
        /// Orders windows by the text "processname : windowtitle". Comparing with any other type
        /// returns 0, treating it as equal.
        /// </summary>
        private class DesktopWindow : IComparable
        {
            public string processname = "<empty>";
            public string windowtitle = "<empty>";
            public override string ToString()
            {
                string result = processname + " : " + windowtitle;
                return result;
            }
            int IComparable.CompareTo(object obj)
            {
                if (obj is DesktopWindow)
                {
                    DesktopWindow dw = (DesktopWindow) obj;
                    return String.Compare(this.ToString(), dw.ToString());
                }
                return 0;
            }

        }

        /// <summary>
        /// Rebuilds the device list in a fixed order: "Enter IP Address", then a spacer and the MRU
        /// entries if any, then a spacer and the discovered devices. A discovered device is skipped
        /// when its shortname or ipaddress matches an MRU entry, so each device is listed once.
        /// </summary>
        private void FillCalrevikHDSelector()
        {
            combo_telyhd.BeginUpdate();

            // enter IP address option
            combo_telyhd.Items.Clear();
            combo_telyhd.Items.Add("Enter IP Address");

            // fill with MRU
            LinkedList<CalrevikDevice> mru = Program.context.zmru.Fetch();
            if (mru.Count > 0)
            {
                combo_telyhd.Items.Add("{line}");
                foreach (CalrevikDevice m in mru)
                {
                    combo_telyhd.Items.Add(m);
                }
            }

            // add all the discovered calrevikHD services
            lock (Program.context.telys)
            { 
                // The discovered devices are copied, sorted and matched while the lock on telys is
                // held.
                List<CalrevikDevice> values = Program.context.telys.Values.ToList();
                if (values.Count > 0)
                {
                    combo_telyhd.Items.Add("{line}");
                    // List.Sort uses CalrevikDevice's default comparison. It throws if that type
                    // gives none.
                    values.Sort();
                    foreach (CalrevikDevice td in values)
                    {
                        // search for this device in the MRU, if foud dont add it right now
                        bool gotit = false;
                        foreach (CalrevikDevice m in mru)
                        {
                            if ((td.shortname == m.shortname)||(td.ipaddress == m.ipaddress))
                            {
                                gotit = true;
                                break;
                            }
                        }
                        if (!gotit)
                        {
                            combo_telyhd.Items.Add(td);
                        }
                    }
                }
            }

            combo_telyhd.EndUpdate();

        }

        private void combo_telyhd_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Draw the background of the item.
            e.DrawBackground();

            // make sure its one we know about
            if (e.Index >= 0)
            {
                if (combo_telyhd.Items[e.Index].ToString() == "{line}")
                {
                    // The spacer is drawn as a line across the middle of the row, e.g. Top 20 and
                    // Height 15 give y = 27.
                    int y = e.Bounds.Top + e.Bounds.Height / 2;
                    e.Graphics.DrawLine(Pens.Black,
                       new System.Drawing.Point(e.Bounds.Left, y),
                       new System.Drawing.Point(e.Bounds.Right, y));
                } else
                {
                    TextRenderer.DrawText(e.Graphics,
                       combo_telyhd.Items[e.Index].ToString(),
                       combo_telyhd.Font,
                       e.Bounds,
                       combo_telyhd.ForeColor,
                       TextFormatFlags.Default);
                }
            } else
            {
                // we are drawing the initial collapsed state here
                // if there is nothing in the list it hasnt rendered yet so be patient

                // check for selection first
                if (selecteddev == null)
                { 
                    TextRenderer.DrawText(e.Graphics,
                                          "Select a calrevikHD",
                                          combo_telyhd.Font,
                                          e.Bounds,
                                          combo_telyhd.ForeColor,
                                          TextFormatFlags.Default);
                } else
                {
                    TextRenderer.DrawText(e.Graphics,
                                           selecteddev.ToString(),
                                           combo_telyhd.Font,
                                           e.Bounds,
                                           combo_telyhd.ForeColor,
                                           TextFormatFlags.Default);
                }
            }

        }

        private void button_share_Click(object sender, EventArgs e)
        {
            // make sure we have a pairing before doing any work
            PairingService ps = Program.context.servicepairing;

            if (!Program.context.server_running)
            { 

                CalrevikDevice td = null;
                if (ps.GetActivePairing(out td))
                { 
                    string address = "";

                    // pull the address into a string
                    if (td != null)
                    {
                        address = td.ipaddress;
                        Program.context.zRestAPI.SetServer(address, (uint)td.apiport);
                    }

                    if (address != "")
                    {
                        // setup rest to connect then send an updateProfile XDAP for InstantShare
                        string xdapurl;
                        ushort xdapport;
                        string xdaptransport;

                        // instantiate sharing with calrevikHD
                        string requestname = "calrevikShare";
                        string errmsg = "";

                        if (Program.context.zRestAPI.calrevikShare(requestname, out xdapurl, out xdapport, out xdaptransport, out errmsg))
                        {
                            // Set the running flag before ShareSelectedMonitor. That method does
                            // nothing unless server_running is already true.
                            Program.context.server_running = true;

                            // before starting make sure we have the correct monitor selected
                            ShareSelectedMonitor();
                            Program.context.SetCollaborating(true);

                            // start the screen capture with the url returned
                            form_sharing.Start(xdapurl, xdapport);


                            // The device selector stays disabled while sharing, so the pairing
                            // cannot change mid-share.
                            button_share.Text = "Stop";
                            combo_telyhd.Enabled = false;

                            // put in MRU
                            Program.context.zmru.Add(td);
                        }
                        else
                        {
                            // A non-empty errmsg is read as a JSON object whose "message" field
                            // becomes the dialog text.
                            if (errmsg != "")
                            {
                                dynamic json = Newtonsoft.Json.JsonConvert.DeserializeObject(errmsg);
                                string msg = json["message"];
                                GenericError ge = new GenericError();
                                ge.label_message.Text = msg;
                                ge.ShowDialog();
                            } else
                            {
                                GenericError ge = new GenericError();
                                ge.label_message.Text = "Could not initiate sharing with calrevikHD";
                                ge.ShowDialog();
                            }
                        }
                    }
                }
            } else
            {
                // stop the screen sharing
                form_sharing.Stop();

                // unblock connect
                Program.context.server_running = false;
                Program.context.SetCollaborating(false);

                button_share.Text = "Start";
                combo_telyhd.Enabled = true;
            }
        }

        public void ShutdownServer(bool gui)
        {
            // With gui false, as on exit, the collaborating flag and the rectangle are left alone.
            if (gui)
            { 
                Program.context.SetCollaborating(false);
                form_rectangle.Hide();
            }
            timer_connection.Stop();
            button_share.Text = "Start";
            combo_telyhd.Enabled = true;
        }

        /// <summary>
        /// Applies the share selection to the capture, but only while sharing is running. Options
        /// that match neither a monitor number nor "Primary Monitor" change nothing.
        /// </summary>
        void ShareSelectedMonitor()
        {
            if (Program.context.server_running)
            {
                if ((string)combo_share.SelectedItem == "Custom")
                {
                    return;
                }
                if ((string)combo_share.SelectedItem == "Select Window")
                {
                    return;
                }

                // pick the monitor number out of the selection
                string selected = (string)combo_share.SelectedItem;
                // "Monitor #2" yields 2, and SelectMonitor gets 1 because the labels start at 1
                // and the capture side counts from 0. "Primary Monitor" and "Desktop" have no '#'
                // and fall through.
                Regex regex = new Regex("Monitor #(?<monitor>\\d+)");
                Match match = regex.Match(selected);
                if (match.Success)
                {
                    uint monitor = uint.Parse(match.Groups["monitor"].Value);
                    form_sharing.screencapture.SelectMonitor(monitor - 1);
                    return;
                }
                if ((string)combo_share.SelectedItem == "Primary Monitor")
                {
                    form_sharing.screencapture.SelectPrimaryMonitor();
                }
            }
        }

        private void combo_share_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShareSelectedMonitor();
        }

        private void Collaboration_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Closing the window by the user only hides it, so sharing and pairing keep running.
        /// Application.Exit gives a different close reason and is not cancelled.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }


        /// <summary>
        /// Exit is the only way out, since user closes are turned into Hide. The timer and sharing
        /// are stopped and the flag cleared before the application ends.
        /// </summary>
        private void menu_fileexit_Click(object sender, EventArgs e)
        {

            // shut down the server
            ShutdownServer(false);

            // stop the screen sharing
            form_sharing.Stop();

            // unblock connect
            Program.context.server_running = false;

            // end
            Application.Exit();
        }

        private void menu_about_Click(object sender, EventArgs e)
        {
            AboutBox about = new AboutBox();
            about.StartPosition = FormStartPosition.CenterParent;
            about.ShowDialog();
        }


        private void menu_toolsupdates_Click(object sender, EventArgs e)
        {
            Update upd = new Update();
            upd.StartPosition = FormStartPosition.CenterParent;
            upd.ShowDialog();
        }

        private void menu_toolsinstallmirror_Click(object sender, EventArgs e)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            string appfolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string tightvncpfolder = appfolder + "\\RensaRio\\TightVNC";
            string mirageinstaller = "dfmirage-setup-2.0.301.exe";
            startInfo.FileName = mirageinstaller;
            startInfo.WorkingDirectory = tightvncpfolder;
            Process.Start(startInfo);

        }

        private void menu_pairwithtely_Click(object sender, EventArgs e)
        {
            CalrevikPairing tp = new CalrevikPairing();
            tp.ShowDialog();
        }

        public void UpdateStatus()
        {
            // display who we are connected to
            // and if pairing information is solid
            label_pairing.Text = Program.context.servicepairing.GetStatusString(false);

            // Sharing can only be started while the pairing reports Connected.
            bool pairingconnected = (Program.context.servicepairing.GetConnectionState() == PairingService.StateConnection.Connected);
            button_share.Enabled = pairingconnected;
        }

        private void menu_VideoScreenSharing_Click(object sender, EventArgs e)
        {
            VideoScreenSharing vss = new VideoScreenSharing();
            vss.Show();
        }

        private void menu_tokenizertest_Click(object sender, EventArgs e)
        {

            byte[] token = new byte[] { 66, 66 };
            byte[] data1 = new byte[] { 66, 66, 1, 2, 3, 4, 66, 66, 4, 3, 2, 1, 66, 66, 1, 1, 1, 1, 1 };
            byte[] data2 = new byte[] { 9, 9, 9, 66 };
            // data2 ends with 66 and data3 starts with 66, so one token is split across two
            // chunks.
            byte[] data3 = new byte[] { 66, 4, 66, 66, 3, 66, 66 };
            
            Tools.zChunkTokenizer zct = new Tools.zChunkTokenizer();

            zct.SetToken(token, false, false, false);
            zct.ProcessChunk(data1);
            zct.ProcessChunk(data2);
            zct.ProcessChunk(data3);
            zct.Finish();

            Console.WriteLine(zct.qoutput.Count);

            int index = 0;
            while(zct.qoutput.Count>0)
            {
                Console.Write("Chunk # {0}: ", index++);
                byte[] chunk = zct.qoutput.Dequeue();
                for(int i=0;i<chunk.Length;i++)
                {
                    Console.Write("{0} ", Convert.ToInt16(chunk[i]));
                }
                Console.WriteLine();
            }

        }
    }
}
