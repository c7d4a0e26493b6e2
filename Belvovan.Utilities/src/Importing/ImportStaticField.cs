using System;
using System.Collections.Generic;

namespace Belvovan.Utilities.Importing
{
	/// <summary>
	/// A column whose text names a member of the owner type: an enum member (by name or
	/// description), a public static field, or a key of AlternateValues.
	/// </summary>
	public class ImportStaticField : ImportProperty
	{
		public Type OwnerType { get; set; }

		/// <summary>Each value with the texts (compared ignoring case) that stand for it.</summary>
		public Dictionary<object, string[]> AlternateValues { get; set; }

		/// <summary>The value set when the text is empty.</summary>
		public object FallbackValue { get; set; }

		public ImportStaticField(string name, string displayName, Type ownerType)
			: base(name, displayName)
		{
			OwnerType = ownerType;
		}
	}
}
