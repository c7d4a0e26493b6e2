/*
 * Holds optional pay and tax totals to date, each written with two decimals, plus a Period
 * week-or-month number.
 */
namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Mov
{
    using System;
    
    public class CumulativeDetails : Structure
    {
        [Node(Type = NodeType.Element, Name = "TotalPayToDate", StringFormat = "F02")]
        public decimal? TotalPayToDate;

        [Node(Type = NodeType.Element, Name = "TotalTaxToDate", StringFormat = "F02")]
        public decimal? TotalTaxToDate;
        
        [Node(Type = NodeType.Element, Name = "Period")]
        public WeekOrMonthNumber Period = new WeekOrMonthNumber();
    }
}
