using System.Collections.Generic;
using System.Reflection;

namespace Belvovan.Utilities.Importing
{
	/// <summary>
	/// A column that creates a new object: built by ConstructorInfo, the value set on
	/// ImportPropertyInfo, and the default values set on the rest.
	/// </summary>
	public class ImportEntity : ImportProperty
	{
		public ConstructorInfo ConstructorInfo { get; set; }

		public PropertyInfo ImportPropertyInfo { get; set; }

		public Dictionary<PropertyInfo, object> DefaultPropertyValues { get; set; } = new Dictionary<PropertyInfo, object>();

		public ImportEntity(string name, string displayName)
			: base(name, displayName)
		{
		}

		public ImportEntity(string name, string groupName, string displayName)
			: base(name, groupName, displayName)
		{
		}
	}

	/// <summary>
	/// An entity column whose new object is tied to the imported object through
	/// RelationshipPropertyInfo.
	/// </summary>
	public class ImportRelatedEntity : ImportEntity
	{
		public PropertyInfo RelationshipPropertyInfo { get; set; }

		public ImportRelatedEntity(string name, string displayName)
			: base(name, displayName)
		{
		}

		public ImportRelatedEntity(string name, string groupName, string displayName)
			: base(name, groupName, displayName)
		{
		}
	}
}
