using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// What the four kinds of parenting leave share: the benefit weeks the department pays in (six paid
    /// days, Monday to Saturday, counted from the Monday on or before the leave start), the leave's days
    /// in the employee's calendar, and the payments it keeps on the open payslips it overlaps.
    /// </summary>
    internal static class ParentingLeaveUtilities
    {
        public static DateTime GetBenefitWeekStart(DateTime date)
        {
            return date.Date.AddDays(-(((int)date.DayOfWeek + 6) % 7));
        }

        public static bool IsRelevantTo(IParentingLeave leave, Payslip payslip)
        {
            return leave.StartDate <= payslip.Period.EndDate && leave.EndDate >= payslip.Period.StartDate;
        }

        public static IEnumerable<Day> GetDays(IParentingLeave leave)
        {
            return leave.Employee == null
                ? Enumerable.Empty<Day>()
                : leave.Employee.Days.Where(e => e.Date >= leave.StartDate && e.Date <= leave.EndDate);
        }

        /// <summary>
        /// Adds a payment to each open payslip the leave now overlaps and removes it from each open
        /// payslip it no longer overlaps, then recalculates the earliest of them.
        /// </summary>
        public static void OnChanged<TPayment>(IParentingLeave leave, Func<Payslip, TPayment> findPayment, Func<Payslip, TPayment> createPayment)
            where TPayment : class
        {
            if (leave.Employee == null)
            {
                return;
            }

            var payslips = leave.Employee.Payslips
                .Where(e => e.IsOpen && (leave.IsAppliedTo(e) || leave.IsRelevantTo(e)))
                .OrderBy(e => e.Period.EndDate)
                .ToList();

            if (!payslips.Any())
            {
                return;
            }

            foreach (var payslip in payslips)
            {
                var isRelevant = leave.IsRelevantTo(payslip);
                var payment = findPayment(payslip);

                var isCalculationDisabled = payslip.IsCalculationDisabled;
                if (!isCalculationDisabled)
                    payslip.IsCalculationDisabled = true;

                if (isRelevant && payment == null)
                {
                    createPayment(payslip);
                }
                else if (!isRelevant && payment != null)
                {
                    leave.Employee.Context.DeleteObject(payment);
                }

                if (!isCalculationDisabled)
                    payslip.IsCalculationDisabled = false;
            }

            payslips.First().Calculate(false, false, false);
        }
    }

    public partial class MaternityLeave
    {
        public string Type => "Maternity leave";

        public DateTime BenefitFirstPaymentDate => ParentingLeaveUtilities.GetBenefitWeekStart(StartDate);

        /// <summary>
        /// The start of the last benefit week within the benefit term.
        /// </summary>
        public DateTime BenefitLastPaymentDate => ParentingLeaveUtilities.GetBenefitWeekStart(DateTimeUtilities.Min(EndDate, StartDate.AddDays(181)));

        public IEnumerable<Day> Days => ParentingLeaveUtilities.GetDays(this);

        public bool IsRelevantTo(Payslip payslip) => ParentingLeaveUtilities.IsRelevantTo(this, payslip);

        public bool IsAppliedTo(Payslip payslip) => payslip.MaternityLeavePayments.Any(e => e.MaternityLeaveId == Id);

        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }

        public void OnChanged()
        {
            ParentingLeaveUtilities.OnChanged(this,
                payslip => payslip.MaternityLeavePayments.FirstOrDefault(e => e.MaternityLeaveId == Id),
                payslip => new MaternityLeavePayment { MaternityLeave = this, IsEmployerPayingBenefit = IsEmployerPayingBenefit, TopUp = TopUp, Payslip = payslip });
        }

        /// <summary>
        /// The payments are deleted before the leave, and its days stop counting as parenting leave.
        /// </summary>
        public void Delete()
        {
            foreach (var day in Days.ToList())
            {
                day.IsParentingLeave = false;
            }

            foreach (var payment in MaternityLeavePayments.ToList())
            {
                Employee.Context.DeleteObject(payment);
            }

            Employee.Context.DeleteObject(this);
        }
    }

    public partial class PaternityLeave
    {
        public string Type => "Paternity leave";

        public DateTime BenefitFirstPaymentDate => ParentingLeaveUtilities.GetBenefitWeekStart(StartDate);

        /// <summary>
        /// The start of the last benefit week within the benefit term.
        /// </summary>
        public DateTime BenefitLastPaymentDate => ParentingLeaveUtilities.GetBenefitWeekStart(DateTimeUtilities.Min(EndDate, StartDate.AddDays(13)));

        public IEnumerable<Day> Days => ParentingLeaveUtilities.GetDays(this);

        public bool IsRelevantTo(Payslip payslip) => ParentingLeaveUtilities.IsRelevantTo(this, payslip);

        public bool IsAppliedTo(Payslip payslip) => payslip.PaternityLeavePayments.Any(e => e.PaternityLeaveId == Id);

        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }

        public void OnChanged()
        {
            ParentingLeaveUtilities.OnChanged(this,
                payslip => payslip.PaternityLeavePayments.FirstOrDefault(e => e.PaternityLeaveId == Id),
                payslip => new PaternityLeavePayment { PaternityLeave = this, IsEmployerPayingBenefit = IsEmployerPayingBenefit, TopUp = TopUp, Payslip = payslip });
        }

        /// <summary>
        /// The payments are deleted before the leave, and its days stop counting as parenting leave.
        /// </summary>
        public void Delete()
        {
            foreach (var day in Days.ToList())
            {
                day.IsParentingLeave = false;
            }

            foreach (var payment in PaternityLeavePayments.ToList())
            {
                Employee.Context.DeleteObject(payment);
            }

            Employee.Context.DeleteObject(this);
        }
    }

    public partial class AdoptionLeave
    {
        public string Type => "Adoption leave";

        public DateTime BenefitFirstPaymentDate => ParentingLeaveUtilities.GetBenefitWeekStart(StartDate);

        /// <summary>
        /// The start of the last benefit week within the benefit term.
        /// </summary>
        public DateTime BenefitLastPaymentDate => ParentingLeaveUtilities.GetBenefitWeekStart(DateTimeUtilities.Min(EndDate, StartDate.AddDays(167)));

        public IEnumerable<Day> Days => ParentingLeaveUtilities.GetDays(this);

        public bool IsRelevantTo(Payslip payslip) => ParentingLeaveUtilities.IsRelevantTo(this, payslip);

        public bool IsAppliedTo(Payslip payslip) => payslip.AdoptionLeavePayments.Any(e => e.AdoptionLeaveId == Id);

        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }

        public void OnChanged()
        {
            ParentingLeaveUtilities.OnChanged(this,
                payslip => payslip.AdoptionLeavePayments.FirstOrDefault(e => e.AdoptionLeaveId == Id),
                payslip => new AdoptionLeavePayment { AdoptionLeave = this, IsEmployerPayingBenefit = IsEmployerPayingBenefit, TopUp = TopUp, Payslip = payslip });
        }

        /// <summary>
        /// The payments are deleted before the leave, and its days stop counting as parenting leave.
        /// </summary>
        public void Delete()
        {
            foreach (var day in Days.ToList())
            {
                day.IsParentingLeave = false;
            }

            foreach (var payment in AdoptionLeavePayments.ToList())
            {
                Employee.Context.DeleteObject(payment);
            }

            Employee.Context.DeleteObject(this);
        }
    }

    public partial class ParentsLeave
    {
        public string Type => "Parent’s leave";

        public DateTime BenefitFirstPaymentDate => ParentingLeaveUtilities.GetBenefitWeekStart(StartDate);

        /// <summary>
        /// The start of the last benefit week.
        /// </summary>
        public DateTime BenefitLastPaymentDate => ParentingLeaveUtilities.GetBenefitWeekStart(EndDate);

        public IEnumerable<Day> Days => ParentingLeaveUtilities.GetDays(this);

        public bool IsRelevantTo(Payslip payslip) => ParentingLeaveUtilities.IsRelevantTo(this, payslip);

        public bool IsAppliedTo(Payslip payslip) => payslip.ParentsLeavePayments.Any(e => e.ParentsLeaveId == Id);

        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }

        public void OnChanged()
        {
            ParentingLeaveUtilities.OnChanged(this,
                payslip => payslip.ParentsLeavePayments.FirstOrDefault(e => e.ParentsLeaveId == Id),
                payslip => new ParentsLeavePayment { ParentsLeave = this, IsEmployerPayingBenefit = IsEmployerPayingBenefit, TopUp = TopUp, Payslip = payslip });
        }

        /// <summary>
        /// The payments are deleted before the leave, and its days stop counting as parenting leave.
        /// </summary>
        public void Delete()
        {
            foreach (var day in Days.ToList())
            {
                day.IsParentingLeave = false;
            }

            foreach (var payment in ParentsLeavePayments.ToList())
            {
                Employee.Context.DeleteObject(payment);
            }

            Employee.Context.DeleteObject(this);
        }
    }
}
