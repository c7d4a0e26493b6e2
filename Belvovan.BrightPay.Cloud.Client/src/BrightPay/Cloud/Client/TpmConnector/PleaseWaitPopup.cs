/*
 * Shows a "please wait" form from a background thread if the work it wraps takes longer than half
 * a second. The form is removed when the popup is disposed. The constructor starts the worker
 * loop. Dispose sets a stop flag and waits for the worker to close any form it opened. The hidden
 * variant runs the same loop but never shows the form.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace Belvovan.BrightPay.Cloud.Client.TpmConnector
{
    public class PleaseWaitPopup : IDisposable
    {
        private Thread thread = null;
        private PleaseWaitForm form = null;
        /// <summary>
        /// Written by Dispose on the caller's thread and polled by the worker loop.
        /// </summary>
        private bool bStop = false;
        private bool hidden = false;

        public PleaseWaitPopup(bool hidden = false)
        {
            this.hidden = hidden;
            thread = new Thread(new ThreadStart(PleaseWaitWorker));
            thread.Start();
        }

        public void PleaseWaitWorker()
        {
            DateTime start = DateTime.Now;
            while (!bStop)
            {
                if (!hidden)
                {
                    // Shows the form once, after more than 500 ms. Work that finishes in, say, 300
                    // ms never shows it.
                    if (((DateTime.Now - start).TotalMilliseconds > 500) && form == null)
                    {
                        // Failures are swallowed. If one happens before form is assigned, the next
                        // pass tries again.
                        try
                        {
                            Control parent = Control.FromHandle(Process.GetCurrentProcess().MainWindowHandle);

                            form = new PleaseWaitForm();
                            form.StartPosition = FormStartPosition.CenterScreen;
                            form.Show(parent);
                        }
                        catch { }
                    }
                }
                // Pumps this thread's messages so the form it created stays responsive. The 10 ms
                // sleep keeps the loop from spinning.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // The form is closed here because it belongs to the worker thread that created it.
            if (form != null)
                form.Close();
        }

        public void Dispose()
        {
            bStop = true;
            // Blocks until the worker has left its loop and closed any form, so nothing remains on
            // screen when Dispose returns.
            thread.Join();
        }

        public static PleaseWaitPopup Create()
        {
            return new PleaseWaitPopup();
        }

        public static PleaseWaitPopup CreateHidden()
        {
            return new PleaseWaitPopup(true);
        }
    }
}
