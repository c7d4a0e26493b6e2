namespace Belvovan.UK.BrightPay.Data.Benefits
{
    /// <summary>
    /// Non-qualifying relocation expenses (P11D section N).
    /// </summary>
    public class NonQualifyingRelocationExpenses : CostBenefitWrapper
    {
        public NonQualifyingRelocationExpenses(Benefit benefit) : base(benefit)
        {
        }
    }
}
