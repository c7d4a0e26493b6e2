/*
 * Holds optional total pay and total tax for this employment, each in the two-decimal format, so
 * 250 becomes 250.00.
 */
namespace Belvovan.UK.GovTalk.Definitions.Hmrc
{
    public class ThisEmployment : Structure
    {
        [Node(Type = NodeType.Element, Name = "TotalPay", StringFormat = "F02")]
        public decimal? TotalPay;
        [Node(Type = NodeType.Element, Name = "TotalTax", StringFormat = "F02")]
        public decimal? TotalTax;
    }
}
