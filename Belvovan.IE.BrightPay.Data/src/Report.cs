using System.Linq;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Report
    {
        /// <summary>
        /// Adds the named column after the report's last column, at the default width of 100.
        /// </summary>
        public ReportColumnAssociation AddColumn(string columnName)
        {
            var columnAssociation = new ReportColumnAssociation
            {
                ColumnName = columnName,
                Width = 100,
                Order = ColumnAssociations.Any() ? ColumnAssociations.Max(e => e.Order) + 1 : 1
            };

            ColumnAssociations.Add(columnAssociation);
            return columnAssociation;
        }
    }
}
