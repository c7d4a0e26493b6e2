using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The figures of a payslip the P11 (the employee's deductions working sheet) prints.
    /// </summary>
    public partial class Payslip
    {
        public decimal StatutorySickPay => StatutorySickPayPayments.Sum(e => e.Amount);

        public decimal StatutoryMaternityPay => StatutoryMaternityPayPayments.Sum(e => e.Amount);

        /// <summary>
        /// Paternity pay of every kind: for a birth or an adoption, ordinary or additional.
        /// </summary>
        public decimal StatutoryPaternityPay => StatutoryPaternityPayPayments.Sum(e => e.Amount) + StatutoryPaternityPayForAdoptionPayments.Sum(e => e.Amount)
            + OrdinaryStatutoryPaternityPayPayments.Sum(e => e.Amount) + OrdinaryStatutoryPaternityPayForAdoptionPayments.Sum(e => e.Amount)
            + AdditionalStatutoryPaternityPayPayments.Sum(e => e.Amount) + AdditionalStatutoryPaternityPayForAdoptionPayments.Sum(e => e.Amount);

        public decimal StatutoryAdoptionPay => StatutoryAdoptionPayPayments.Sum(e => e.Amount);

        public decimal StatutorySharedParentalPay => StatutorySharedParentalPayPayments.Sum(e => e.Amount);

        /// <summary>
        /// The free pay to date: the period's free pay, for every period of the year unless the code
        /// is operated on a week 1/month 1 basis (negative for a K code).
        /// </summary>
        public decimal CumulativeFreePay => IsPeriodOneBasis ? FreePay : FreePay * Period.Number;

        /// <summary>
        /// The National Insurance table the payslip was corrected to after it was finalised, when it
        /// was; the P11 shows the original struck through.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public NationalInsuranceTable? AdjustedNationalInsuranceTable
        {
            get
            {
                return _AdjustedNationalInsuranceTable;
            }
            set
            {
                if (_AdjustedNationalInsuranceTable != value)
                {
                    ReportPropertyChanging("AdjustedNationalInsuranceTable");
                    _AdjustedNationalInsuranceTable = value;
                    ReportPropertyChanged("AdjustedNationalInsuranceTable");
                }
            }
        }
        private NationalInsuranceTable? _AdjustedNationalInsuranceTable;

        /// <summary>
        /// The employee's National Insurance as corrected after the payslip was finalised, when it
        /// was.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public decimal? AdjustedEmployeeNIContribution
        {
            get
            {
                return _AdjustedEmployeeNIContribution;
            }
            set
            {
                if (_AdjustedEmployeeNIContribution != value)
                {
                    ReportPropertyChanging("AdjustedEmployeeNIContribution");
                    _AdjustedEmployeeNIContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdjustedEmployeeNIContribution");
                }
            }
        }
        private decimal? _AdjustedEmployeeNIContribution;
    }

    public static class StudentLoanPlanExtensions
    {
        /// <summary>
        /// "Plan 1", "Plan 2", "Plan 4", or "None".
        /// </summary>
        public static string GetShortDescription(this StudentLoanPlan plan)
        {
            switch (plan)
            {
                case StudentLoanPlan.Plan1: return "Plan 1";
                case StudentLoanPlan.Plan2: return "Plan 2";
                case StudentLoanPlan.Plan4: return "Plan 4";
                default: return "None";
            }
        }
    }
}
