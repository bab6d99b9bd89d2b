/*
 * Lets the user pick a discovered device from Program.context.telys, pair with it through the
 * shared pairing service, and save the choice in zRegistry. Loading the form fills the list once
 * and then starts a background thread. That thread hands list rebuilds and detail refreshes to the
 * UI thread, while a UI timer polls the pairing service for the active pairing and the connection
 * state. Selecting an entry stores it in currentselection and raises refreshdetail, which the next
 * worker pass uses to query that device's REST API for its current user. Closing the form sets
 * thread_reqstop and interrupts the thread so its loop ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RensaRio.Tools;
using System.Threading;

namespace RensaRio.Forms
{
    /// <summary>
    /// Pairing dialog. Every 250 ms a background worker has the UI thread rebuild the device list
    /// and fetch the selected device's user. The UI timer shows the active pairing and connection
    /// state.
    /// </summary>
    public class CalrevikPairing : Form
    {
        /// <summary>
        /// Runs Worker; created in Load and stopped in FormClosed through thread_reqstop and
        /// Interrupt.
        /// </summary>
        Thread thread_updatetelys;
        /// <summary>
        /// Read by Worker on its own thread before each pass and set true only in FormClosed.
        /// </summary>
        bool thread_reqstop;
        /// <summary>
        /// Holds the device whose details are shown. It is compared by reference, so a selection
        /// event that carries the same object does not reload the details.
        /// </summary>
        CalrevikDevice currentselection;
        /// <summary>
        /// Set by a new selection and cleared by UpdateCalrevikDetail, so each selection gives one
        /// REST query rather than one every pass.
        /// </summary>
        bool refreshdetail;

        private IContainer components;
        private Label label1;
        private Label label_activepaired;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private ListBox list_telys;
        private Button button_pair;
        private Label label_activestate;
        private Label label9;
        private System.Windows.Forms.Timer timer;
        private Button button_unpair;
        private Button button_manual;
        private GroupBox groupBox1;
        private Button button_ok;
        private Label label2;
        private Label label_description;
        private Label label_class;
        private Label label_name;
        private Label label_ipaddress;
        private Label label10;
        private Label label7;
        private Label label8;
        private Label label_state;
        private Label label12;
        private Label label5;
        private Label label_status;
        private Label label4;
        private Label label_displayname;
        private Label label3;
        private Label label_skypename;
        private PictureBox picture_user;

        public CalrevikPairing()
        {
            InitializeComponent();

            thread_updatetelys = null;
            thread_reqstop = false;
            currentselection = null;
            refreshdetail = false;
            // Turns off the WinForms check that throws when a control is touched from a thread
            // other than the one that created it; the worker still goes through Invoke.
            CheckForIllegalCrossThreadCalls = false;
        }

        private void CalrevikPairing_Load(object sender, EventArgs e)
        {
            // Filled here so the list shows at once, before the worker's first pass.
            UpdateCalrevikList();

            thread_reqstop = false;
            thread_updatetelys = new Thread(new ThreadStart(Worker));
            // A background thread does not keep the process alive, so the process can exit without
            // waiting for this loop.
            thread_updatetelys.IsBackground = true;
            thread_updatetelys.Start();

            // Starts timer_Tick polling; the Interval is left at the Windows Forms default of 100
            // ms.
            timer.Enabled = true;
        }

        private void CalrevikPairing_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Set before Interrupt, so when the interrupted Sleep or Invoke unwinds back to the
            // loop, the while condition sees the flag and the thread ends.
            thread_reqstop = true;
            thread_updatetelys.Interrupt();
        }

        /// <summary>
        /// Runs until thread_reqstop is set. The list and the details are controls of the UI
        /// thread, so they are updated through Invoke. An interrupt during Sleep or Invoke is
        /// swallowed so the loop re-checks the flag.
        /// </summary>
        private void Worker()
        {
            while (!thread_reqstop)
            {
                try
                {
                    // Invoke blocks the worker until the UI thread has run each method, so both
                    // updates take turns with UI events instead of overlapping them.
                    Invoke(new MethodInvoker(UpdateCalrevikList));
                    Invoke(new MethodInvoker(UpdateCalrevikDetail));

                    Thread.Sleep(250);
                }
                catch (ThreadInterruptedException)
                {
                    // if you use interruption to wake the thread up
                }
                catch (InvalidOperationException) when (thread_reqstop)
                {
                    // the dialog closed while a call waited for the UI thread
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from a sorted snapshot of Program.context.telys. The previous
        /// selection is looked up by FindStringExact on its displayed text. A device that has gone
        /// stays unselected.
        /// </summary>
        private void UpdateCalrevikList()
        {
            // BeginUpdate suppresses repainting while the items are cleared and re-added, so the
            // list does not flicker on every pass.
            list_telys.BeginUpdate();

            string selection;
            CalrevikDevice td = (CalrevikDevice)list_telys.SelectedItem;

            selection = "";
            // The scroll offset is saved before Clear resets it and is restored after the items
            // are back, so the view stays where the user left it.
            int scrollListPosition = list_telys.TopIndex;
            if (td != null)
            {
                selection = td.ToString();
            }

            list_telys.Items.Clear();

            // Locks the dictionary object itself, so code that changes it under the same lock
            // cannot do so while the snapshot is copied.
            lock (Program.context.telys)
            {
                List<CalrevikDevice> tds;

                tds = Program.context.telys.Values.ToList();

                // List.Sort uses CalrevikDevice's default comparer, so the order on screen comes
                // from that comparison and not from the dictionary's order.
                tds.Sort();

                foreach (CalrevikDevice t in tds)
                {
                    list_telys.Items.Add(t);
                }
            }

            if (selection != "")
            {
                int index;

                // If two devices show the same text, FindStringExact returns the first in sorted
                // order, and that one is reselected.
                index = list_telys.FindStringExact(selection);
                if (index >= 0)
                {
                    // Reselecting raises SelectedValueChanged; the handler's reference check
                    // against currentselection decides whether the details reload.
                    list_telys.SetSelected(index, true);
                }
            }

            list_telys.TopIndex = scrollListPosition;
            list_telys.EndUpdate();
            list_telys.Invalidate();
        }

        private void UpdateCalrevikDetail()
        {
            // The worker reaches this through Invoke, so the REST calls below run on the UI thread
            // and the dialog waits for them.
            if (refreshdetail)
            {
                // Cleared before querying, so each selection leads to one attempt, whether or not
                // it succeeds.
                refreshdetail = false;

                string skypename;
                string displayname;
                string status;
                zRestAPI rest = new zRestAPI();

                // currentselection is non-null here because refreshdetail is only set together
                // with it; apiport is cast to uint for SetServer.
                rest.SetServer(currentselection.ipaddress, (uint)currentselection.apiport);
                if (rest.GetCurrentUser(out skypename, out displayname, out status))
                {
                    label_skypename.Text = skypename;
                    label_displayname.Text = displayname;
                    label_status.Text = status;
                    // State reads Unknown even on success; only a failed query sets a specific
                    // state.
                    label_state.Text = "Unknown";
                    // With WaitOnLoad set, an image that the PictureBox loads from a location
                    // completes synchronously rather than in the background.
                    picture_user.WaitOnLoad = true;
                    try
                    {
                        rest.GetCurrentUserAvatar(picture_user);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Caught something!");
                        Console.WriteLine(ex.ToString());
                    }
                }
                else
                {
                    label_state.Text = "Signed Out";
                    label_skypename.Text = "";
                    label_displayname.Text = "";
                    label_status.Text = "";
                    picture_user.Image = null;
                }
            }
        }

        private void list_telys_SelectedValueChanged(object sender, EventArgs e)
        {
            CalrevikDevice td = (CalrevikDevice)list_telys.SelectedItem;

            if (td != null)
            {
                // Only a different device object resets the detail labels and requests a new
                // query.
                if (td != currentselection)
                {
                    currentselection = td;
                    refreshdetail = true;

                    label_name.Text = currentselection.shortname;
                    label_description.Text = "";
                    // The class label is fixed text and is not read from the device.
                    label_class.Text = "calrevikHD";
                    label_ipaddress.Text = currentselection.ipaddress;
                    label_state.Text = "Unknown";
                }
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Runs on the UI thread, so it reads the pairing service and sets labels directly
            // without Invoke.
            PairingService p = Program.context.servicepairing;
            PairingService.StateConnection s;
            CalrevikDevice device;

            string deviceactive = "Not Paired";
            if (p.GetActivePairing(out device))
            {
                deviceactive = device.fullname;
            }
            label_activepaired.Text = deviceactive;

            s = p.GetConnectionState();
            // A state other than these three leaves the label with its previous text.
            if (s == PairingService.StateConnection.NotConnected) label_activestate.Text = "Not Connected";
            else if (s == PairingService.StateConnection.Connecting) label_activestate.Text = "Connecting...";
            else if (s == PairingService.StateConnection.Connected) label_activestate.Text = "Connected";
        }

        private void button_pair_Click(object sender, EventArgs e)
        {
            CalrevikDevice td = (CalrevikDevice)list_telys.SelectedItem;

            if (td != null)
            {
                // Existing pairings are removed first, so the selected device replaces any earlier
                // pairing rather than being added alongside it.
                Program.context.servicepairing.RemoveAllPairings();
                Program.context.servicepairing.AddPairing(td);

                // The chosen device is saved under three keys; button_unpair_Click writes empty
                // strings and 0 to the same keys.
                Program.context.zRegistry.SetString("CalrevikDeviceName", td.fullname);
                Program.context.zRegistry.SetString("CalrevikDeviceAddress", td.ipaddress);
                Program.context.zRegistry.SetInt("CalrevikDevicePort", td.apiport);
            }
        }

        private void button_unpair_Click(object sender, EventArgs e)
        {
            Program.context.servicepairing.RemoveAllPairings();

            Program.context.zRegistry.SetString("CalrevikDeviceName", "");
            Program.context.zRegistry.SetString("CalrevikDeviceAddress", "");
            Program.context.zRegistry.SetInt("CalrevikDevicePort", 0);
        }

        private void button_manual_Click(object sender, EventArgs e)
        {
            CalrevikPairingManual dlg = new CalrevikPairingManual();

            if(dlg.ShowDialog() == DialogResult.OK)
            {
                string name;
                string address;

                name = dlg.text_name.Text;
                address = dlg.text_address.Text;

                // An empty address skips pairing and saving entirely; an empty name is accepted.
                if(address.Length > 0)
                {
                    CalrevikDevice device = new CalrevikDevice();
                    device.fullname = dlg.text_name.Text;
                    device.shortname = dlg.text_name.Text;
                    device.ipaddress = dlg.text_address.Text;
                    // The port is not taken from the dialog; manual entries always use 8080.
                    device.apiport = 8080;

                    Program.context.zRegistry.SetString("CalrevikDeviceName", device.fullname);
                    Program.context.zRegistry.SetString("CalrevikDeviceAddress", device.ipaddress);
                    Program.context.zRegistry.SetInt("CalrevikDevicePort", device.apiport);

                    // Here the registry is written before the pairing service changes, the reverse
                    // of the order in button_pair_Click.
                    Program.context.servicepairing.RemoveAllPairings();
                    Program.context.servicepairing.AddPairing(device);
                }
            }
            // Disposed on every path, including Cancel, because ShowDialog does not dispose the
            // form when it closes.
            dlg.Dispose();
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosed, which stops the worker thread.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.label_activepaired = new System.Windows.Forms.Label();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.list_telys = new System.Windows.Forms.ListBox();
            this.button_pair = new System.Windows.Forms.Button();
            this.label_activestate = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.button_unpair = new System.Windows.Forms.Button();
            this.button_manual = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label_description = new System.Windows.Forms.Label();
            this.label_class = new System.Windows.Forms.Label();
            this.label_name = new System.Windows.Forms.Label();
            this.label_ipaddress = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label_state = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.button_ok = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label_skypename = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label_displayname = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label_status = new System.Windows.Forms.Label();
            this.picture_user = new System.Windows.Forms.PictureBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picture_user)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Paired :";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_activepaired
            // 
            this.label_activepaired.Location = new System.Drawing.Point(81, 18);
            this.label_activepaired.Name = "label_activepaired";
            this.label_activepaired.Size = new System.Drawing.Size(193, 16);
            this.label_activepaired.TabIndex = 1;
            this.label_activepaired.Text = "Not Paired";
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(145, 19);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(94, 17);
            this.radioButton1.TabIndex = 2;
            this.radioButton1.Text = "Preferred calrevik's";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.Visible = false;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Checked = true;
            this.radioButton2.Location = new System.Drawing.Point(15, 19);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(97, 17);
            this.radioButton2.TabIndex = 3;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "Visible calrevikHD's";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // list_telys
            // 
            this.list_telys.FormattingEnabled = true;
            this.list_telys.Location = new System.Drawing.Point(15, 52);
            this.list_telys.Name = "list_telys";
            this.list_telys.Size = new System.Drawing.Size(142, 173);
            this.list_telys.TabIndex = 4;
            this.list_telys.SelectedValueChanged += new System.EventHandler(this.list_telys_SelectedValueChanged);
            // 
            // button_pair
            // 
            this.button_pair.Location = new System.Drawing.Point(15, 240);
            this.button_pair.Name = "button_pair";
            this.button_pair.Size = new System.Drawing.Size(75, 23);
            this.button_pair.TabIndex = 5;
            this.button_pair.Text = "Pair";
            this.button_pair.UseVisualStyleBackColor = true;
            this.button_pair.Click += new System.EventHandler(this.button_pair_Click);
            // 
            // label_activestate
            // 
            this.label_activestate.Location = new System.Drawing.Point(81, 34);
            this.label_activestate.Name = "label_activestate";
            this.label_activestate.Size = new System.Drawing.Size(193, 16);
            this.label_activestate.TabIndex = 17;
            this.label_activestate.Text = "Not Connected";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(12, 34);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(63, 16);
            this.label9.TabIndex = 16;
            this.label9.Text = "Connected :";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // button_unpair
            // 
            this.button_unpair.Location = new System.Drawing.Point(96, 240);
            this.button_unpair.Name = "button_unpair";
            this.button_unpair.Size = new System.Drawing.Size(75, 23);
            this.button_unpair.TabIndex = 18;
            this.button_unpair.Text = "Unpair";
            this.button_unpair.UseVisualStyleBackColor = true;
            this.button_unpair.Click += new System.EventHandler(this.button_unpair_Click);
            // 
            // button_manual
            // 
            this.button_manual.Location = new System.Drawing.Point(177, 240);
            this.button_manual.Name = "button_manual";
            this.button_manual.Size = new System.Drawing.Size(75, 23);
            this.button_manual.TabIndex = 19;
            this.button_manual.Text = "Manual Pair";
            this.button_manual.UseVisualStyleBackColor = true;
            this.button_manual.Click += new System.EventHandler(this.button_manual_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.picture_user);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label_status);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label_displayname);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label_skypename);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label_description);
            this.groupBox1.Controls.Add(this.label_class);
            this.groupBox1.Controls.Add(this.label_name);
            this.groupBox1.Controls.Add(this.label_ipaddress);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label_state);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.list_telys);
            this.groupBox1.Controls.Add(this.button_manual);
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.button_unpair);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Controls.Add(this.button_pair);
            this.groupBox1.Location = new System.Drawing.Point(15, 68);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(485, 280);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Devices";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(168, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(81, 20);
            this.label2.TabIndex = 20;
            this.label2.Text = "calrevikHD Name:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_description
            // 
            this.label_description.Location = new System.Drawing.Point(255, 72);
            this.label_description.Name = "label_description";
            this.label_description.Size = new System.Drawing.Size(149, 20);
            this.label_description.TabIndex = 26;
            this.label_description.Text = "{ Description }";
            // 
            // label_class
            // 
            this.label_class.Location = new System.Drawing.Point(255, 92);
            this.label_class.Name = "label_class";
            this.label_class.Size = new System.Drawing.Size(149, 20);
            this.label_class.TabIndex = 27;
            this.label_class.Text = "{ Class }";
            // 
            // label_name
            // 
            this.label_name.Location = new System.Drawing.Point(255, 52);
            this.label_name.Name = "label_name";
            this.label_name.Size = new System.Drawing.Size(149, 20);
            this.label_name.TabIndex = 25;
            this.label_name.Text = "{ Name }";
            // 
            // label_ipaddress
            // 
            this.label_ipaddress.Location = new System.Drawing.Point(255, 112);
            this.label_ipaddress.Name = "label_ipaddress";
            this.label_ipaddress.Size = new System.Drawing.Size(149, 20);
            this.label_ipaddress.TabIndex = 28;
            this.label_ipaddress.Text = "{ IP Address }";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(168, 72);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(78, 20);
            this.label10.TabIndex = 21;
            this.label10.Text = "Description:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(168, 132);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(78, 20);
            this.label7.TabIndex = 24;
            this.label7.Text = "State:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(168, 92);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(78, 20);
            this.label8.TabIndex = 22;
            this.label8.Text = "Class:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_state
            // 
            this.label_state.Location = new System.Drawing.Point(255, 132);
            this.label_state.Name = "label_state";
            this.label_state.Size = new System.Drawing.Size(149, 20);
            this.label_state.TabIndex = 29;
            this.label_state.Text = "{ State }";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(168, 112);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(78, 20);
            this.label12.TabIndex = 23;
            this.label12.Text = "IP Address:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(186, 385);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 21;
            this.button_ok.Text = "OK";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(237, 161);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(81, 20);
            this.label3.TabIndex = 30;
            this.label3.Text = "Current User:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_skypename
            // 
            this.label_skypename.Location = new System.Drawing.Point(324, 161);
            this.label_skypename.Name = "label_skypename";
            this.label_skypename.Size = new System.Drawing.Size(149, 20);
            this.label_skypename.TabIndex = 31;
            this.label_skypename.Text = "{ skypename }";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(237, 181);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(81, 20);
            this.label4.TabIndex = 32;
            this.label4.Text = "Display Name:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_displayname
            // 
            this.label_displayname.Location = new System.Drawing.Point(324, 181);
            this.label_displayname.Name = "label_displayname";
            this.label_displayname.Size = new System.Drawing.Size(149, 20);
            this.label_displayname.TabIndex = 33;
            this.label_displayname.Text = "{ display name }";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(237, 201);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(81, 20);
            this.label5.TabIndex = 34;
            this.label5.Text = "Status:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label_status
            // 
            this.label_status.Location = new System.Drawing.Point(324, 201);
            this.label_status.Name = "label_status";
            this.label_status.Size = new System.Drawing.Size(149, 20);
            this.label_status.TabIndex = 35;
            this.label_status.Text = "{ status }";
            // 
            // picture_user
            // 
            this.picture_user.ErrorImage = global::RensaRio.Properties.Resources.logo_calrevik_64x64;
            this.picture_user.Image = global::RensaRio.Properties.Resources.logo_calrevik_64x64;
            this.picture_user.InitialImage = global::RensaRio.Properties.Resources.logo_calrevik_64x64;
            this.picture_user.Location = new System.Drawing.Point(171, 161);
            this.picture_user.Name = "picture_user";
            this.picture_user.Size = new System.Drawing.Size(68, 64);
            this.picture_user.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picture_user.TabIndex = 36;
            this.picture_user.TabStop = false;
            // 
            // CalrevikPairing
            // 
            this.AcceptButton = this.button_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(512, 420);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label_activestate);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label_activepaired);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CalrevikPairing";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CalrevikPairing";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CalrevikPairing_FormClosed);
            this.Load += new System.EventHandler(this.CalrevikPairing_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picture_user)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
