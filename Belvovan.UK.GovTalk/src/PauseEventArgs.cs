/*
 * Carries a pause interval with an event, fixed at construction by the private setter.
 */
using System;

namespace Belvovan.UK.GovTalk
{
	public class PauseEventArgs : EventArgs
    {
		public int Interval { get; private set; }

        public PauseEventArgs(int interval)
        {
            Interval = interval;
        }
	}
}
