using System;
using System.Collections.Generic;
using System.Linq;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Navigation between an employee's payslips (previous payslip, pre-paying and pre-paid payslips)
    /// and the figures derived from the payslip's items.
    /// </summary>
    public partial class Payslip
    {
        private bool _IsZeroPayTaxRefundWithheld;

        /// <summary>
        /// The employee's payslip of the latest period ending before this one's.
        /// </summary>
        public Payslip PreviousPayslip => Employee.Payslips.Where(e => e.Period.EndDate < Period.EndDate).OrderBy(e => e.Period.EndDate).LastOrDefault();

        /// <summary>
        /// For a payslip paid in advance, the payslip of the same period type whose period
        /// (PrePayingPeriodNumber) paid it.
        /// </summary>
        public Payslip GetPrePayingPayslip()
        {
            return PrePayingPeriodNumber.HasValue
                ? Employee.Payslips.FirstOrDefault(e => e.Period.PeriodTypeId == Period.PeriodTypeId && e.Period.Number == PrePayingPeriodNumber.Value)
                : null;
        }

        /// <summary>
        /// The payslips of later periods paid in advance with this one, in period order.
        /// </summary>
        public IEnumerable<Payslip> GetPrePaidPayslips()
        {
            return Employee.Payslips
                .Where(e => e.PrePayingPeriodNumber == Period.Number && e.Period.PeriodTypeId == Period.PeriodTypeId && e != this)
                .OrderBy(e => e.Period.Number);
        }

        public IEnumerable<Payslip> GetThisAndPrePaidPayslips()
        {
            return new[] { this }.Concat(GetPrePaidPayslips());
        }

        public bool HasPrePaidPayslips()
        {
            return GetPrePaidPayslips().Any();
        }

        /// <summary>
        /// For a pre-paid payslip, the payslips of its pre-payment that come before it: the pre-paying
        /// payslip and the pre-paid payslips of earlier periods.
        /// </summary>
        public IEnumerable<Payslip> GetPreviousPayslipsInSequence()
        {
            var prePayingPayslip = GetPrePayingPayslip();
            return prePayingPayslip == null
                ? Enumerable.Empty<Payslip>()
                : prePayingPayslip.GetThisAndPrePaidPayslips().Where(e => e.Period.Number < Period.Number);
        }

        /// <summary>
        /// What the employee is paid with this payslip: its own pay and that of the payslips it pays in
        /// advance. A payslip paid in advance by an earlier one pays nothing itself.
        /// </summary>
        public decimal PayIncludingPrePay => PrePayingPeriodNumber.HasValue ? 0m : GetThisAndPrePaidPayslips().Sum(e => e.Pay);

        /// <summary>
        /// The pay date once the payslip is closed, else the date the period type's offset rule gives.
        /// </summary>
        public DateTime GetEstimatedPayDate()
        {
            return PayDate ?? Period.GetEstimatedPayDate();
        }

        /// <summary>
        /// A payslip that pays nothing and costs the employer nothing.
        /// </summary>
        public bool IsZeroPayslip => Pay == 0m && CostToEmployer == 0m;

        /// <summary>
        /// The highest Order among the payslip's items of the given type (0 when there are none).
        /// </summary>
        public int GetItemsMaxOrder(Type itemType)
        {
            return IPayslipItems.Where(e => e.GetType() == itemType).Select(e => e.Order).DefaultIfEmpty(0).Max();
        }

        public bool IsDirector => Employee.Directorship != Directorship.None;

        public decimal TotalEmployeePension => EmployeePension + EmployeeAdditionalVoluntaryPension;

        /// <summary>
        /// The remote working allowance paid with the payslip, taxable and tax-free parts together.
        /// </summary>
        public decimal TotalRemoteWorkingAllowance => RemoteWorkingAllowanceBenefits.Sum(e => e.RemoteWorkingAllowance.TaxableValue + e.RemoteWorkingAllowance.NonTaxableValue);

        public string EmployeePrsiSubclassDisplayName => EmployeePrsiSubclass?.FullName ?? EmployeePrsiSubclassName;

        /// <summary>
        /// Hours paid on the payslip's hourly payments, and those of them at overtime.
        /// </summary>
        public decimal TotalHoursWorked => HourlyPayments.Sum(e => e.Hours);

        public decimal OvertimeHoursWorked => HourlyPayments.Where(e => e.IsOvertime).Sum(e => e.Hours);

        /// <summary>
        /// The notes and coins needed to pay the payslip in cash, in the denominations the employer
        /// uses; worked out when first read after the pay changed.
        /// </summary>
        public CashRequirement CashRequirement
        {
            get
            {
                var employer = Context?.Employer ?? Employee.Context.Employer;
                return _cashRequirement ?? (_cashRequirement = new CashRequirement(PayIncludingPrePay,
                    employer.UseOneHundredEuroNotes, employer.UseFiftyEuroNotes, employer.UseTwentyEuroNotes, employer.UseTenEuroNotes, employer.UseFiveEuroNotes,
                    employer.UseTwoEuroCoins, employer.UseOneEuroCoins, employer.UseFiftyCentCoins, employer.UseTwentyCentCoins, employer.UseTenCentCoins,
                    employer.UseFiveCentCoins, employer.UseTwoCentCoins, employer.UseOneCentCoins));
            }
        }

        private void InvalidateCashRequirement()
        {
            _cashRequirement = null;
            OnPropertyChanged("CashRequirement");
        }

        #region Payroll submission figures

        /// <summary>
        /// The notional pay of medical insurance benefits, one-off and annual.
        /// </summary>
        public decimal NotionalPayOfMedicalInsurance =>
            IOneOffBenefits.Where(e => e.IsMedicalInsurance).Sum(e => e.NotionalPay) + AnnualBenefits.Where(e => e.IsMedicalInsurance).Sum(e => e.NotionalPay);

        public decimal NotionalPayOfShareBasedRemuneration => IOneOffBenefits.Where(e => e.IsShareBasedRemuneration).Sum(e => e.NotionalPay);

        /// <summary>
        /// The pension parts of the construction workers' and electrical contracting pension scheme
        /// deductions, reported with retirement benefit scheme contributions.
        /// </summary>
        public decimal CwpsEmployeePensionBenefit => CwpsDeductions.Sum(e => e.EmployeePensionBenefit);

        public decimal CwpsEmployerPensionBenefit => CwpsDeductions.Sum(e => e.EmployerPensionBenefit);

        public decimal NeciEmployeePension => NeciDeductions.Sum(e => e.EmployeePension);

        public decimal NeciEmployerPension => NeciDeductions.Sum(e => e.EmployerPension);

        #endregion

        #region CSO earnings survey

        /// <summary>
        /// The employee's usual weekly hours spread over the period: a week's hours times the weeks in
        /// the period (52 divided by the periods in a year).
        /// </summary>
        public decimal CsoHoursPerPeriod => CsoHoursPerWeek * 52m / Math.Max(1, Period.Type.NumberInYear);

        /// <summary>
        /// Pay at overtime rates: the overtime hourly and daily payments.
        /// </summary>
        public decimal CsoOvertimeWages => HourlyPayments.Where(e => e.IsOvertime).Sum(e => e.Amount) + DailyPayments.Where(e => e.IsOvertime).Sum(e => e.Amount);

        public decimal CsoTotalWages => GrossPay;

        public decimal CsoRegularWages => CsoTotalWages - CsoOvertimeWages;

        #endregion
    }
}
