using System;
using System.Collections.Generic;
using System.Reflection;

namespace Belvovan.Utilities.Importing
{
	public interface IImportable
	{
		/// <summary>Called on a new object whose import was refused.</summary>
		void OnImportCancelled();
	}

	public interface IUpdateableImportable : IImportable
	{
		/// <summary>The object and property a column goes to instead, or null.</summary>
		Tuple<object, PropertyInfo> GetOverridingUpdateInfo(string propertyName);

		/// <summary>Sees (and may change) a row's pending actions before they run.</summary>
		void Validate(List<ImportAction> actions);
	}

	public interface IPostProcessImport
	{
		long ImportLineNumber { get; set; }

		Dictionary<string, object> ImportValues { get; set; }
	}
}
