using System;
using System.Xml;

namespace Belvovan.Utilities.Documents {

  /// <summary>Represents a column in a table within a flow document.</summary>
  [XmlNodeName("TCol")]
  public partial class TableColumn: XmlSerialisable {

    /// <summary>The percentage width of the table column.</summary>
    [XmlNodeName("W")]
    public double PercentageWidth { get; set; }

    /// <summary>The name of the text alignment style for the table column.</summary>
    [XmlNodeName("A")]
    public string TextAlignment { get; set; }

    /// <summary>Instantiates a new instance of the <see cref="TableColumn"/> class.</summary>
    public TableColumn() : this(0, null) {
    }

    /// <summary>Instantiates a new instance of the <see cref="TableColumn"/> class.</summary>
    public TableColumn(double percentageWidth) : this(percentageWidth, null) {
    }

    /// <summary>Instantiates a new instance of the <see cref="TableColumn"/> class.</summary>
    public TableColumn(string textAlignment) : this(0, textAlignment) {
    }

    /// <summary>Instantiates a new instance of the <see cref="TableColumn"/> class.</summary>
    public TableColumn(double percentageWidth, string textAlignment) {
      PercentageWidth = percentageWidth;
      TextAlignment = textAlignment;
    }

    internal void WriteAsXml(FlowDocumentStringBuilder sb) {
      sb.Append("<" + GetXmlNodeName(typeof(TableColumn), sb.IsAbbreviationEnabled), AppendAction.None);
      // Widths within 0.001 of zero count as unset and are not written. The format keeps up to
      // five decimals with a point under any culture, for example 0.333333 becomes "0.33333".
      if (Math.Abs(PercentageWidth - 0.0) > 0.001) {
        sb.Append(FormattableString.Invariant($@" {GetXmlNodeName(GetType().GetProperty(nameof(PercentageWidth)), sb.IsAbbreviationEnabled)}=""{PercentageWidth:#0.#####}"""), AppendAction.None);
      }
      if (!string.IsNullOrEmpty(TextAlignment)) {
        sb.Append(@" " + GetXmlNodeName(GetType().GetProperty(nameof(TextAlignment)), sb.IsAbbreviationEnabled) + @"=""" + System.Security.SecurityElement.Escape(TextAlignment) + @"""", AppendAction.None);
      }
      sb.Append(" />", AppendAction.LineBreak);
    }

    internal void WriteAsHtml(FlowDocumentStringBuilder sb) {
      sb.Append("<col", AppendAction.None);
      // The width is stored as a fraction, so 0.25 becomes width="25%".
      if (PercentageWidth > 0) sb.Append(FormattableString.Invariant($@" width=""{PercentageWidth * 100}%"""), AppendAction.None);
      sb.Append(" />", AppendAction.LineBreak);
    }

    internal void WriteAsXaml(FlowDocumentStringBuilder sb) {
      sb.Append("<TableColumn", AppendAction.None);
      // XAML uses a star size, so the fractions act as relative weights. For example, 0.25 and
      // 0.75 give a 1:3 split.
      if (PercentageWidth > 0) sb.Append(FormattableString.Invariant($@" Width=""{PercentageWidth}*"""), AppendAction.None);
      sb.Append(" />", AppendAction.LineBreak);
    }

    internal static TableColumn Parse(XmlElement xe) {
      StyleSet.ValidateBeforeParse(xe, typeof(TableColumn));
      var result = new TableColumn();
      // This accepts either the full property name or its abbreviated XmlNodeName ("W"), so
      // abbreviated and full XML both parse.
      if (xe.SelectSingleNode("@" + nameof(PercentageWidth) + "|@" + GetXmlNodeName(typeof(TableColumn).GetProperty(nameof(PercentageWidth)), true)) is XmlAttribute attr1) {
        // Parsing uses the invariant culture, as writing does; a comma, which files written under
        // a comma culture hold, is read as the decimal point.
        if (!double.TryParse(attr1.Value.Replace(',', '.'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var value)) throw new Exception($"'{attr1.Value}' is not a valid value for @{attr1.Name}.");
        result.PercentageWidth = value;
      }
      if (xe.SelectSingleNode("@" + nameof(TextAlignment) + "|@" + GetXmlNodeName(typeof(TableColumn).GetProperty(nameof(TextAlignment)), true)) is XmlAttribute attr2) {
        result.TextAlignment = attr2.Value;
      }
      return result;
    }

  }

}
