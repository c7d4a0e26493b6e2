namespace Belvovan.UK.BrightPay.Data.Benefits
{
    /// <summary>
    /// Assets placed at the employee's disposal (P11D section L): cost to the employer less the amount made good.
    /// </summary>
    public class AssetsAtEmployeeDisposal : CostBenefitWrapper
    {
        public AssetsAtEmployeeDisposal(Benefit benefit) : base(benefit)
        {
        }
    }
}
