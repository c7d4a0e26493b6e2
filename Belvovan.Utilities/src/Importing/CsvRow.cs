using System.Collections.Generic;

namespace Belvovan.Utilities.Importing
{
	/// <summary>
	/// One row of a CSV file as offered for import.
	/// </summary>
	public class CsvRow
	{
		public List<string> Values { get; set; } = new List<string>();

		/// <summary>Only checked rows are imported.</summary>
		public bool IsChecked { get; set; } = true;

		public bool IsAdd
		{
			get { return MatchedObject == null; }
		}

		public bool IsUpdate
		{
			get { return MatchedObject != null; }
		}

		/// <summary>The line of the file the row starts on, from 1.</summary>
		public long LineNumber { get; set; }

		/// <summary>The existing object the row updates, if any.</summary>
		public object MatchedObject { get; set; }
	}
}
