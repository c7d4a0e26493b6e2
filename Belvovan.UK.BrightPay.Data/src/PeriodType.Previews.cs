using System.Collections.Generic;
using System.Linq;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Setting up a pay frequency's periods from its schedule: the periods it gives for the tax
    /// year, as the set-up previews them, and applying it to the pay frequency.
    /// </summary>
    public partial class PeriodType
    {
        /// <summary>
        /// Each period the schedule gives that starts within the tax year, with its dates and pay
        /// date; a period paid in the following tax year is not included (GetOrCreatePeriod makes
        /// none), so it has no pay date.
        /// </summary>
        public List<PeriodPreview> GetPeriodPreviews()
        {
            var previews = new List<PeriodPreview>();
            for (int number = 1; GetPeriodEndDate(number - 1).AddDays(1) < Constants.StartOfFollowingPayrollCalendar; number++)
            {
                var preview = new PeriodPreview { Number = number, StartDate = GetPeriodEndDate(number - 1).AddDays(1), EndDate = GetPeriodEndDate(number), PayDate = PayDateOffsetRule.GetPayDate(GetPeriodEndDate(number), PayDateOffsetNumber) };
                if (preview.PayDate >= Constants.StartOfFollowingPayrollCalendar)
                {
                    preview.PayDate = null;
                }

                previews.Add(preview);
            }

            return previews;
        }

        /// <summary>
        /// Sets the periods up by the schedule: each period with no finalised payslip ends where the
        /// schedule ends its number and starts the day after the period before it, and a pay
        /// frequency with no periods gets its first, with a payslip opened for each employee paid in
        /// it who has none yet (OpenFirstPayslips). Returns the first period.
        /// </summary>
        public Period ApplySchedule()
        {
            bool isNew = !Periods.Any();
            foreach (Period period in Periods.OrderBy(e => e.Number).Where(e => e.Payslips.All(p => p.IsOpen)).ToList())
            {
                period.StartDate = (Periods.FirstOrDefault(e => e.Number == period.Number - 1)?.EndDate ?? GetPeriodEndDate(period.Number - 1)).AddDays(1);
                period.EndDate = GetPeriodEndDate(period.Number);
            }

            Period first = GetOrCreatePeriod(1);
            if (isNew && first != null)
            {
                first.OpenFirstPayslips();
            }

            return first;
        }
    }

    public partial class Period
    {
        /// <summary>
        /// Opens a payslip of this period for each employee of its pay frequency paid in it who has
        /// none yet (a new starter), as the employee's tax and insurance settings stand. Returns
        /// how many were opened.
        /// </summary>
        public int OpenFirstPayslips()
        {
            List<Employee> starters = Type.Employees.Where(e => !e.Payslips.Any() && IsRelevantToEmployee(e)).ToList();
            foreach (Employee employee in starters)
            {
                var payslip = new Payslip { Employee = employee, Period = this, IsOpen = true, TaxCode = employee.TaxCode, IsPeriodOneBasis = employee.IsPeriodOneBasis, HourlyRate = employee.HourlyRate, DailyRate = employee.DailyRate };
                foreach (var property in typeof(IPayslipOrEmployee).GetProperties().Where(e => e.CanWrite))
                {
                    property.SetValue(payslip, property.GetValue(employee));
                }
            }

            return starters.Count;
        }
    }
}
