/*
 * Runs the program as a single instance using a named mutex. The first instance builds the
 * application context, then the tray, clears the default web proxy and runs the tray's message
 * loop; a later instance runs the SingleInstance form instead.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using RensaRio.Forms;

namespace RensaRio
{
    static class Program
    {
        public static CalrevikApplication context;
        static Mutex mutex_program;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Requests initial ownership; the zero-timeout WaitOne then succeeds in the owning
            // process and fails at once while another process holds the mutex.
            mutex_program = new Mutex(true, "com.telylabs.rensario");

            if (mutex_program.WaitOne(TimeSpan.Zero, true))
            {
                // The context is built before the tray; SetPaired checks for a missing tray for
                // this reason.
                context = new CalrevikApplication();
                context.systemtray = new SystemTray();
                // With no default proxy, web requests go directly to their hosts.
                System.Net.WebRequest.DefaultWebProxy = null;
                Application.Run(context.systemtray);
            }
            else
            {
                Application.Run(new SingleInstance());
            }
        }
    }
}
