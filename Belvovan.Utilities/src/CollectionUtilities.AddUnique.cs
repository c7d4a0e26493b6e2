using System.Collections.Generic;

namespace Belvovan.Utilities
{
	public static partial class CollectionUtilities
	{
		/// <summary>
		/// Adds the value under the key; when the key is taken already, a space is added to it
		/// until it is free, so both entries are kept and print under the same label.
		/// </summary>
		public static void AddUnique(this Dictionary<string, object> dictionary, string key, object value)
		{
			while (dictionary.ContainsKey(key))
			{
				key += " ";
			}
			dictionary.Add(key, value);
		}
	}
}
