/*
 * Taxable pay and tax from a previous employment, both required amounts written with two decimal
 * places, for example 1500.00.
 */
using System;
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy
{
    public class PrevEmp : Structure
    {
        [Node(Type = NodeType.Element, Name = "TaxablePay", IsRequired = true, StringFormat = "F02")]
        public decimal? TaxablePay;
        [Node(Type = NodeType.Element, Name = "Tax", IsRequired = true, StringFormat = "F02")]
        public decimal? Tax;
    }
}
