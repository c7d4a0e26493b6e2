/*
 * Monetary totals for the end-of-year return, each a nullable decimal declared required and
 * formatted with F02. The class has no methods, so no total is derived here: TotalPayable,
 * TotalRemainingToPay, TotalAfterCISdeductions and the rest are plain fields that whoever fills
 * them must keep consistent with one another.
 */
using System;
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy
{
    public class CombinedAmounts : Structure
    {
        /// <summary>
        /// F02 is the .NET fixed-point format with two decimal places, so 1234.5 becomes 1234.50
        /// and 7 becomes 7.00.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "TotalTaxAndNIC", IsRequired = true, StringFormat = "F02")]
        public decimal? TotalTaxAndNic;
        [Node(Type = NodeType.Element, Name = "StudentLoan", IsRequired = true, StringFormat = "F02")]
        public decimal? StudentLoan;
        [Node(Type = NodeType.Element, Name = "TotalNICsTaxAndStudentLoan", IsRequired = true, StringFormat = "F02")]
        public decimal? TotalNICsTaxAndStudentLoan;
        [Node(Type = NodeType.Element, Name = "NetStatutoryPaymentsRecovered", IsRequired = true, StringFormat = "F02")]
        public decimal? NetStatutoryPaymentsRecovered;
        [Node(Type = NodeType.Element, Name = "CombinedLessStatutoryRecovered", IsRequired = true, StringFormat = "F02")]
        public decimal? CombinedLessStatutoryRecovered;
        [Node(Type = NodeType.Element, Name = "SubcontractorTax", IsRequired = true, StringFormat = "F02")]
        public decimal? SubcontractorTax;
        [Node(Type = NodeType.Element, Name = "TotalPayable", IsRequired = true, StringFormat = "F02")]
        public decimal? TotalPayable;
        [Node(Type = NodeType.Element, Name = "TotalPaid", IsRequired = true, StringFormat = "F02")]
        public decimal? TotalPaid;
        [Node(Type = NodeType.Element, Name = "IncentivePayment", IsRequired = true, StringFormat = "F02")]
        public decimal? IncentivePayment;
        [Node(Type = NodeType.Element, Name = "TotalRemainingToPay", IsRequired = true, StringFormat = "F02")]
        public decimal? TotalRemainingToPay;
        [Node(Type = NodeType.Element, Name = "CISdeductions", IsRequired = true, StringFormat = "F02")]
        public decimal? CISdeductions;
        [Node(Type = NodeType.Element, Name = "TotalAfterCISdeductions", IsRequired = true, StringFormat = "F02")]
        public decimal? TotalAfterCISdeductions;
    }
}
