/*
 * One-shot delay built on DispatcherTimer. Timeout starts a timer at the given priority, and its
 * first tick stops the timer, unhooks the handler and then invokes Callback.
 */
using System;
using System.Windows.Threading;

namespace Belvovan.Windows
{
	public class DispatcherTimeout : DispatcherTimer
	{
		protected DispatcherTimeout(DispatcherPriority priority) : base(priority)
		{
		}

		public Action Callback { get; set; }

		public static DispatcherTimeout Timeout(DispatcherPriority priority, TimeSpan duration, Action callback)
		{
			var timeout = new DispatcherTimeout(priority)
			{
				Interval = duration,
				Callback = callback
			};

			timeout.Tick += timeout.HandleTick;
			timeout.Start();
			return timeout;
		}

		private void HandleTick(object sender, EventArgs args)
		{
			Stop();
			Tick -= HandleTick;

			if (Callback != null)
			{
				Callback();
			}
		}
	}
}
