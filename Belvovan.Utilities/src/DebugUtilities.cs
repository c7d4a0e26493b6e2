namespace Belvovan.Utilities
{
	/// <summary>
	/// Helpers for debugging, imported with "using static" by document classes.
	/// </summary>
	public static class DebugUtilities
	{
	}
}
