/*
 * A table row in the document model. It owns a list of cells and keeps each cell's Parent pointing
 * back at the row. It renders itself as XML, HTML, XAML or plain text, and Parse rebuilds it from
 * XML. The constructors take strings, cells or mixed objects, and all of them funnel into
 * AddRange. The HTML and XAML writers pair each cell with the parent table's column at the same
 * index.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Belvovan.Utilities.Documents
{
    [XmlNodeName("TR")]
    public class TableRow : Block
    {
        /// <summary>
        /// GetXmlNodeName reads this attribute in both WriteAsXml and Parse, so the value is
        /// written as "CC" when abbreviations are on.
        /// </summary>
        [XmlNodeName("CC")]
        public string CellClassName { get; set; }

        /// <summary>
        /// Change this list only through AddRange and Clear, so each cell's Parent stays in step
        /// with membership.
        /// </summary>
        protected List<TableCell> Cells = new List<TableCell>();

        public TableRow()
        {
        }

        public TableRow(params string[] cellValues) : this(cellValues as IEnumerable<string>) { }
        /// <summary>
        /// Each string becomes its own TableCell, and null strings are not filtered out.
        /// </summary>
        public TableRow(IEnumerable<string> cellValues) : this(cellValues.Select(e => new TableCell(e)))
        { }

        public TableRow(params TableCell[] cells) : this(cells as IEnumerable<TableCell>) { }
        public TableRow(IEnumerable<TableCell> cells)
        {
            // A null collection gives an empty row, and null cells are skipped.
            if (cells != null)
            {
                AddRange(cells.Where(e => e != null));
            }
        }

        public TableRow(params object[] items) : this(items as IEnumerable<object>) { }
        public TableRow(IEnumerable<object> items)
        {
            if (items != null)
            {
                foreach (var item in items)
                {
                    // Items are dispatched by runtime type. For example, ("Name", 42, cell) gives
                    // a text cell "Name", a text cell "42" and the given cell.
                    if (item is string)
                    {
                        Add((string) item);
                    }
                    else if (item is Inline)
                    {
                        Add((Inline) item);
                    }
                    else if (item is TableCell)
                    {
                        Add((TableCell) item);
                    }
                    else
                    {
                        Add(item.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// These overloads hide the base methods so fluent chains keep the TableRow type. The cast
        /// succeeds only if the base returns a TableRow.
        /// </summary>
        public new TableRow WithStyles(string declarations)
        {
            return ((TableRow) base.WithStyles(declarations));
        }

        public new TableRow WithStyles(Dictionary<string, string> styles)
        {
            return ((TableRow) base.WithStyles(styles));
        }

        public new TableRow WithStyles(Dictionary<Style, string> styles)
        {
            return ((TableRow) base.WithStyles(styles));
        }

        public new TableRow WithClass(string name)
        {
            return ((TableRow) base.WithClass(name));
        }

        /// <summary>
        /// On an empty row this does nothing, and it still returns the row for chaining.
        /// </summary>
        public TableRow WithFirstCellStyles(string declarations)
        {
            if (Cells.Count > 0)
            {
                Cells[0].WithStyles(declarations);
            }

            return this;
        }

        public void Add(string cellValue)
        {
            Add(new TableCell(cellValue));
        }

        public void Add(Inline inline)
        {
            Add(new TableCell(inline));
        }

        public void Add(TableCell cell)
        {
            AddRange(cell);
        }

        public void AddRange(params TableCell[] cells)
        {
            AddRange(cells as IEnumerable<TableCell>);
        }

        public void AddRange(IEnumerable<TableCell> cells)
        {
            foreach (var item in cells)
            {
                Cells.Add(item);
                // Setting Parent is what lets a cell find its row and table when rendering.
                item.Parent = this;
            }
        }

        public void Clear()
        {
            // The loop runs over a copy because Remove changes Cells during iteration. Each cell
            // is detached and cleared before removal.
            foreach (var item in Cells.ToList())
            {
                item.Parent = null;
                item.Clear();
                Cells.Remove(item);
            }
        }

        internal override string HtmlTagName { get { return "tr"; } }

        internal override string XamlTagName { get { return "TableRow"; } }

        internal override void WriteAsXml(FlowDocumentStringBuilder sb)
        {
            // The attribute name is either "CellClassName" or its abbreviation, chosen by the
            // builder's abbreviation setting.
            WriteXmlStartTag(sb, new Dictionary<string, string>()
            {
                {XmlSerialisable.GetXmlNodeName(GetType().GetProperty("CellClassName"), sb.IsAbbreviationEnabled), CellClassName}
            }, AppendAction.IndentAfter);

            foreach (var item in Cells)
            {
                item.WriteAsXml(sb);
            }

            WriteXmlEndTag(sb, AppendAction.LineBreak | AppendAction.OutdentBefore);
        }

        internal override void WriteAsHtml(FlowDocumentStringBuilder sb)
        {
            WriteHtmlStartTag(sb, AppendAction.IndentAfter);

            // A row outside a Table gets null columns, so every cell renders without column
            // settings.
            var columns = (Parent as Table)?.Columns;
            for (var index = 0; index < Cells.Count; index++)
            {
                var cell = Cells[index];
                cell.WriteAsHtml(sb, columns?[index], this);
            }

            WriteHtmlEndTag(sb, AppendAction.LineBreak | AppendAction.OutdentBefore);
        }

        internal override void WriteAsXaml(FlowDocumentStringBuilder sb)
        {
            WriteXamlStartTag(sb, AppendAction.IndentAfter);

            var columns = (Parent as Table)?.Columns;
            for (var index = 0; index < Cells.Count; index++)
            {
                var cell = Cells[index];
                cell.WriteAsXaml(sb, columns?[index], this);
            }

            WriteXamlEndTag(sb, AppendAction.LineBreak | AppendAction.OutdentBefore);
        }

        internal override void WriteAsText(FlowDocumentStringBuilder sb)
        {
            // The newline goes only after earlier output, so the first row does not start with a
            // blank line.
            if (sb.Length > 0)
            {
                sb.AppendLine();
            }

            foreach (var item in Cells)
            {
                item.WriteAsText(sb);
            }
        }

        internal static TableRow Parse(XmlElement xe)
        {
            StyleSet.ValidateBeforeParse(xe, typeof(TableRow));

            var table = new TableRow();

            // The XPath union accepts either the full or the abbreviated attribute name, so XML
            // written in both modes parses.
            var attribute = xe.SelectSingleNode($"@CellClassName|@{XmlSerialisable.GetXmlNodeName(typeof(TableRow).GetProperty("CellClassName"), true)}") as XmlAttribute;
            if (attribute != null)
            {
                table.CellClassName = attribute.Value;
            }

            ParseClassName(table, xe);
            ParseStyles(table, xe);

            ParseCells(table, xe);

            return table;
        }

        protected static void ParseCells(TableRow tableRow, XmlElement xeTableRow)
        {
            // Every child element is parsed as a cell. Text and comment nodes are skipped by
            // OfType.
            foreach (var xeCell in xeTableRow.ChildNodes.OfType<XmlElement>())
            {
                tableRow.Add(TableCell.Parse(xeCell));
            }
        }
    }
}
