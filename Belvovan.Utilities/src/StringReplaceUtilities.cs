using System;

namespace Belvovan.Utilities
{
	public static class StringReplaceUtilities
	{
		/// <summary>
		/// Replaces only the first occurrence of oldValue (ordinal match); the string is returned
		/// unchanged when oldValue does not occur.
		/// </summary>
		public static string ReplaceFirst(this string s, string oldValue, string newValue)
		{
			int index = s.IndexOf(oldValue, StringComparison.Ordinal);
			if (index < 0)
			{
				return s;
			}

			return s.Substring(0, index) + newValue + s.Substring(index + oldValue.Length);
		}
	}
}
