using System.Collections.Generic;
using System.Linq;
using System.Xml;
// ReSharper disable MemberCanBeProtected.Global

namespace Belvovan.Utilities.Documents {

  /// <summary>Represents a cell in a table within a flow document.</summary>
  [XmlNodeName("TC")]
  public partial class TableCell: BlockContainer {

    /// <summary>Instantiates a new instance of the <see cref="TableCell"/> class.</summary>
    public TableCell() {
    }

    /// <summary>Instantiates a new instance of the <see cref="TableCell"/> class containing the specified text.</summary>
    public TableCell(string text) : this(new Inline(text)) {
    }

    /// <summary>Instantiates a new instance of the <see cref="TableCell"/> class containing the specified inline element.</summary>
    public TableCell(Inline inline) : this(new[] { inline }) {
    }

    /// <summary>Instantiates a new instance of the <see cref="TableCell"/> class containing the specified inline elements.</summary>
    public TableCell(params Inline[] inlines) : this(inlines.AsEnumerable()) {
    }

    /// <summary>Instantiates a new instance of the <see cref="TableCell"/> class containing the specified inline elements.</summary>
    public TableCell(IEnumerable<Inline> inlines) {
      if (inlines != null) AddRange(inlines);
    }

    /// <summary>Instantiates a new instance of the <see cref="TableCell"/> class containing the specified block element.</summary>
    public TableCell(Block block) : this(new[] { block }) {
    }

    /// <summary>Instantiates a new instance of the <see cref="TableCell"/> class containing the specified block elements.</summary>
    public TableCell(params Block[] blocks) : this(blocks.AsEnumerable()) {
    }

    /// <summary>Instantiates a new instance of the <see cref="TableCell"/> class containing the specified block elements.</summary>
    public TableCell(IEnumerable<Block> blocks) {
      // Null blocks are filtered out here, but null inlines are passed on as they are.
      if (blocks != null) base.AddRange(blocks.Where(e => e != null));
    }

    /// <summary>Parses the specified value and adds the resulting style/value pairs to the internal style set.
    /// Returns the current table cell to support a fluent interface.</summary>
    public TableCell WithStyles(string declarations) {
      return (TableCell)base.WithStyles(declarations);
    }

    /// <summary>Adds the specified style/value pairs to the internal style set.
    /// Returns the current table cell to support a fluent interface.</summary>
    public TableCell WithStyles(Dictionary<string, string> styles) {
      return (TableCell)base.WithStyles(styles);
    }

    /// <summary>Adds the specified style/value pairs to the internal style set.
    /// Returns the current table cell to support a fluent interface.</summary>
    public TableCell WithStyles(Dictionary<Style, string> styles) {
      return (TableCell)base.WithStyles(styles);
    }

    public TableCell WithClass(string name) {
      return (TableCell)base.WithClass(name);
    }

    /// <summary>Adds the specified text to the table cell.</summary>
    public void Add(string text) {
      Add(new Inline(text));
    }

    /// <summary>Adds the specified inline element to the table cell.</summary>
    public void Add(Inline inline) {
      AddRange(new[] { inline });
    }

    /// <summary>Adds the specified inline elements to the table cell.</summary>
    public void AddRange(IEnumerable<Inline> inlines) {
      // Each call wraps its inlines in a new InlineContainer block, so repeated Add calls create
      // separate blocks.
      Add(new InlineContainer(inlines));
    }

    internal override string HtmlTagName => "td";

    internal override string XamlTagName => "TableCell";

    internal override void WriteAsHtml(FlowDocumentStringBuilder sb) {
      // When the first block is not an InlineContainer, the start tag indents and the end tag
      // breaks the line, so nested blocks sit on their own lines. Otherwise the inline text stays
      // inline with the tag.
      var hasImplicitInlineContainer = Blocks.Count > 0 && Blocks[0].GetType() != typeof(InlineContainer);
      WriteHtmlStartTag(sb, hasImplicitInlineContainer ? AppendAction.IndentAfter : AppendAction.LineBreak);
      foreach (var block in Blocks) block.WriteAsHtml(sb);
      WriteHtmlEndTag(sb, hasImplicitInlineContainer ? AppendAction.LineBreak | AppendAction.OutdentBefore : AppendAction.OutdentBefore);
    }

    internal void WriteAsHtml(FlowDocumentStringBuilder sb, TableColumn column, TableRow row) {
      WriteAsMarkup(WriteAsHtml, sb, column, row);
    }

    internal override void WriteAsXaml(FlowDocumentStringBuilder sb) {
      WriteXamlStartTag(sb, AppendAction.IndentAfter);
      foreach (var block in Blocks) {
        if (block.GetType() == typeof(InlineContainer)) {
          // XAML TableCell accepts only blocks, so loose inline content is wrapped in a Paragraph.
          sb.Append("<Paragraph>", AppendAction.None);
          foreach (var inline in ((InlineContainer)block).Inlines) inline.WriteAsXaml(sb);
          sb.Append("</Paragraph>", AppendAction.LineBreak);
        } else {
          block.WriteAsXaml(sb);
        }
      }
      WriteXamlEndTag(sb, AppendAction.LineBreak | AppendAction.OutdentBefore);
    }

    internal void WriteAsXaml(FlowDocumentStringBuilder sb, TableColumn column, TableRow row) {
      WriteAsMarkup(WriteAsXaml, sb, column, row);
    }

    private void WriteAsMarkup(System.Action<FlowDocumentStringBuilder> action, FlowDocumentStringBuilder sb, TableColumn column, TableRow row) {
      // The row's cell class and the column alignment are applied only for this write, and only
      // when the cell has none of its own. They are undone afterwards so the cell's state is not
      // changed. The row must be non-null, but the column may be null.
      var addedRowCellClassName = !string.IsNullOrEmpty(row.CellClassName) && string.IsNullOrEmpty(ClassName);
      if (addedRowCellClassName) ClassName = row.CellClassName;

      // Left is skipped as the default alignment, so nothing redundant is written.
      var addedColumnTextAlignment = !HasStyle(Style.TextAlignment) && !string.IsNullOrEmpty(column?.TextAlignment) && !string.Equals(column.TextAlignment, "left", System.StringComparison.OrdinalIgnoreCase);
      if (addedColumnTextAlignment) SetStyle("TextAlignment", column.TextAlignment);

      // An exception here skips the restore, which leaves the borrowed class or alignment on the
      // cell.
      action(sb);

      if (addedColumnTextAlignment) RemoveStyle("TextAlignment");
      if (addedRowCellClassName) ClassName = null;
    }

    internal override void WriteAsText(FlowDocumentStringBuilder sb) {
      foreach (var block in Blocks) {
        // In the text output, each block starts on a new line prefixed with " - ".
        sb.AppendLine();
        sb.Append(" - ", AppendAction.None);
        block.WriteAsText(sb);
      }
    }

    internal static TableCell Parse(XmlElement xe) {
      ValidateBeforeParse(xe, typeof(TableCell));
      var result = new TableCell();
      ParseClassName(result, xe);
      ParseStyles(result, xe);
      ParseBlocks(result, xe);
      return result;
    }

  }

}
