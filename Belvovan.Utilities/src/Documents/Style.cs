namespace Belvovan.Utilities.Documents
{
	/// <summary>
	/// The styles an element can carry. The names are written to the stored XML
	/// (Styles="Name:value;") and read back by name, so they must not change.
	/// </summary>
	public enum Style
	{
		Margin,
		Padding,
		BorderThickness,
		BorderBrush,
		Background,
		Foreground,
		TextAlignment,
		FontFamily,
		FontSize,
		FontWeight,
		FontStyle,
		LineHeight,
		TextDecorations,
		CellSpacing,
		ColumnSpan,
		RowSpan,
		BreakPageBefore,
		KeepWithNext,
		KeepTogether,
		WhiteSpace,
		PageBreakBeforeEnabled
	}
}
