using System.Collections.Generic;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// The totals row of a column report: each column's total, keyed by the column's property name.
    /// </summary>
    public class ColumnDataTotals : Dictionary<string, object>
    {
    }
}
