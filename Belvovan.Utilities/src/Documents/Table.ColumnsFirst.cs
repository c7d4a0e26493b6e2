using System.Collections.Generic;

namespace Belvovan.Utilities.Documents
{
    /// <summary>
    /// The constructors that take columns first, as the documents write them: the columns alone,
    /// the columns with a header row, or three columns with the body rows.
    /// </summary>
    public partial class Table
    {
        public Table(params TableColumn[] columns) : this((IEnumerable<TableColumn>)columns) { }

        public Table(IEnumerable<TableColumn> columns, TableRow headerRow) : this(columns, new[] { headerRow }, null, (IEnumerable<TableRow>)null) { }

        public Table(TableColumn column1, TableColumn column2, TableColumn column3, IEnumerable<TableRow> rows) : this(new[] { column1, column2, column3 }, (IEnumerable<TableRow>)null, rows, (IEnumerable<TableRow>)null) { }

        /// <summary>
        /// Adds a header row, the body rows and a footer row, any of which may be null, and returns
        /// this table for fluent use.
        /// </summary>
        public Table WithRows(TableRow headerRow, IEnumerable<TableRow> rows, TableRow footerRow)
        {
            this.AddHeaderRange(headerRow);
            if (rows != null)
            {
                this.AddRange(rows);
            }
            this.AddFooterRange(footerRow);
            return this;
        }
    }
}
