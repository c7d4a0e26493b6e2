namespace Belvovan.Utilities
{
	/// <summary>
	/// How a report column's values are formatted. Logical and Numeric are other names for
	/// Boolean and Number.
	/// </summary>
	public enum ColumnDataType
	{
		Currency,
		Number,
		Integer,
		Boolean,
		Character,
		Logical = Boolean,
		Numeric = Number
	}

	/// <summary>
	/// A column a report can show: the property it reads, its type, a description and the short
	/// title shown at its head, and its relative width (such as "0.8*").
	/// </summary>
	public class ColumnData
	{
		public string PropertyName { get; set; }

		public ColumnDataType Type { get; set; }

		public string Description { get; set; }

		public string ColumnTitle { get; set; }

		public string Width { get; set; } = "1*";

		/// <summary>A currency column titled with its description.</summary>
		public ColumnData(string propertyName, string description)
			: this(propertyName, ColumnDataType.Currency, description, description)
		{
		}

		/// <summary>A currency column.</summary>
		public ColumnData(string propertyName, string description, string columnTitle)
			: this(propertyName, ColumnDataType.Currency, description, columnTitle)
		{
		}

		public ColumnData(string propertyName, ColumnDataType type, string description)
			: this(propertyName, type, description, description)
		{
		}

		public ColumnData(string propertyName, ColumnDataType type, string description, string columnTitle)
		{
			PropertyName = propertyName;
			Type = type;
			Description = description;
			ColumnTitle = columnTitle;
		}
	}
}
