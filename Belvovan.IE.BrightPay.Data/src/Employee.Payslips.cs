using System;
using System.Linq;
using System.Reflection;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Keeping the employee's payslips in step with the employment dates and working days, and the
    /// checks on start and leave dates once payslips are finalised.
    /// </summary>
    public partial class Employee
    {
        /// <summary>
        /// Makes the payslips match the employment: an open payslip whose period lies wholly
        /// outside the employment, or is not of the employee's current period type (the type, or
        /// for a year split between types the first part not yet finalised to its end), is deleted,
        /// and when the employee has no open payslip one is
        /// opened in the next period of that period type after the last finalised one,
        /// provided the employee is employed in it, with the settings of the previous payslip (or, for
        /// a first payslip, the employee's settings and departments). Calculates the open payslip
        /// afterwards.
        /// </summary>
        public void AssertPayslips()
        {
            if (Context == null || Context.IsImporting)
            {
                return;
            }

            var periodType = PeriodType ?? PeriodTypeAssociations.OrderBy(e => e.Order)
                .FirstOrDefault(e => !Payslips.Any(f => !f.IsOpen && f.Period.Type == e.PeriodType && f.Period.Number == e.ToNumber))?.PeriodType;

            foreach (var payslip in Payslips.Where(e => e.IsOpen && (!IsEmployedIn(e.Period) || e.Period.Type != periodType)).ToList())
            {
                Context.DeleteObject(payslip);
            }

            var openPayslip = GetOpenPayslip();
            if (openPayslip == null && periodType != null)
            {
                var lastClosedPayslip = GetMostRecentlyClosedPayslip();
                var period = periodType.Periods
                    .Where(e => (lastClosedPayslip == null || e.EndDate > lastClosedPayslip.Period.EndDate) && IsEmployedIn(e))
                    .OrderBy(e => e.EndDate).FirstOrDefault();
                if (period != null && (lastClosedPayslip == null || LeaveDate == null || LeaveDate > lastClosedPayslip.Period.EndDate))
                {
                    openPayslip = new Payslip { Employee = this, Period = period, IsOpen = true };
                    var previousPayslip = openPayslip.PreviousPayslip;
                    if (previousPayslip != null)
                    {
                        openPayslip.CopySettings(previousPayslip);
                    }
                    else
                    {
                        CopyPayslipSettingsTo(openPayslip);
                        openPayslip.CopyEmployeeDepartmentAssociations();
                    }
                }
            }

            openPayslip?.Calculate();
        }

        private bool IsEmployedIn(Period period)
        {
            return (StartDate == null || StartDate <= period.EndDate) && (LeaveDate == null || LeaveDate >= period.StartDate);
        }

        /// <summary>
        /// A first payslip takes the employee's settings: every property of IPayslipOrEmployee (and
        /// the interfaces it extends) with a setter is copied across.
        /// </summary>
        private void CopyPayslipSettingsTo(Payslip payslip)
        {
            foreach (var property in new[] { typeof(IPayslipOrEmployee) }.Concat(typeof(IPayslipOrEmployee).GetInterfaces()).SelectMany(e => e.GetProperties()).Where(e => e.CanRead && e.CanWrite))
            {
                property.SetValue(payslip, property.GetValue(this));
            }
        }

        /// <summary>
        /// Without a mid-year continuation there is nothing from earlier in the year, so every
        /// starting cumulative figure is cleared.
        /// </summary>
        private void FixStartingCumulativeValues()
        {
            foreach (var property in typeof(Employee).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                         .Where(e => e.Name.StartsWith("StartingCumulative") && e.CanWrite && (e.PropertyType == typeof(decimal) || e.PropertyType == typeof(int))))
            {
                property.SetValue(this, Convert.ChangeType(0, property.PropertyType));
            }
        }

        /// <summary>
        /// The working days counted by daily payments follow the working week, so they are counted
        /// again on the open payslip, which is then recalculated when isRecalculated.
        /// </summary>
        private void OnWorkingDaysChanged(bool isRecalculated)
        {
            var openPayslip = GetOpenPayslip();
            if (openPayslip == null)
            {
                return;
            }

            foreach (var dailyPayment in openPayslip.DailyPayments)
            {
                dailyPayment.CheckWorkingDays();
            }

            if (isRecalculated)
            {
                openPayslip.Calculate();
            }
        }

        /// <summary>
        /// A start date can not be set or changed once a payslip is finalised: the starting details
        /// go in the first submission.
        /// </summary>
        public bool IsStartDateInvalid(DateTime? startDate)
        {
            return startDate != StartDate && Payslips.Any(e => !e.IsOpen);
        }

        /// <summary>
        /// A leave date can not be set in (or before) a pay period already finalised.
        /// </summary>
        public bool IsLeaveDateInvalid(DateTime? leaveDate)
        {
            var lastClosedPayslip = GetMostRecentlyClosedPayslip();
            return leaveDate != LeaveDate && leaveDate != null && lastClosedPayslip != null && leaveDate <= lastClosedPayslip.Period.EndDate;
        }

        /// <summary>
        /// Removes the employee, with the payslips, from the context; an employee never added is
        /// only detached from its context.
        /// </summary>
        public void Delete()
        {
            if (Context == null || EntityState == System.Data.Entity.EntityState.Detached)
            {
                return;
            }

            foreach (var payslip in Payslips.ToList())
            {
                Context.DeleteObject(payslip);
            }

            Context.DeleteObject(this);
        }
    }
}
