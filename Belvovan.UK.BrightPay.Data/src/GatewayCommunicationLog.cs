/*
 * Gives every new log entry the local time of its creation.
 */
using System;

namespace Belvovan.UK.BrightPay.Data
{
	partial class GatewayCommunicationLog
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public GatewayCommunicationLog()
		{
			Date = DateTime.Now;
		}
	}
}
