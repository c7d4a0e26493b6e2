/*
 * Log levels as distinct bits, so several combine into one mask.
 */
using System;

namespace Belvovan.Utilities
{
	[Flags]
	public enum LogItemLevel
	{
		Error = 1,
		Warn = 2,
		Info = 4,
		Debug = 8,
		Verbose = 16
	}
}
