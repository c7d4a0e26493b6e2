/*
 * Holds the required totals for one part of a return. Each money amount uses the F02 format, so a
 * value such as 1234.5 is written as 1234.50.
 */
namespace Belvovan.UK.GovTalk.Definitions.Hmrc.Eoy
{
    using System;

    public class PartTotals : Structure
    {
        /// <summary>
        /// Only the count is an integer; every other total below is a decimal with two places.
        /// </summary>
        [Node(Type = NodeType.Element, Name = "P14Count", IsRequired = true)]
        public int? P14Count;

        [Node(Type = NodeType.Element, Name = "TotalContributions", StringFormat = "F02", IsRequired = true)]
        public decimal? TotalContributions;

        [Node(Type = NodeType.Element, Name = "TotalTax", StringFormat = "F02", IsRequired = true)]
        public decimal? TotalTax;

        [Node(Type = NodeType.Element, Name = "TotalSSP", StringFormat = "F02", IsRequired = true)]
        public decimal? TotalSSP;

        [Node(Type = NodeType.Element, Name = "TotalSMP", StringFormat = "F02", IsRequired = true)]
        public decimal? TotalSMP;

        [Node(Type = NodeType.Element, Name = "TotalOSPP", StringFormat = "F02", IsRequired = true)]
        public decimal? TotalOSPP;

        [Node(Type = NodeType.Element, Name = "TotalASPP", StringFormat = "F02", IsRequired = true)]
        public decimal? TotalASPP;

        [Node(Type = NodeType.Element, Name = "TotalSAP", StringFormat = "F02", IsRequired = true)]
        public decimal? TotalSAP;

        [Node(Type = NodeType.Element, Name = "TotalStudentLoanDeductions", StringFormat = "F02", IsRequired = true)]
        public decimal? TotalStudentLoanDeductions;
    }

    /// <summary>
    /// Inherits every field unchanged. The separate type lets a return carry an original and an
    /// amended set of totals as distinct members.
    /// </summary>
    public class PartTotalsAmended : PartTotals
    {
    }
}
