/*
 * Runs the server loop on a background STA thread, so WinForms dialogs can be shown from it. The
 * loop connects, then fetches, processes and answers requests until the server disconnects or the
 * token is cancelled. After disconnecting, it asks the UI thread to close the main window.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace DesktopCardService
{
    /// <summary>
    /// Runs one ServerInterface on a background STA thread, where the card dialogs open, and
    /// closes the main window when the server is done.
    /// </summary>
    internal class ThreadClass
    {
        /// <summary>
        /// The pause after an empty GetRequest. Waiting on the cancel handle ends the pause at once
        /// when the token is cancelled.
        /// </summary>
        const int REQUEST_WAIT = 100; // msec

        readonly ServerInterface server;
        readonly CancellationToken cancel;
        readonly Form mainForm;
        readonly Thread thread;

        public ThreadClass(ServerInterface serverInterface, CancellationTokenSource cancelSource, Form form)
        {
            server = serverInterface;
            cancel = cancelSource.Token;
            mainForm = form;
            thread = new Thread(Run);
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
        }

        public static string getOsName()
        {
            return Environment.OSVersion.ToString();
        }

        public void Start()
        {
            thread.Start();
        }

        public bool Join(int timeout)
        {
            return thread.Join(timeout);
        }

        void Run()
        {
            server.Connect();
            while (server.IsConnected() && !cancel.IsCancellationRequested)
            {
                if (!server.GetRequest(out string request))
                {
                    cancel.WaitHandle.WaitOne(REQUEST_WAIT);
                    continue;
                }
                int iv = 0;
                if (!server.ProcessRequest(request, null, ref iv, out string response, out string errorText))
                {
                    MainForm.mLog.Log(true, errorText, true);
                }
                // A response is sent whenever one was produced, even if processing reported an
                // error.
                if (response != null)
                {
                    server.SendResponse(response);
                }
            }
            server.Disconnect();

            if (mainForm != null)
            {
                try
                {
                    // BeginInvoke posts Close to the UI thread. It throws
                    // InvalidOperationException once the window's handle is gone.
                    mainForm.BeginInvoke((Action)mainForm.Close);
                }
                catch (InvalidOperationException)
                {
                    // the window is closed already
                }
            }
        }
    }
}
