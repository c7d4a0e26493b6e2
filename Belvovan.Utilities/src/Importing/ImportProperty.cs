using System;

namespace Belvovan.Utilities.Importing
{
	/// <summary>
	/// Describes one importable column: the property it fills, how it is shown, and the rules its
	/// text must pass.
	/// </summary>
	public class ImportProperty
	{
		public string Name { get; set; }

		public string DisplayName { get; set; }

		public string GroupName { get; set; }

		/// <summary>Other column captions that map to this property.</summary>
		public string[] DisplayNameAliases { get; set; }

		public bool IsRequired { get; set; }

		/// <summary>Identity columns find the existing object a row updates.</summary>
		public bool IsIdentity { get; set; }

		/// <summary>True unless set otherwise: an empty value then skips the pattern check.</summary>
		public bool IsNullOrEmptyAllowed { get; set; } = true;

		/// <summary>A regular expression the whole value must match.</summary>
		public string Pattern { get; set; }

		/// <summary>Longer values are cut to this length.</summary>
		public int? MaxLength { get; set; }

		public Func<string, string> CoersionFunction { get; set; }

		public Func<string, bool> ValidationFunction { get; set; }

		/// <summary>The property name used to match identity values, when it differs from Name.</summary>
		public string AliasForPropertyName { get; set; }

		/// <summary>Of the properties sharing this group name, at least one must be given.</summary>
		public string AtLeastOneIsRequiredGroupName { get; set; }

		public ImportProperty(string name)
			: this(name, null, name)
		{
		}

		public ImportProperty(string name, string displayName)
			: this(name, null, displayName)
		{
		}

		public ImportProperty(string name, string groupName, string displayName)
		{
			Name = name;
			GroupName = groupName;
			DisplayName = displayName;
		}
	}
}
