using System.Collections.Generic;

namespace Belvovan.Utilities
{
	/// <summary>
	/// Reads and writes single attributes of an IWithAttributes; the dictionary is read from the
	/// Attributes text once, and the text is written again after every change.
	/// </summary>
	public static class WithAttributesExtensions
	{
		/// <summary>The value for the key, or null when there is none.</summary>
		public static object GetAttribute(this IWithAttributes obj, string key)
		{
			if (obj.AttributesDictionary == null)
			{
				if (string.IsNullOrEmpty(obj.Attributes)) return null;
				obj.AttributesDictionary = CollectionUtilities.Deserialise(obj.Attributes);
			}
			object value;
			return obj.AttributesDictionary.TryGetValue(key, out value) ? value : null;
		}

		public static void SetAttributes(this IWithAttributes obj, Dictionary<string, object> keysAndValues)
		{
			if (obj.AttributesDictionary == null)
			{
				obj.AttributesDictionary = string.IsNullOrEmpty(obj.Attributes) ? new Dictionary<string, object>() : CollectionUtilities.Deserialise(obj.Attributes);
			}
			foreach (var pair in keysAndValues)
			{
				obj.AttributesDictionary[pair.Key] = pair.Value;
			}
			obj.Attributes = CollectionUtilities.Serialise(obj.AttributesDictionary, false);
		}
	}
}
