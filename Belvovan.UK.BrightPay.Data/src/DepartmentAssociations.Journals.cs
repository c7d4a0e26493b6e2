using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    public static class DepartmentAssociationsJournalExtensions
    {
        /// <summary>
        /// The department marked primary, else the one with the largest share; null with no departments.
        /// </summary>
        public static Department GetPrimaryDepartment(this IEntityWithDepartmentAssociations entity)
        {
            return (entity.DepartmentAssociations.FirstOrDefault(e => (e as IPrimaryableItem)?.IsPrimary == true)
                ?? entity.DepartmentAssociations.OrderByDescending(e => e.Weighting).FirstOrDefault())?.Department;
        }
    }
}

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The department's share of the payslip's figures, for a journal split by department.
    /// </summary>
    public partial class PayslipDepartmentAssociation
    {
        public decimal GrossPay { get; private set; }

        public decimal Pay { get; private set; }

        public decimal Tax { get; private set; }

        public decimal EmployeeNIContributionMinusRefund { get; private set; }

        public decimal EmployerNIContribution { get; private set; }

        public decimal StudentLoanDeduction { get; private set; }

        public decimal PostgraduateLoanDeduction { get; private set; }

        public decimal SumOfNonLiableAdditions { get; private set; }

        public decimal SumOfBeforeLiabilityDeductions { get; private set; }

        public decimal SumOfAfterLiabilityDeductions { get; private set; }

        public decimal SumOfAttachmentOrderDeductions { get; private set; }

        public decimal SumOfStatutoryPay { get; private set; }

        public decimal TotalEmployeePension { get; private set; }

        public decimal TotalEmployerPension { get; private set; }

        public decimal TotalPension { get; private set; }

        /// <summary>
        /// Works out each figure as the department's weighting of the payslip's, to the penny.
        /// </summary>
        public void Calculate()
        {
            GrossPay = Share(Payslip.GrossPay);
            Pay = Share(Payslip.Pay);
            Tax = Share(Payslip.Tax);
            EmployeeNIContributionMinusRefund = Share(Payslip.EmployeeNIContributionMinusRefund);
            EmployerNIContribution = Share(Payslip.EmployerNIContribution);
            StudentLoanDeduction = Share(Payslip.StudentLoanDeduction);
            PostgraduateLoanDeduction = Share(Payslip.PostgraduateLoanDeduction);
            SumOfNonLiableAdditions = Share(Payslip.SumOfNonLiableAdditions);
            SumOfBeforeLiabilityDeductions = Share(Payslip.SumOfBeforeLiabilityDeductions);
            SumOfAfterLiabilityDeductions = Share(Payslip.SumOfAfterLiabilityDeductions);
            SumOfAttachmentOrderDeductions = Share(Payslip.SumOfAttachmentOrderDeductions);
            SumOfStatutoryPay = Share(Payslip.SumOfStatutoryPay);
            TotalEmployeePension = Share(Payslip.TotalEmployeePension);
            TotalEmployerPension = Share(Payslip.TotalEmployerPension);
            TotalPension = Share(Payslip.TotalPension);
        }

        private decimal Share(decimal value)
        {
            return (value * Weighting).RoundToNearestPenny();
        }
    }
}
