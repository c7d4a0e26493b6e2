/*
 * Models a flow-document table block with a list of columns and three row lists (header, body and
 * footer), and writes it as XML, HTML, XAML or plain text or reads it back from XML. The
 * constructors and the Add families fill the row lists, skip null rows and point each row's Parent
 * at the table. SetColumns rescales column widths to thousandths that sum to one. Each writer goes
 * through columns, header rows, body rows and footer rows in that order and leaves out empty
 * sections, and Parse reads the XML sections back in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Belvovan.Utilities.Documents
{
    [XmlNodeName("T")]
    public partial class Table : Block, IContainer
    {
        /// <summary>
        /// Public field, so code that adds columns directly skips the width rescaling that
        /// SetColumns does. ParseTableColumns also fills it directly.
        /// </summary>
        public List<TableColumn> Columns
            = new List<TableColumn>();

        /// <summary>
        /// Rows written before the body: as thead in HTML, as the first TableRowGroup in XAML and
        /// as the HeaderRows property element in XML.
        /// </summary>
        public List<TableRow> HeaderRows
            = new List<TableRow>();

        /// <summary>
        /// Body rows, written as tbody in HTML and as the Rows property element in XML.
        /// </summary>
        public List<TableRow> Rows
            = new List<TableRow>();

        /// <summary>
        /// Rows written last, as tfoot in HTML and as the FooterRows property element in XML.
        /// </summary>
        public List<TableRow> FooterRows
            = new List<TableRow>();

        public Table() : base() { }
        /// <summary>
        /// The null casts pick the four-argument overload, so this table gets columns and no rows.
        /// </summary>
        public Table(IEnumerable<TableColumn> columns) : this(columns, (IEnumerable<TableRow>)null, (IEnumerable<TableRow>)null, (IEnumerable<TableRow>)null) { }
        /// <summary>
        /// Goes through the three-list overload, which in turn passes null columns to the
        /// four-argument constructor.
        /// </summary>
        public Table(IEnumerable<TableRow> rows) : this((IEnumerable<TableRow>)null, rows, (IEnumerable<TableRow>)null) { }
        public Table(IEnumerable<TableColumn> columns, IEnumerable<TableRow> rows) : this(columns, (IEnumerable<TableRow>)null, rows, (IEnumerable<TableRow>)null) { }
        /// <summary>
        /// A null headerRow becomes a one-element array holding null, which the Where filter in the
        /// full constructor drops.
        /// </summary>
        public Table(TableRow headerRow, IEnumerable<TableRow> rows) : this(new[] { headerRow }, rows, null) { }
        public Table(IEnumerable<TableColumn> columns, TableRow headerRow, IEnumerable<TableRow> rows) : this(columns, new[] { headerRow }, rows, null) { }
        public Table(TableRow headerRow, IEnumerable<TableRow> rows, TableRow footerRow) : this(new[] { headerRow }, rows, new[] { footerRow }) { }
        public Table(IEnumerable<TableColumn> columns, TableRow headerRow, IEnumerable<TableRow> rows, TableRow footerRow) : this(columns, new[] { headerRow }, rows, new[] { footerRow }) { }
        public Table(IEnumerable<TableRow> headerRows, IEnumerable<TableRow> rows, IEnumerable<TableRow> footerRows) : this(null, headerRows, rows, footerRows) { }
        /// <summary>
        /// Every argument may be null, and that section simply stays empty. Columns are set first,
        /// so their widths are rescaled before any rows arrive.
        /// </summary>
        public Table(IEnumerable<TableColumn> columns, IEnumerable<TableRow> headerRows, IEnumerable<TableRow> rows, IEnumerable<TableRow> footerRows)
            : base()
        {
            if (columns != null)
            {
                this.SetColumns(columns);
            }
            if (headerRows != null)
            {
                this.AddHeaderRange(headerRows.Where(e => e != null));
            }
            if (rows != null)
            {
                this.AddRange(rows.Where(e => e != null));
            }
            if (footerRows != null)
            {
                this.AddFooterRange(footerRows.Where(e => e != null));
            }
        }

        #region Write

        /// <summary>
        /// Re-declared with a Table return type so fluent calls can go on to Table members. The
        /// cast only works if the base method returns a Table.
        /// </summary>
        public new Table WithStyles(string declarations)
        {
            return (Table)base.WithStyles(declarations);
        }

        public new Table WithStyles(Dictionary<string, string> styles)
        {
            return (Table)base.WithStyles(styles);
        }

        public new Table WithStyles(Dictionary<Style, string> styles)
        {
            return (Table)base.WithStyles(styles);
        }

        public new Table WithClass(string name)
        {
            return (Table)base.WithClass(name);
        }

        /// <summary>
        /// A null row adds nothing, because AddHeaderRange filters it out.
        /// </summary>
        public void AddHeader(TableRow row)
        {
            this.AddHeaderRange(new[] { row });
        }

        /// <summary>
        /// A null array is passed on as a null sequence, and Where then throws
        /// ArgumentNullException.
        /// </summary>
        public void AddHeaderRange(params TableRow[] rows)
        {
            this.AddHeaderRange((IEnumerable<TableRow>)rows);
        }

        /// <summary>
        /// Parent is set after the row is stored. Adding a row that is already in the list stores
        /// it a second time.
        /// </summary>
        public void AddHeaderRange(IEnumerable<TableRow> rows)
        {
            foreach (TableRow row in rows.Where(e => e != null))
            {
                this.HeaderRows.Add(row);
                row.Parent = this;
            }
        }

        public void Add(TableRow row)
        {
            this.AddRange(new[] { row });
        }

        public void AddRange(params TableRow[] rows)
        {
            this.AddRange((IEnumerable<TableRow>)rows);
        }

        /// <summary>
        /// Shared by the constructors, Add and ParseTableRows, so every body row gets its Parent
        /// set here.
        /// </summary>
        public void AddRange(IEnumerable<TableRow> rows)
        {
            foreach (TableRow row in rows.Where(e => e != null))
            {
                this.Rows.Add(row);
                row.Parent = this;
            }
        }

        public void AddFooter(TableRow row)
        {
            this.AddFooterRange(new[] { row });
        }

        public void AddFooterRange(params TableRow[] rows)
        {
            this.AddFooterRange((IEnumerable<TableRow>)rows);
        }

        /// <summary>
        /// Works like AddHeaderRange but for the footer list.
        /// </summary>
        public void AddFooterRange(IEnumerable<TableRow> rows)
        {
            foreach (TableRow row in rows.Where(e => e != null))
            {
                this.FooterRows.Add(row);
                row.Parent = this;
            }
        }

        /// <summary>
        /// Each number becomes one TableColumn, so {50, 30, 20} gives three columns that SetColumns
        /// rescales to 0.5, 0.3 and 0.2.
        /// </summary>
        public void SetColumns(params double[] percentageWidths)
        {
            this.SetColumns(percentageWidths.Select(e => new TableColumn(e)));
        }

        /// <summary>
        /// The given column objects are stored as they are and their PercentageWidth is changed in
        /// place. Any earlier columns are dropped first.
        /// </summary>
        public void SetColumns(IEnumerable<TableColumn> columns)
        {
            this.Columns.Clear();
            this.Columns.AddRange(columns);
            // Widths are rescaled only when their total is more than 0.001 away from one, so a
            // total such as 0.9995 is kept as given. A total of zero, as for an empty list or
            // all zero-width columns, is also kept as given.
            double sum = this.Columns.Sum(e => e.PercentageWidth);
            // Running total of the rounded widths given so far, so the last column gets whatever
            // is left.
            double distributed = 0.0;
            if (sum != 0.0 && Math.Abs(sum - 1) > 0.001)
            {
                for (int i = 0; i < this.Columns.Count; i++)
                {
                    var column = this.Columns[i];
                    if (i < this.Columns.Count - 1)
                    {
                        // Scales to a share of one and rounds to the nearest thousandth. For
                        // widths 1, 1, 1 the sum is 3, so the first two become 0.333 each.
                        double value = Math.Round(column.PercentageWidth / sum * 1000.0, MidpointRounding.AwayFromZero) * 0.001;
                        column.PercentageWidth = value;
                        distributed += value;
                    }
                    else
                    {
                        // The last column takes the remainder, so the rounding still adds up to
                        // one: in the 1, 1, 1 example, 1 − 0.666 rounds to 0.334.
                        column.PercentageWidth = Math.Round((1.0 - distributed) * 1000.0, MidpointRounding.AwayFromZero) * 0.001;
                    }
                }
            }
        }

        /// <summary>
        /// Column objects are only removed, not changed. Every row is detached and emptied, not
        /// just removed from its list.
        /// </summary>
        public void Clear()
        {
            this.Columns.Clear();
            // Loops over a copy, because removing from HeaderRows while looping over it directly
            // would throw InvalidOperationException.
            foreach (var row in this.HeaderRows.ToList())
            {
                row.Parent = null;
                // Calls the row's own Clear after setting Parent to null, so the cleared row no
                // longer points back to this table.
                row.Clear();
                this.HeaderRows.Remove(row);
            }
            foreach (var row in this.Rows.ToList())
            {
                row.Parent = null;
                row.Clear();
                this.Rows.Remove(row);
            }
            foreach (var row in this.FooterRows.ToList())
            {
                row.Parent = null;
                row.Clear();
                this.FooterRows.Remove(row);
            }
        }

        #endregion Write

        #region IO

        internal override string HtmlTagName { get { return "table"; } }

        internal override string XamlTagName { get { return "Table"; } }

        internal override void WriteAsXml(FlowDocumentStringBuilder sb)
        {
            this.WriteXmlStartTag(sb, AppendAction.IndentAfter);
            // ParseTableColumns and the other Parse helpers look for child elements named after
            // the table element's own name plus ".Columns" and so on. This prefix therefore has to
            // match the name the start tag writes, or the XML will not read back.
            string nodeName = this.GetXmlNodeName(sb.IsAbbreviationEnabled);
            // Empty sections are left out. On read, SelectSingleNode then returns null and that
            // list stays empty.
            if (this.Columns.Count > 0)
            {
                sb.Append($"<{nodeName}.Columns>", AppendAction.IndentAfter);
                foreach (var item in this.Columns)
                {
                    item.WriteAsXml(sb);
                }
                sb.Append($"</{nodeName}.Columns>", AppendAction.LineBreak | AppendAction.OutdentBefore);
            }
            if (this.HeaderRows.Count > 0)
            {
                sb.Append($"<{nodeName}.HeaderRows>", AppendAction.IndentAfter);
                foreach (var item in this.HeaderRows)
                {
                    item.WriteAsXml(sb);
                }
                sb.Append($"</{nodeName}.HeaderRows>", AppendAction.LineBreak | AppendAction.OutdentBefore);
            }
            if (this.Rows.Count > 0)
            {
                sb.Append($"<{nodeName}.Rows>", AppendAction.IndentAfter);
                foreach (var item in this.Rows)
                {
                    item.WriteAsXml(sb);
                }
                sb.Append($"</{nodeName}.Rows>", AppendAction.LineBreak | AppendAction.OutdentBefore);
            }
            if (this.FooterRows.Count > 0)
            {
                sb.Append($"<{nodeName}.FooterRows>", AppendAction.IndentAfter);
                foreach (var item in this.FooterRows)
                {
                    item.WriteAsXml(sb);
                }
                sb.Append($"</{nodeName}.FooterRows>", AppendAction.LineBreak | AppendAction.OutdentBefore);
            }
            this.WriteXmlEndTag(sb, AppendAction.LineBreak | AppendAction.OutdentBefore);
        }

        internal override void WriteAsHtml(FlowDocumentStringBuilder sb)
        {
            this.WriteHtmlStartTag(sb, AppendAction.IndentAfter);
            // A colgroup is written only when at least one width is positive. Once it is written,
            // every column goes into it, zero-width ones too.
            if (this.Columns.Count(e => e.PercentageWidth > 0) > 0)
            {
                sb.Append("<colgroup>", AppendAction.IndentAfter);
                foreach (var item in this.Columns)
                {
                    item.WriteAsHtml(sb);
                }
                sb.Append("</colgroup>", AppendAction.LineBreak | AppendAction.OutdentBefore);
            }
            if (this.HeaderRows.Count > 0)
            {
                sb.Append("<thead>", AppendAction.IndentAfter);
                foreach (var item in this.HeaderRows)
                {
                    item.WriteAsHtml(sb);
                }
                sb.Append("</thead>", AppendAction.LineBreak | AppendAction.OutdentBefore);
            }
            if (this.Rows.Count > 0)
            {
                sb.Append("<tbody>", AppendAction.IndentAfter);
                foreach (var item in this.Rows)
                {
                    item.WriteAsHtml(sb);
                }
                sb.Append("</tbody>", AppendAction.LineBreak | AppendAction.OutdentBefore);
            }
            if (this.FooterRows.Count > 0)
            {
                sb.Append("<tfoot>", AppendAction.IndentAfter);
                foreach (var item in this.FooterRows)
                {
                    item.WriteAsHtml(sb);
                }
                sb.Append("</tfoot>", AppendAction.LineBreak | AppendAction.OutdentBefore);
            }
            this.WriteHtmlEndTag(sb, AppendAction.LineBreak | AppendAction.OutdentBefore);
        }

        internal override void WriteAsXaml(FlowDocumentStringBuilder sb)
        {
            this.WriteXamlStartTag(sb, AppendAction.IndentAfter);
            // The XAML tag names are fixed and do not depend on the abbreviation setting that the
            // XML writer uses.
            if (this.Columns.Count > 0)
            {
                sb.Append("<Table.Columns>", AppendAction.IndentAfter);
                foreach (var item in this.Columns)
                {
                    item.WriteAsXaml(sb);
                }
                sb.Append("</Table.Columns>", AppendAction.LineBreak | AppendAction.OutdentBefore);
            }
            // Each non-empty section gets its own TableRowGroup with no section marker. With no
            // header rows, the first group is the body rows.
            if (this.HeaderRows.Count > 0)
            {
                sb.Append("<TableRowGroup>", AppendAction.IndentAfter);
                foreach (var item in this.HeaderRows)
                {
                    item.WriteAsXaml(sb);
                }
                sb.Append("</TableRowGroup>", AppendAction.LineBreak | AppendAction.OutdentBefore);
            }
            if (this.Rows.Count > 0)
            {
                sb.Append("<TableRowGroup>", AppendAction.IndentAfter);
                foreach (var item in this.Rows)
                {
                    item.WriteAsXaml(sb);
                }
                sb.Append("</TableRowGroup>", AppendAction.LineBreak | AppendAction.OutdentBefore);
            }
            if (this.FooterRows.Count > 0)
            {
                sb.Append("<TableRowGroup>", AppendAction.IndentAfter);
                foreach (var item in this.FooterRows)
                {
                    item.WriteAsXaml(sb);
                }
                sb.Append("</TableRowGroup>", AppendAction.LineBreak | AppendAction.OutdentBefore);
            }
            this.WriteXamlEndTag(sb, AppendAction.LineBreak | AppendAction.OutdentBefore);
        }

        internal override void WriteAsText(FlowDocumentStringBuilder sb)
        {
            // Only a fixed notice is written, and no cell text.
            sb.Append("(Table content cannot be written to plain text.)", AppendAction.None);
        }

        internal static Table Parse(XmlElement xe)
        {
            // Validation runs before anything is built. The order below matches the order the XML
            // writer uses, though each section is found by name.
            StyleSet.ValidateBeforeParse(xe, typeof(Table));
            Table table = new Table();
            ParseClassName(table, xe);
            ParseStyles(table, xe);
            ParseTableColumns(table, xe);
            ParseHeaderTableRows(table, xe);
            ParseTableRows(table, xe);
            ParseFooterTableRows(table, xe);
            return table;
        }

        protected static void ParseTableColumns(Table table, XmlElement xeTable)
        {
            // The property element is found relative to the table element by name, and only the
            // first match is used.
            XmlNode xnColumns = xeTable.SelectSingleNode(xeTable.Name + ".Columns");
            if (xnColumns != null)
            {
                // OfType keeps only element children, so text and comment nodes between columns
                // are skipped.
                foreach (XmlElement xe in xnColumns.ChildNodes.OfType<XmlElement>())
                {
                    // Parsed columns go straight into the list without rescaling, so widths stay
                    // exactly as stored.
                    table.Columns.Add(TableColumn.Parse(xe));
                }
            }
        }

        protected static void ParseHeaderTableRows(Table table, XmlElement xeTable)
        {
            XmlNode xnHeaderRows = xeTable.SelectSingleNode(xeTable.Name + ".HeaderRows");
            if (xnHeaderRows != null)
            {
                foreach (XmlElement xe in xnHeaderRows.ChildNodes.OfType<XmlElement>())
                {
                    // Uses AddHeader so each parsed row gets its Parent, the same as rows added
                    // through code.
                    table.AddHeader(TableRow.Parse(xe));
                }
            }
        }

        protected static void ParseTableRows(Table table, XmlElement xeTable)
        {
            XmlNode xnRows = xeTable.SelectSingleNode(xeTable.Name + ".Rows");
            if (xnRows != null)
            {
                foreach (XmlElement xe in xnRows.ChildNodes.OfType<XmlElement>())
                {
                    // Parsed body rows go through Add, which drops nulls and sets Parent.
                    table.Add(TableRow.Parse(xe));
                }
            }
        }

        protected static void ParseFooterTableRows(Table table, XmlElement xeTable)
        {
            XmlNode xnFooterRows = xeTable.SelectSingleNode(xeTable.Name + ".FooterRows");
            if (xnFooterRows != null)
            {
                foreach (XmlElement xe in xnFooterRows.ChildNodes.OfType<XmlElement>())
                {
                    // Footer rows are read last, matching where the writers place them.
                    table.AddFooter(TableRow.Parse(xe));
                }
            }
        }

        #endregion IO
    }
}
