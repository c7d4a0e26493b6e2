using System.Text.RegularExpressions;

namespace Belvovan.Utilities.Exporting
{
	/// <summary>
	/// A property offered for export, with the caption it is exported under.
	/// </summary>
	public class ExportProperty
	{
		public string Name { get; set; }

		public string DisplayName { get; set; }

		/// <summary>Whether the property is chosen for export unless the user clears it.</summary>
		public bool IsSelectedByDefault { get; set; }

		/// <summary>
		/// The caption is the name with its words spaced out: "WorksNumber" gives "Works Number".
		/// </summary>
		public ExportProperty(string name, bool isSelectedByDefault = false)
			: this(name, Regex.Replace(name, "(?<=[a-z0-9])(?=[A-Z])", " "), isSelectedByDefault)
		{
		}

		public ExportProperty(string name, string displayName, bool isSelectedByDefault = false)
		{
			Name = name;
			DisplayName = displayName;
			IsSelectedByDefault = isSelectedByDefault;
		}
	}

	/// <summary>Marks an object that is told before it is exported.</summary>
	public interface IOnExporting
	{
	}

	/// <summary>Marks an object that is told after it is exported.</summary>
	public interface IOnExported
	{
	}
}
