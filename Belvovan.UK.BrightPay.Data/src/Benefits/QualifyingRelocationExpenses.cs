namespace Belvovan.UK.BrightPay.Data.Benefits
{
    /// <summary>
    /// The excess over £8,000 of qualifying relocation expenses and benefits for a move (P11D section J).
    /// </summary>
    public class QualifyingRelocationExpenses : EnteredBenefitWrapper
    {
        public QualifyingRelocationExpenses(Benefit benefit) : base(benefit)
        {
        }
    }
}
