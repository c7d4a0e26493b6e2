using System;

namespace Belvovan.Utilities
{
	/// <summary>
	/// None is 1 rather than 0, so it is a real bit that can be tested.
	/// </summary>
	[Flags]
	public enum LogItemFlags
	{
		None = 1,
		/// <summary>Also written to the log file.</summary>
		Log = 2,
		RaiseExceptionInDeveloperMode = 4,
		/// <summary>Network traffic, kept apart from other entries.</summary>
		Network = 8
	}
}
