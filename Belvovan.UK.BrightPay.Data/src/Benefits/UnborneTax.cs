namespace Belvovan.UK.BrightPay.Data.Benefits
{
    /// <summary>
    /// Tax on notional payments not borne by the employee within 90 days (P11D section B).
    /// </summary>
    public class UnborneTax : EnteredBenefitWrapper
    {
        public UnborneTax(Benefit benefit) : base(benefit)
        {
        }
    }
}
