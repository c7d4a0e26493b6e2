using System;
using System.Linq;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// The payslip figures as the payroll submission (PSR) reports them, the insurable-employment
    /// test behind insurable weeks, and the annual leave figures to date.
    /// </summary>
    public partial class Payslip
    {
        /// <summary>
        /// Gross pay as the submission reports it: gross pay with the deductions taken before any
        /// liability added back, plus notional pay (the figure CheckIfPsrCorrectionIsDue compares
        /// with). Auto-enrolment contributions are a percentage of this figure too.
        /// </summary>
        public decimal GrossPayForPsr => GrossPay + SumOfBeforeLiabilityDeductions + NotionalPay;

        /// <summary>
        /// Every pension amount the submission reports for this payslip: employer and employee RBS
        /// (with the CWPS and NECI pension amounts), PRSA and PEPP contributions, and employee RAC
        /// contributions (employer RAC contributions are not reported).
        /// </summary>
        public decimal TotalPensionForPsr =>
            PensionSchemeDeductions.Where(e => e.PensionScheme.PensionSchemeType != PensionSchemeType.Rac).Sum(e => e.EmployerContributionAmount)
            + PensionSchemeDeductions.Sum(e => e.TotalEmployeeContributionAmount)
            + CwpsEmployerPensionBenefit + CwpsEmployeePensionBenefit + NeciEmployerPension + NeciEmployeePension;

        /// <summary>
        /// True once the payslip has been sent in a submission that Revenue accepted.
        /// </summary>
        public bool HasValidAssociation => PsrAssociations.Any(e => e.DateSent.HasValue && e.DateAccepted.HasValue);

        /// <summary>
        /// Whether the employment is insured under Irish PRSI in this period: an employee covered by
        /// another country's social insurance (an A1 portable document or a certificate of coverage)
        /// has no insurable weeks here, as the submission reports such a payslip PRSI exempt.
        /// </summary>
        private bool IsInsurable()
        {
            return PrsiStatus == PrsiStatus.Ordinary;
        }

        /// <summary>
        /// A hook run at the end of Calculate for lump-sum handling; no part of this model defines it.
        /// </summary>
        partial void DetectSingleLumpSum();

        /// <summary>
        /// Sets the annual leave taken, booked and remaining, in days and hours, from the start of the
        /// employee's leave year to the end of this payslip's period: taken is the annual leave days
        /// up to the period end, booked those after it in the same leave year, and remaining the
        /// entitlement to date (with any carried-over and adjusted leave) less both.
        /// </summary>
        public void CalculateAnnualLeaveToDate()
        {
            var leaveYearStartDate = Employee.GetLeaveYearStartDate(Period.EndDate < Employee.GetLeaveYearStartDate(Period.EndDate.Year) ? Period.EndDate.Year - 1 : Period.EndDate.Year);
            var leaveYearEndDate = leaveYearStartDate.AddYears(1).AddDays(-1);
            var annualLeaveDays = Employee.Days.Where(e => e.LeaveType == LeaveType.AnnualLeave && e.Date >= leaveYearStartDate && e.Date <= leaveYearEndDate).ToList();
            decimal taken = annualLeaveDays.Count(e => e.Date <= Period.EndDate);
            decimal booked = annualLeaveDays.Count(e => e.Date > Period.EndDate);
            var hoursInDay = Employee.NumberOfHoursInDay;

            decimal entitlementDays;
            decimal entitlementHours;
            switch (Employee.AnnualLeaveEntitlementCalculationMethod)
            {
                case AnnualLeaveEntitlementCalculationMethod.NumberOfDaysPerMonth:
                    var months = (Period.EndDate.Year - leaveYearStartDate.Year) * 12 + Period.EndDate.Month - leaveYearStartDate.Month + 1;
                    entitlementDays = Employee.NumberOfAnnualLeaveDaysInMonth * Math.Max(0, Math.Min(12, months));
                    entitlementHours = entitlementDays * hoursInDay;
                    break;
                case AnnualLeaveEntitlementCalculationMethod.EightPercentOfHoursWorked:
                case AnnualLeaveEntitlementCalculationMethod.EightPercentOfHoursWorkedByHour:
                    var hoursWorked = Employee.Payslips.Where(e => e.Period.EndDate >= leaveYearStartDate && e.Period.EndDate <= Period.EndDate).Sum(e => e.TotalHoursWorked);
                    entitlementHours = hoursWorked * (Employee.OverridingAnnualLeaveHoursRatio ?? 0.08m);
                    entitlementDays = hoursInDay != 0m ? entitlementHours / hoursInDay : 0m;
                    break;
                default:
                    entitlementDays = Employee.NumberOfAnnualLeaveDaysInYear;
                    entitlementHours = entitlementDays * hoursInDay;
                    break;
            }

            entitlementDays += Employee.NumberOfAnnualLeaveDaysFromPreviousYear + (Employee.IsAnnualLeaveAdjusted ? Employee.NumberOfAnnualLeaveDaysAdjustment : 0m);
            entitlementHours += Employee.NumberOfAnnualLeaveHoursFromPreviousYear + (Employee.IsAnnualLeaveAdjusted ? Employee.NumberOfAnnualLeaveHoursAdjustment : 0m);

            NumberOfDaysAnnualLeaveTaken = taken;
            NumberOfDaysAnnualLeaveBooked = booked;
            NumberOfDaysAnnualLeaveRemaining = Math.Round(entitlementDays - taken - booked, 2);
            NumberOfHoursAnnualLeaveTaken = taken * hoursInDay;
            NumberOfHoursAnnualLeaveBooked = booked * hoursInDay;
            NumberOfHoursAnnualLeaveRemaining = Math.Round(entitlementHours - (taken + booked) * hoursInDay, 2);
        }
    }
}
