using System;
using System.Data.Entity;
using System.Linq;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// One pay period of a period type: its dates, estimated pay date, neighbours, and whether a
    /// payroll submission (PSR) or pension contribution submission (AECS) of it awaits a response.
    /// </summary>
    public partial class Period : IEntityWithContext
    {
        public Entities Context { get; set; }

        private PeriodTotals _totals;

        /// <summary>
        /// The period's figures summed over its payslips, worked out when first read after a change.
        /// </summary>
        public PeriodTotals Totals
        {
            get
            {
                if (_totals == null)
                {
                    var payslips = Payslips.ToList();
                    _totals = new PeriodTotals
                    {
                        Count = payslips.Count,
                        GrossPay = payslips.Sum(e => e.GrossPay),
                        Paye = payslips.Sum(e => e.Paye),
                        Usc = payslips.Sum(e => e.Usc),
                        EmployeePrsi = payslips.Sum(e => e.EmployeePrsi),
                        EmployerPrsi = payslips.Sum(e => e.EmployerPrsi),
                        NetPay = payslips.Sum(e => e.NetPay),
                        Lpt = payslips.Sum(e => e.Lpt),
                        Pay = payslips.Sum(e => e.Pay),
                        CostToEmployer = payslips.Sum(e => e.CostToEmployer)
                    };
                }

                return _totals;
            }
        }

        /// <summary>
        /// A payslip of the period was worked out again, so the totals are read afresh.
        /// </summary>
        public void OnTotalsInvalidated()
        {
            _totals = null;
            OnPropertyChanged("Totals");
        }

        IPeriodType IPeriod.Type => Type;

        public bool IsFirst => !Type.Periods.Any(e => e.Number < Number);

        public bool IsLast => !Type.Periods.Any(e => e.Number > Number);

        public Period GetPreviousPeriod()
        {
            return Type.Periods.Where(e => e.Number < Number).OrderByDescending(e => e.Number).FirstOrDefault();
        }

        /// <summary>
        /// The pay date the period type's offset rule gives for the period end date.
        /// </summary>
        public DateTime GetEstimatedPayDate()
        {
            return Type.PayDateOffsetRule.GetPayDate(EndDate, Type.PayDateOffsetNumber);
        }

        /// <summary>
        /// True for a week-based period that reaches past week 52 of the year: week 53 weekly,
        /// fortnight 27 (weeks 53-54) or four-week period 14 (weeks 53-56).
        /// </summary>
        public bool IsWeek53()
        {
            return Type.PeriodTypeBasis == PeriodTypeBasis.Weekly && Number * Type.Length > 52;
        }

        /// <summary>
        /// The calculator's period type, by the fixed period type ids (as Employee's PeriodType).
        /// </summary>
        public Belvovan.IE.Workings.PeriodType PayrollPeriodType
        {
            get
            {
                switch (PeriodTypeId)
                {
                    case 1:
                        return Belvovan.IE.Workings.PeriodType.Week;
                    case 2:
                        return Belvovan.IE.Workings.PeriodType.Fortnight;
                    case 3:
                        return Belvovan.IE.Workings.PeriodType.FourWeek;
                    default:
                        return Belvovan.IE.Workings.PeriodType.Month;
                }
            }
        }

        /// <summary>
        /// The period waits while any of its payroll submissions is pending at Revenue.
        /// </summary>
        public void UpdateIsPsrWaitingForResponse()
        {
            IsPsrWaitingForResponse = Psrs.Any(e => e.EntityState != EntityState.Deleted && e.RosStatus == RosStatus.Pending);
        }

        /// <summary>
        /// The period waits while any of its pension contribution submissions has been sent and has
        /// no response yet.
        /// </summary>
        public void UpdateIsAecsWaitingForResponse()
        {
            IsAecsWaitingForResponse = Aecss.Any(e => e.EntityState != EntityState.Deleted && e.RequestDateTime.HasValue && !e.ResponseDateTime.HasValue);
        }
    }
}
