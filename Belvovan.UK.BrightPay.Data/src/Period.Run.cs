using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Running the payroll of a period: its pay date by the schedule, finalising (closing) its
    /// payslips and opening each employee's payslip of the next period, and working them out again.
    /// </summary>
    public partial class Period
    {
        /// <summary>
        /// How many of the period's payslips are finalised (kept up to date by ClosePayslips), so
        /// the report screens can offer the periods with results.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int NumberOfClosedPayslips
        {
            get
            {
                return _NumberOfClosedPayslips;
            }
            set
            {
                if (_NumberOfClosedPayslips != value)
                {
                    ReportPropertyChanging("NumberOfClosedPayslips");
                    _NumberOfClosedPayslips = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfClosedPayslips");
                }
            }
        }
        private int _NumberOfClosedPayslips;

        /// <summary>
        /// Raised as the payslips are finalised, with what is being done and how far it has got;
        /// a last activity without a message says it is over.
        /// </summary>
        public event EventHandler<ItemEventArgs<OperationActivity>> FinalisationActivity;

        public string EndDateDMMMM => EndDate.ToString("d MMMM");

        /// <summary>
        /// The pay date the schedule gives for the period: its pay date rule applied to its end date.
        /// </summary>
        public DateTime GetEstimatedPayDate()
        {
            return Type.PayDateOffsetRule.GetPayDate(EndDate, Type.PayDateOffsetNumber);
        }

        /// <summary>
        /// Whether the employee is paid in the period: paid at its frequency and employed in it.
        /// </summary>
        public bool IsRelevantToEmployee(Employee employee)
        {
            return employee.PeriodTypeId == PeriodTypeId && (employee.StartDate == null || employee.StartDate <= EndDate) && (employee.LeaveDate == null || employee.LeaveDate >= StartDate);
        }

        private readonly HashSet<Payslip> _unflaggedAePayslips = new HashSet<Payslip>();

        /// <summary>
        /// Whether the payslip carries an automatic enrolment duty (the employee must be enrolled or
        /// re-enrolled) that has not been acknowledged in this period.
        /// </summary>
        public bool IsAeFlagged(Payslip payslip)
        {
            return (payslip.AeStatus == AeStatus.MustEnrol || payslip.AeStatus == AeStatus.MustReenrol) && !_unflaggedAePayslips.Contains(payslip);
        }

        /// <summary>
        /// The user has acknowledged the automatic enrolment duties of the payslips, so they are not
        /// flagged again.
        /// </summary>
        public void UnflagAeNotifications(IEnumerable<Payslip> payslips)
        {
            _unflaggedAePayslips.UnionWith(payslips);
        }

        /// <summary>
        /// Finalises the given open payslips of the period: each is worked out (kept as it is when
        /// fast forwarded), paid on its own pay date or else the one given, and closed; then the
        /// employee's payslip of the next period is opened. With ResetSchedule, the payslips the
        /// employee had scheduled ahead are removed first.
        /// </summary>
        public void ClosePayslips(IEnumerable<Payslip> payslips, DateTime payDate, ClosePayslipsAction action)
        {
            List<Payslip> closing = payslips.Where(e => e.IsOpen && e.Period == this).ToList();
            Entities context = Entities.GetContext(this);
            for (int i = 0; i < closing.Count; i++)
            {
                Payslip payslip = closing[i];
                OnFinalisationActivity(string.Format("Finalising the payslip of {0}...", payslip.Employee.FullName), 100 * i / closing.Count);
                if (action != ClosePayslipsAction.FastForward)
                {
                    payslip.Calculate();
                }

                payslip.PayDate = payslip.LastUsedPayDate ?? payDate;
                payslip.IsOpen = false;

                if (action == ClosePayslipsAction.ResetSchedule)
                {
                    foreach (Payslip scheduled in payslip.Employee.Payslips.Where(e => e.IsScheduled && e.Period.EndDate > EndDate).ToList())
                    {
                        context.DeleteObject(scheduled);
                    }

                    context.OnEmployeePaymentScheduleChanged(payslip.Employee);
                }

                OpenNextPayslip(payslip);
            }

            NumberOfClosedPayslips = Payslips.Count(e => !e.IsOpen);
            OnFinalisationActivity(null, 100);
        }

        /// <summary>
        /// Opens the employee's payslip of the next period, where the employee has none open and is
        /// still employed in it: with the closed payslip's tax and insurance settings, its period
        /// payments and the additions and deductions that repeat into the next period.
        /// </summary>
        private void OpenNextPayslip(Payslip closed)
        {
            Employee employee = closed.Employee;
            Period next = Type.GetOrCreatePeriod(Number + 1);
            if (next == null || employee.Payslips.Any(e => e.IsOpen) || !next.IsRelevantToEmployee(employee) || employee.Payslips.Any(e => e.Period == next))
            {
                return;
            }

            Payslip payslip = new Payslip
            {
                Employee = employee,
                Period = next,
                IsOpen = true,
                TaxCode = closed.TaxCode,
                IsPeriodOneBasis = closed.IsPeriodOneBasis,
                HourlyRate = closed.HourlyRate,
                DailyRate = closed.DailyRate,
                MinimumWageProfile = closed.MinimumWageProfile
            };
            foreach (var property in typeof(IPayslipOrEmployee).GetProperties().Where(e => e.CanWrite))
            {
                property.SetValue(payslip, property.GetValue(closed));
            }

            foreach (PeriodPayment periodPayment in closed.PeriodPayments)
            {
                payslip.PeriodPayments.Add(new PeriodPayment { Amount = periodPayment.Amount, IsPayeDeducted = periodPayment.IsPayeDeducted, IsNationalInsuranceDeducted = periodPayment.IsNationalInsuranceDeducted, Order = periodPayment.Order });
            }

            foreach (IRepeatablePayslipItem item in closed.Additions.Cast<IRepeatablePayslipItem>().Concat(closed.Deductions).Where(e => e.RepetitionMethod == RepetitionMethod.RepeatUntilManuallyRemoved || (e.RepetitionMethod == RepetitionMethod.RepeatUntilDate && e.RepeatToDate >= next.StartDate)))
            {
                IRepeatablePayslipItem clone = item.Clone();
                if (clone is Addition addition)
                {
                    payslip.Additions.Add(addition);
                }
                else
                {
                    payslip.Deductions.Add((Deduction)clone);
                }
            }

            payslip.Calculate();
        }

        /// <summary>
        /// Works the given payslips out again, first setting whether they use the alternative
        /// cumulative calculation where that is given.
        /// </summary>
        public void RecalculatePayslips(IEnumerable<Payslip> payslips, bool? useAlternateCumulativeCalculation)
        {
            foreach (Payslip payslip in payslips.ToList())
            {
                if (useAlternateCumulativeCalculation.HasValue)
                {
                    payslip.UseAlternateCumulativeCalculation = useAlternateCumulativeCalculation.Value;
                }

                payslip.Calculate();
            }
        }

        /// <summary>
        /// What the attachment orders of the given payslips require to be paid over: for each
        /// deduction, the employee, the order (its type and reference), the amount and any shortfall.
        /// </summary>
        public DataSet GetAttachmentOrdersRequirementsSummary(IEnumerable<Payslip> payslips)
        {
            Entities context = Entities.GetContext(this);
            DataTable table = new DataTable("Attachment orders");
            table.Columns.Add("Employee", typeof(string));
            table.Columns.Add("Order", typeof(string));
            table.Columns.Add("Reference", typeof(string));
            table.Columns.Add("Amount", typeof(decimal)).ExtendedProperties["StringFormat"] = "N2";
            table.Columns.Add("Shortfall", typeof(decimal)).ExtendedProperties["StringFormat"] = "N2";
            foreach (Payslip payslip in payslips)
            {
                foreach (AttachmentOrderDeduction deduction in payslip.AttachmentOrderDeductions)
                {
                    AttachmentOrder order = context.AttachmentOrders.FirstOrDefault(e => e.Id == deduction.AttachmentOrderId);
                    table.Rows.Add(payslip.Employee.FullName, order?.Type.GetDescription(), order?.Reference, deduction.PeriodAmount, deduction.Shortfall);
                }
            }

            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(table);
            return dataSet;
        }

        private void OnFinalisationActivity(string message, int progressPercent)
        {
            FinalisationActivity?.Invoke(this, new ItemEventArgs<OperationActivity>(new OperationActivity(message, progressPercent)));
        }
    }

    public partial class Payslip
    {
        /// <summary>
        /// A payslip finalised before (up to a date past its period) can be finalised again as it
        /// stands, without working it out.
        /// </summary>
        public bool IsFastForwardable()
        {
            return PreviouslyFinalisedToDate != null && PreviouslyFinalisedToDate >= Period.EndDate;
        }
    }

    public partial class Employee
    {
        /// <summary>
        /// The employee's calendar days that fall in the period.
        /// </summary>
        public IEnumerable<Day> GetDays(Period period)
        {
            return Days.Where(e => e.Date >= period.StartDate && e.Date <= period.EndDate);
        }
    }
}
