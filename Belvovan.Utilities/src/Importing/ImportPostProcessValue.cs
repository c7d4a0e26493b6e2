using System;

namespace Belvovan.Utilities.Importing
{
	/// <summary>
	/// A column kept in IPostProcessImport.ImportValues, read as Type, for the target to use after
	/// the import.
	/// </summary>
	public class ImportPostProcessValue : ImportProperty
	{
		public Type Type { get; set; } = typeof(string);

		public ImportPostProcessValue(string name, string groupName, string displayName)
			: base(name, groupName, displayName)
		{
		}
	}
}
