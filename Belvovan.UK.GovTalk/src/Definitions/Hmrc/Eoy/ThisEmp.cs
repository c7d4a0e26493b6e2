/*
 * Holds the pay, tax, student loan and WidOrph amounts for this employment, with optional start
 * and end dates, a week-53 indicator and a tax code.
 */
using System;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy
{
    public class ThisEmp : Structure
    {
        [Node(Type = NodeType.Element, Name = "TaxablePay", IsRequired = true, StringFormat = "F02")]
        public decimal? TaxablePay;
        [Node(Type = NodeType.Element, Name = "Tax", IsRequired = true, StringFormat = "F02")]
        public decimal? Tax;
        [Node(Type = NodeType.Element, Name = "Start", StringFormat = "yyyy-MM-dd")]
        public DateTime? Start;
        [Node(Type = NodeType.Element, Name = "EndDate", StringFormat = "yyyy-MM-dd")]
        public DateTime? EndDate;
        /// <summary>
        /// Like the other required amounts, it uses the two-decimal format, so 100 becomes 100.00.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "StLoan", IsRequired = true, StringFormat = "F02")]
        public decimal? StudentLoan;
        /// <summary>
        /// The pattern allows the values 53, 54 and 56.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "Week53Indicator", Pattern = "(53)|(54)|(56)")]
        public string Week53Indicator;
        [Node(Type = NodeType.Element, Name = "WidOrph", IsRequired = true, StringFormat = "F02")]
        public decimal? WidOrph;
        [Node(Type = NodeType.Element, Name = "Code")]
        public Code Code = new Code();
    }
}
