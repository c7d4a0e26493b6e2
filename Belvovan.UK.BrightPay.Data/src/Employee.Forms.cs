using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Linq;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// What the employee's forms and starter and leaver screens read: the address, the State
    /// Pension date, the year's P11/P14 figures, and the checks of the start and leave dates.
    /// </summary>
    public partial class Employee
    {
        public string FullAddress => string.Join(Environment.NewLine, new[] { AddressLine1, AddressLine2, AddressLine3, AddressLine4, PostCode }.Where(e => !string.IsNullOrWhiteSpace(e)));

        /// <summary>
        /// The date the employee reaches State Pension age; null without a date of birth.
        /// </summary>
        public DateTime? RetirementDate => DateOfBirth.HasValue ? Calculator.GetRetirementDate(DateOfBirth.Value, Gender == Gender.Female) : (DateTime?)null;

        /// <summary>
        /// Works out the year's totals (P14_*) from the starting figures and the finalised payslips.
        /// </summary>
        public void CalculateP14Values()
        {
            List<Payslip> closed = Payslips.Where(e => !e.IsOpen).ToList();
            P14_Ssp = StartingCumulativeStatutorySickPay + closed.Sum(e => e.StatutorySickPay);
            P14_Smp = StartingCumulativeStatutoryMaternityPay + closed.Sum(e => e.StatutoryMaternityPay);
            P14_Spp = StartingCumulativeStatutoryPaternityPay + closed.Sum(e => e.StatutoryPaternityPay);
            P14_Sap = StartingCumulativeStatutoryAdoptionPay + closed.Sum(e => e.StatutoryAdoptionPay);
            P14_Shpp = StartingCumulativeStatutorySharedParentalPay + closed.Sum(e => e.StatutorySharedParentalPay);
            P14_Spbp = StartingCumulativeStatutoryParentalBereavementPay + closed.Sum(e => e.StatutoryParentalBereavementPayPayments.Sum(f => f.Amount));
            P14_Sncp = StartingCumulativeStatutoryNeonatalCarePay + closed.Sum(e => e.StatutoryNeonatalCarePayPayments.Sum(f => f.Amount));
            P14_TaxablePay = StartingCumulativeTaxablePay + closed.Sum(e => e.TaxablePay);
            P14_Tax = StartingCumulativeTax + closed.Sum(e => e.Tax);
            P14_TotalNICs = StartingNationalInsuranceTableSummaries.Sum(e => e.TotalNIContribution) + closed.Sum(e => e.EmployeeNIContribution + e.EmployerNIContribution);
            P14_StudentLoan = StartingCumulativeStudentLoanDeduction + closed.Sum(e => e.StudentLoanDeduction);
            P14_PostgraduateLoan = StartingCumulativePostgraduateLoanDeduction + closed.Sum(e => e.PostgraduateLoanDeduction);
        }

        /// <summary>
        /// The year's National Insurance by table letter: the starting figures and those of the
        /// finalised payslips (each under its table).
        /// </summary>
        public IEnumerable<PayslipNationalInsuranceTableSummary> GetNationalInsuranceTableSummaries()
        {
            var starting = StartingNationalInsuranceTableSummaries.Select(e => new PayslipNationalInsuranceTableSummary
            {
                NationalInsuranceTable = e.NationalInsuranceTable, EarningsToLel = e.EarningsToLel, EarningsFromLelToPt = e.EarningsFromLelToPt, EarningsFromPtToUel = e.EarningsFromPtToUel,
                EmployeeContribution = e.EmployeeNIContribution, EmployerContribution = e.TotalNIContribution - e.EmployeeNIContribution
            });
            var paid = Payslips.Where(e => !e.IsOpen).Select(e => new PayslipNationalInsuranceTableSummary
            {
                NationalInsuranceTable = e.NationalInsuranceTable, EarningsToLel = e.EarningsToLel, EarningsFromLelToPt = e.EarningsFromLelToPt, EarningsFromPtToUel = e.EarningsFromPtToUel,
                EmployeeContribution = e.EmployeeNIContribution, EmployerContribution = e.EmployerNIContribution
            });
            return starting.Concat(paid).GroupBy(e => e.NationalInsuranceTable).OrderBy(e => e.Key.ToString())
                .Select(e => new PayslipNationalInsuranceTableSummary
                {
                    NationalInsuranceTable = e.Key, EarningsToLel = e.Sum(f => f.EarningsToLel), EarningsFromLelToPt = e.Sum(f => f.EarningsFromLelToPt), EarningsFromPtToUel = e.Sum(f => f.EarningsFromPtToUel),
                    EmployeeContribution = e.Sum(f => f.EmployeeContribution), EmployerContribution = e.Sum(f => f.EmployerContribution)
                }).ToList();
        }

        /// <summary>
        /// A start date can not be set or changed once a payslip is finalised: the starting details
        /// go in the first FPS.
        /// </summary>
        public bool IsStartDateInvalid()
        {
            return IsChanged("StartDate") && Payslips.Any(e => !e.IsOpen);
        }

        /// <summary>
        /// A leave date can not be set in (or before) a pay period already finalised.
        /// </summary>
        public bool IsLeaveDateInvalid()
        {
            Payslip lastClosed = GetMostRecentlyClosedPayslip();
            return IsChanged("LeaveDate") && LeaveDate.HasValue && lastClosed != null && LeaveDate.Value <= lastClosed.Period.EndDate;
        }

        /// <summary>
        /// After the starter or leaver details are edited: the leaver flag follows the leave date,
        /// and the open payslip is marked changed, so that it is worked out again with them.
        /// </summary>
        public void OnEdit()
        {
            IsLeaver = LeaveDate.HasValue;
            Payslip openPayslip = GetOpenPayslip();
            if (openPayslip != null && openPayslip.EntityState == EntityState.Unchanged)
            {
                Context.ObjectStateManager.GetObjectStateEntry(openPayslip).SetModified();
            }
        }

        private bool IsChanged(string propertyName)
        {
            return Context != null && Context.ObjectStateManager.TryGetObjectStateEntry(this, out ObjectStateEntry entry) && entry.State == EntityState.Modified
                && !Equals(entry.OriginalValues[propertyName], entry.CurrentValues[propertyName]);
        }
    }
}
