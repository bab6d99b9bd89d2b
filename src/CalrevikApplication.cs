/*
 * Holds the application's shared state and wires its services together at startup. The constructor
 * starts network discovery, whose Add and Remove callbacks keep a dictionary of found devices
 * keyed by name. It opens the registry root, reads a stored device name, address and port, and
 * seeds the pairing service with that device when the port is positive. SetPaired swaps the tray
 * icon and persists the flag, and SetCollaborating shuts the collaboration server down when
 * collaboration ends while it runs. Both setters act through the Program.context instance rather
 * than this object.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RensaRio.Tools;
using System.Windows.Forms;
using RensaRio.Forms;
using System.Reflection;
using System.Drawing;

namespace RensaRio
{
    class CalrevikApplication
    {
        public string log = "";

        public zRegistry zRegistry;

        public zRestAPI zRestAPI;
        public PairingService servicepairing;

        public bool paired;
        public bool collaborating;
        public Collaboration form_collaboration;

        public bool lightsout;

        public bool server_running;

        public bool multimonitor;
        public int nummonitors;

        public SystemTray systemtray;

        /// <summary>
        /// Keyed by device short name and written from discovery callbacks, which lock the
        /// dictionary object itself before touching it.
        /// </summary>
        public Dictionary<string, CalrevikDevice> telys = null;
        public CalrevikDiscover telydiscover;

        public string version;
        public string activesharewindowtitle;

        public zMRU zmru;

        public CalrevikApplication()
        {
            //Retrieve system information
            version = Application.ProductVersion;

            //Start listening for Networking devices
            telys = new Dictionary<string, CalrevikDevice>();
            telydiscover = new CalrevikDiscover();
            // Handlers are attached before StartNetworking so that devices reported as soon as
            // discovery starts are not missed.
            telydiscover.Add += new CalrevikDiscover.CalrevikAddHandler(telydiscover_Add);
            telydiscover.Remove += new CalrevikDiscover.CalrevikRemoveHandler(telydiscover_Remove);
            telydiscover.StartNetworking();

            //Initialize variables
            paired = false;
            collaborating = false;

            //Create the support classes
            zRestAPI = new zRestAPI();
            servicepairing = new PairingService();

            //Access to registry
            zRegistry = new zRegistry();
            // The parent key and then the child key are created before SetRoot, because SetRoot
            // only opens an existing key and would otherwise leave the root unset for the Get
            // calls below.
            zRegistry.CreateKey(@"Software\CalrevikLabs");
            zRegistry.CreateKey(@"Software\CalrevikLabs\RemoteDesktop");
            zRegistry.SetRoot(@"Software\CalrevikLabs\RemoteDesktop");

            //Initialize the PairingService
            String device_name = zRegistry.GetString("CalrevikDeviceName");
            String device_address = zRegistry.GetString("CalrevikDeviceAddress");
            // GetInt falls back to 0 when the value is missing, so a first run yields port 0.
            int device_port = zRegistry.GetInt("CalrevikDevicePort");

            CalrevikDevice device = new CalrevikDevice();
            device.fullname = device_name;
            device.shortname = device_name;
            device.ipaddress = device_address;
            device.apiport = device_port;
            // Clearing first means the list holds at most the one stored device after this
            // constructor.
            servicepairing.RemoveAllPairings();
            // Port 0 counts as no stored pairing, so nothing is added; a stored port of 8080 would
            // add the device.
            if (device.apiport > 0)
            {
                servicepairing.AddPairing(device);
            }

            //Initialize the Collaborating process
            lightsout = false;

            server_running = false;

            multimonitor = Screen.AllScreens.Length > 1;
            nummonitors = Screen.AllScreens.Length;

            activesharewindowtitle = "";

            //Get last apps
            zmru = new zMRU();
        }

        public String GetName()
        {
            // Returns the namespace of this class, for example "RensaRio".
            return GetType().Namespace;
        }

        //CalrevikDiscover Networking
        void telydiscover_Remove(CalrevikDiscover context, CalrevikDiscover.Calrevik e)
        {
            // Add keyed the device by its name
            lock (telys)
            {
                // A name that is not present is simply ignored, since Dictionary.Remove returns
                // false rather than throwing.
                telys.Remove(e.name);
            }
        }

        void telydiscover_Add(CalrevikDiscover context, CalrevikDiscover.Calrevik e)
        {
            CalrevikDevice newdevice = new CalrevikDevice();
            newdevice.fullname = e.name;
            newdevice.shortname = e.name;
            newdevice.ipaddress = e.ip;
            // Discovered devices always get API port 8080, whatever the discovery event reports.
            newdevice.apiport = 8080;

            lock (telys)
            {
                // The indexer overwrites an existing entry with the same name, where
                // Dictionary.Add would throw on a repeat.
                telys[newdevice.shortname] = newdevice;
            }
        }

        //Pairing Status
        public void SetPaired(bool value)
        {
            paired = value;

            // Main creates the tray only after this object, so until then no icon change or
            // registry write happens.
            if (Program.context.systemtray != null)
            {
                string resource_path;

                if (paired == true)
                {
                    resource_path = GetType().Namespace + ".Resources.Images.Paired.ico";
                }
                else
                {
                    resource_path = GetType().Namespace + ".Resources.Images.Unpaired.ico";
                }

                // The embedded resource name is the namespace plus a dotted path, for example
                // "RensaRio.Resources.Images.Paired.ico".
                Icon icon_new = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream(resource_path));
                Icon icon_replaced = Program.context.systemtray.icon_notify.Icon;
                Program.context.systemtray.icon_notify.Icon = icon_new;
                // The old icon is disposed only after the new one is assigned, so the tray never
                // holds a disposed icon.
                icon_replaced.Dispose();

                Program.context.systemtray.menu_collaborate.Visible = true;

                // Stored as a DWORD of 1 or 0 under the root key opened in the constructor.
                Program.context.zRegistry.SetBool("paired", value);
            }
        }

        //Collaborate Membership
        public void SetCollaborating(bool value)
        {
            collaborating = value;

            // Only a running server is shut down; leaving collaboration while the server is
            // stopped just clears the flag.
            if (collaborating == false && Program.context.server_running == true)
            {
                Program.context.form_collaboration.ShutdownServer(false);
            }
        }
    }
}
