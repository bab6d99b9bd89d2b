/*
 * Keeps a list of paired devices and runs a background thread that makes the list's first entry
 * the active device and checks whether it answers. One object serves as both the lock for all
 * fields and the monitor the thread waits on. Each loop pass checks the stop flag, handles an
 * emptied list, a new first pairing or a changed first pairing, then asks the active device for
 * its version to set the connection state. The thread then waits up to 15 seconds, or less if a
 * pairing change wakes it or Stop interrupts it. UI updates and the paired flag go out through
 * Program.context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RensaRio.Tools;

namespace RensaRio
{
    public class PairingService
    {
        /// <summary>
        /// Connecting is set when a device becomes active; the version check then moves it to
        /// Connected or NotConnected.
        /// </summary>
        public enum StateConnection
        {
            NotConnected,
            Connecting,
            Connected
        }

        /// <summary>
        /// Guards every field below and is also the monitor used for Wait and PulseAll.
        /// </summary>
        private Object mutex_protect = null;
        private CalrevikDevice device_active = null;
        /// <summary>
        /// Order matters: the head of the list is the device the service makes active.
        /// </summary>
        private LinkedList<CalrevikDevice> list_paired = null;
        private StateConnection stateconnect = StateConnection.NotConnected;

        private Thread thread = null;
        private bool thread_reqstop = false;
        /// <summary>
        /// Records a pulse that arrives while the thread is busy, so its next wait is skipped
        /// rather than the change being missed until timeout.
        /// </summary>
        private bool thread_wakeup = false;

        public PairingService()
        {
            mutex_protect = new object();

            device_active = null;
            list_paired = new LinkedList<CalrevikDevice>();
            stateconnect = StateConnection.NotConnected;

            thread = null;
            thread_reqstop = false;
        }

        public bool Import()
        {
            return true;
        }

        public bool Export()
        {
            return true;
        }

        /// <summary>
        /// With simple set only the short name is returned; otherwise the link state is appended,
        /// for example "tv : Connecting...". With no active device the result is "Not Paired". The
        /// nested lock in GetActivePairing is allowed because Monitor locks are re-entrant on the
        /// same thread.
        /// </summary>
        public string GetStatusString(bool simple)
        {
            string text = "Not Paired";
            CalrevikDevice device;

            lock (mutex_protect)
            {
                if (GetActivePairing(out device))
                {
                    string linkstate = "";

                    switch (stateconnect)
                    {
                        case StateConnection.NotConnected: linkstate = "Not Connected"; break;
                        case StateConnection.Connecting: linkstate = "Connecting..."; break;
                        case StateConnection.Connected: linkstate = "Connected"; break;
                    }

                    if (simple)
                    {
                        text = device.shortname;
                    }
                    else
                    {
                        text = device.shortname + " : " + linkstate;
                    }
                }
            }

            return text;
        }

        public bool Start()
        {
            bool started = false;

            lock (mutex_protect)
            {
                // A second Start while the thread exists returns false; after Stop clears the
                // field a new thread can be started.
                if (thread == null)
                {
                    thread = new Thread(Service);
                    thread.Name = "Pairing Service";
                    // A background thread does not keep the process alive when the tray loop ends.
                    thread.IsBackground = true;
                    // Reset so a thread restarted after Stop does not exit on its first check.
                    thread_reqstop = false;
                    thread.Start();
                    started = true;
                }
            }

            return started;
        }

        /// <summary>
        /// The stop flag is set and the thread taken under the lock, but Interrupt and Join run
        /// outside it, so the service thread can still take the lock to see the flag and exit
        /// instead of deadlocking. The field is cleared only once that thread has ended.
        /// </summary>
        public bool Stop()
        {
            bool stopping = false;
            Thread stopped = null;

            lock (mutex_protect)
            {
                if (thread != null)
                {
                    thread_reqstop = true;
                    stopped = thread;
                    stopping = true;
                }
            }

            if (stopping)
            {
                // Interrupt breaks the thread out of Monitor.Wait, and Join blocks until the loop
                // has seen the flag and returned.
                stopped.Interrupt();
                stopped.Join();
                lock (mutex_protect)
                {
                    thread = null;
                }
            }

            return stopping;
        }

        public bool AddPairing(CalrevikDevice device)
        {
            bool added = false;

            // A null device is rejected with false; a device already in the list is appended
            // again.
            if (device != null)
            {
                lock (mutex_protect)
                {
                    list_paired.AddLast(device);

                    // With no thread running, nothing needs waking; the thread reads the list on
                    // its first pass once started.
                    if (thread != null)
                    {
                        Wake();
                    }

                    added = true;
                }
            }

            return added;
        }

        public bool RemovePairing(CalrevikDevice device)
        {
            bool removed = false;

            lock (mutex_protect)
            {
                // Returns true even when the device was not in the list.
                list_paired.Remove(device);

                if (thread != null)
                {
                    Wake();
                }

                removed = true;
            }

            return removed;
        }

        public bool RemoveAllPairings()
        {
            bool removed = false;

            lock (mutex_protect)
            {
                list_paired.Clear();
                // The state is reset here so status text reads Not Connected at once, before the
                // thread notices the empty list.
                stateconnect = StateConnection.NotConnected;

                if (thread != null)
                {
                    Wake();
                }

                removed = true;
            }

            return removed;
        }

        /// <summary>
        /// Called under the lock. A pairing change wakes the service thread by a pulse, not by an
        /// interrupt: two interrupts in a row, as RemoveAllPairings and AddPairing give, would
        /// land the second one on a lock in the service loop and end the thread.
        /// </summary>
        private void Wake()
        {
            thread_wakeup = true;
            // PulseAll must be called while holding the lock, which every caller of Wake does.
            Monitor.PulseAll(mutex_protect);
        }

        /// <summary>
        /// Returns false with a null device when nothing is active.
        /// </summary>
        public bool GetActivePairing(out CalrevikDevice device)
        {
            bool active = false;

            lock (mutex_protect)
            {
                if (device_active != null)
                {
                    device = device_active;
                    active = true;
                }
                else
                {
                    device = null;
                }
            }

            return active;
        }

        public bool IsConnected()
        {
            bool connected = false;

            lock (mutex_protect)
            {
                connected = stateconnect == StateConnection.Connected;
            }

            return connected;
        }

        public StateConnection GetConnectionState()
        {
            StateConnection state;

            lock (mutex_protect)
            {
                state = stateconnect;
            }

            return state;
        }

        private void Service()
        {
            Console.WriteLine("Service Started");

            bool active_exists = false;
            string response;
            zRestAPI zRestAPI;
            StateConnection old_stateconnect;

            lock (mutex_protect)
            {
                // Cleared on each start, so a restarted thread detects the pairing anew and calls
                // SetPaired again.
                device_active = null;
            }

            while (true)
            {
                lock (mutex_protect)
                {
                    // Read under the lock because Stop sets the flag from another thread.
                    if (thread_reqstop == true)
                    {
                        break;
                    }
                }

                lock (mutex_protect)
                {
                    // The list was emptied while a device was active, so the pairing is dropped
                    // and the tray and form are told; these calls run while the lock is held.
                    if (device_active != null && list_paired.Count == 0)
                    {
                        Console.WriteLine("Service: An unpairing is detected");

                        device_active = null;
                        stateconnect = StateConnection.NotConnected;
                        Program.context.SetPaired(false);
                        Program.context.form_collaboration.UpdateStatus();
                    }
                }

                lock (mutex_protect)
                {
                    // The first pass after a pairing appears takes the list head and marks it
                    // Connecting until the version check runs.
                    if (device_active == null && list_paired.Count > 0)
                    {
                        Console.WriteLine("Service: A new Pairing is detected");

                        device_active = list_paired.First.Value;
                        stateconnect = StateConnection.Connecting;
                        Program.context.SetPaired(true);
                        Program.context.form_collaboration.UpdateStatus();
                    }
                }

                lock (mutex_protect)
                {
                    // Covers the head being replaced, such as RemoveAllPairings followed by
                    // AddPairing of another device; the comparison is by reference.
                    if (device_active != null && list_paired.Count > 0 && device_active != list_paired.First.Value)
                    {
                        Console.WriteLine("Service: A new Pairing is detected");

                        device_active = list_paired.First.Value;
                        stateconnect = StateConnection.Connecting;
                        Program.context.SetPaired(true);
                        Program.context.form_collaboration.UpdateStatus();
                    }
                }

                active_exists = false;

                lock (mutex_protect)
                {
                    active_exists = device_active != null;
                }

                if (active_exists == true)
                {
                    // A fresh client is built on every pass, pointed at the active device's
                    // address and port.
                    zRestAPI = new zRestAPI();
                    zRestAPI.SetServer(device_active.ipaddress, (uint)device_active.apiport);

                    // Kept so the form is refreshed only when this check changes the state;
                    // Connected followed by Connected causes no update.
                    old_stateconnect = stateconnect;

                    {
                        // A successful version request is the only test of the link; the response
                        // text itself is not used.
                        if (zRestAPI.GetVersion(out response) == true)
                        {
                            lock (mutex_protect)
                            {
                                stateconnect = StateConnection.Connected;
                            }
                        }
                        else
                        {
                            Console.WriteLine("Service: Failed to connect");

                            lock (mutex_protect)
                            {
                                stateconnect = StateConnection.NotConnected;
                            }
                        }
                    }

                    if (old_stateconnect != stateconnect)
                    {
                        Program.context.form_collaboration.UpdateStatus();
                    }
                }

                // Stop's interrupt or a pairing change's Wake cuts the wait short, so the loop
                // re-checks the stop flag and the list at once.
                try
                {
                    lock (mutex_protect)
                    {
                        if (thread_wakeup == false)
                        {
                            // Wait releases the lock while waiting and takes it back before
                            // returning, whether by pulse, timeout or interrupt.
                            Monitor.Wait(mutex_protect, 15 * 1000);
                        }
                        // Cleared after each wait, so one wake gives exactly one extra pass.
                        thread_wakeup = false;
                    }
                }
                catch (ThreadInterruptedException) { }
            }

            Console.WriteLine("Service Ended");
        }
    }
}
