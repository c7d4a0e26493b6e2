/*
 * Keeps a progress dialog visible for at least MinimumDurationInMilliseconds when that value is
 * positive. Show starts a stopwatch, and Close waits out whatever time remains. Because both
 * methods hide rather than override the base versions, the delay applies only to calls made
 * through a ProgressDialog reference.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Belvovan.Windows
{
    public partial class ProgressDialog : Dialog
    {
        private Stopwatch _stopwatch;

        public long MinimumDurationInMilliseconds { get; set; }

        public ProgressDialog()
        {
            InitializeComponent();
        }

        public new void Show()
        {
            if (MinimumDurationInMilliseconds > 0)
            {
                _stopwatch = new Stopwatch();
                _stopwatch.Start();
            }

            base.Show();
        }

        public new void Close()
        {
            if (_stopwatch != null)
            {
                // For example, a minimum of 500 with 120 ms elapsed gives a 380 ms delay, while
                // 600 ms elapsed gives -100 and closes at once.
                TimeSpan remainingDuration = TimeSpan.FromMilliseconds(MinimumDurationInMilliseconds - _stopwatch.ElapsedMilliseconds);

                if (remainingDuration.TotalMilliseconds > 0)
                {
                    // The delay is awaited inside a queued callback, so Close returns right away
                    // and the window closes later.
                    Dispatcher.BeginInvoke(new Action(async () =>
                    {
                        await Task.Delay(remainingDuration);
                        base.Close();
                    }));
                }
                else
                {
                    base.Close();
                }

                _stopwatch.Stop();
            }
            else
            {
                base.Close();
            }
        }
    }
}
