using System;

namespace Belvovan.Utilities.Importing
{
	/// <summary>
	/// One pending change of an import row: the property and value it sets, and the action that
	/// sets it once the whole row has passed validation.
	/// </summary>
	public class ImportAction
	{
		public string PropertyName { get; set; }

		public object Value { get; set; }

		public Action Action { get; set; }

		public ImportAction(string propertyName = null, object value = null, Action action = null)
		{
			PropertyName = propertyName;
			Value = value;
			Action = action;
		}
	}
}
