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
		RaiseExceptionInDeveloperMode = 4
	}
}
