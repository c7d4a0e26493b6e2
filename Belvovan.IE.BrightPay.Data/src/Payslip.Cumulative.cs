using System.Linq;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Year-to-date figures: each is the stored pre-cumulative amount (previous employment, starting
    /// figures and earlier payslips, as Payslip.9 builds it) plus this payslip's own amount. The "in this
    /// employment" figures leave out what was earned in a previous employment.
    /// </summary>
    public partial class Payslip
    {
        private static readonly string[] CumulativePropertyNames = typeof(Payslip).GetProperties()
            .Where(e => e.Name.StartsWith("Cumulative", System.StringComparison.Ordinal)).Select(e => e.Name).ToArray();

        /// <summary>
        /// After a calculation every year-to-date figure may have changed, so bound views re-read them.
        /// </summary>
        private void NotifyCumulativesChanged()
        {
            foreach (var propertyName in CumulativePropertyNames)
            {
                OnPropertyChanging(propertyName);
                OnPropertyChanged(propertyName);
            }
        }

        public decimal CumulativeAeEmployeeContribution => PreCumulativeAeEmployeeContribution + AeEmployeeContribution;
        public decimal CumulativeAeEmployerContribution => PreCumulativeAeEmployerContribution + AeEmployerContribution;
        public decimal CumulativeAsc => PreCumulativeAsc + Asc;
        public decimal CumulativeAscablePay => PreCumulativeAscablePay + AscablePay;
        public decimal CumulativeCostToEmployer => PreCumulativeCostToEmployer + CostToEmployer;
        public decimal CumulativeEmployeeAdditionalVoluntaryPension => PreCumulativeEmployeeAdditionalVoluntaryPension + EmployeeAdditionalVoluntaryPension;
        public decimal CumulativeEmployeeCwps => PreCumulativeEmployeeCwps + EmployeeCwps;
        public decimal CumulativeEmployeeNeci => PreCumulativeEmployeeNeci + EmployeeNeci;
        public decimal CumulativeEmployeePension => PreCumulativeEmployeePension + EmployeePension;
        public decimal CumulativeEmployeePrsi => PreCumulativeEmployeePrsi + EmployeePrsi;
        public decimal CumulativeEmployeePrsiablePay => PreCumulativeEmployeePrsiablePay + EmployeePrsiablePay;
        public decimal CumulativeEmployerCwps => PreCumulativeEmployerCwps + EmployerCwps;
        public decimal CumulativeEmployerNeci => PreCumulativeEmployerNeci + EmployerNeci;
        public decimal CumulativeEmployerPension => PreCumulativeEmployerPension + EmployerPension;
        public decimal CumulativeEmployerPrsi => PreCumulativeEmployerPrsi + EmployerPrsi;
        public decimal CumulativeEmployerPrsiablePay => PreCumulativeEmployerPrsiablePay + EmployerPrsiablePay;
        public decimal CumulativeGrossPay => PreCumulativeGrossPay + GrossPay;
        public decimal CumulativeLpt => PreCumulativeLpt + Lpt;
        public decimal CumulativeNetPay => PreCumulativeNetPay + NetPay;
        public decimal CumulativeNotionalPay => PreCumulativeNotionalPay + NotionalPay;
        public decimal CumulativePay => PreCumulativePay + Pay;
        public decimal CumulativePaye => PreCumulativePaye + Paye;
        public decimal CumulativePayeablePay => PreCumulativePayeablePay + PayeablePay;
        public decimal CumulativePensionablePay => PreCumulativePensionablePay + PensionablePay;
        public decimal CumulativeSsp => PreCumulativeSsp + Ssp;
        public decimal CumulativeSspAllowedDays => PreCumulativeSspAllowedDays + SspAllowedDays;
        public decimal CumulativeUsc => PreCumulativeUsc + Usc;
        public decimal CumulativeUscablePay => PreCumulativeUscablePay + UscablePay;
        public decimal CumulativeAdoptionBenefit => PreCumulativeAdoptionBenefit + AdoptionBenefit;
        public decimal CumulativeAdoptionBenefitTopUp => PreCumulativeAdoptionBenefitTopUp + AdoptionBenefitTopUp;
        public decimal CumulativeMaternityBenefit => PreCumulativeMaternityBenefit + MaternityBenefit;
        public decimal CumulativeMaternityBenefitTopUp => PreCumulativeMaternityBenefitTopUp + MaternityBenefitTopUp;
        public decimal CumulativeParentsBenefit => PreCumulativeParentsBenefit + ParentsBenefit;
        public decimal CumulativeParentsBenefitTopUp => PreCumulativeParentsBenefitTopUp + ParentsBenefitTopUp;
        public decimal CumulativePaternityBenefit => PreCumulativePaternityBenefit + PaternityBenefit;
        public decimal CumulativePaternityBenefitTopUp => PreCumulativePaternityBenefitTopUp + PaternityBenefitTopUp;

        public int CumulativeInsurableWeeks => PreCumulativeInsurableWeeks + InsurableWeeks;

        public decimal CumulativePayeablePayInThisEmployment => CumulativePayeablePay - PreviousEmploymentPayeablePay;

        public decimal CumulativeUscablePayInThisEmployment => CumulativeUscablePay - PreviousEmploymentUscablePay;

        public decimal CumulativeAscablePayInThisEmployment => CumulativeAscablePay - PreviousEmploymentAscablePay;
    }
}
