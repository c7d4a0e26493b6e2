using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class SickLeave
    {
        /// <summary>
        /// Whether the sickness is related to coronavirus, so its SSP can be claimed back.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsCoronavirusRelated
        {
            get
            {
                return _IsCoronavirusRelated;
            }
            set
            {
                if (_IsCoronavirusRelated != value)
                {
                    ReportPropertyChanging("IsCoronavirusRelated");
                    _IsCoronavirusRelated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsCoronavirusRelated");
                }
            }
        }
        private bool _IsCoronavirusRelated;

        /// <summary>
        /// The days of the leave, from its start to its end (or, while open, the given last day).
        /// </summary>
        internal IEnumerable<DateTime> GetDays(DateTime lastDay)
        {
            for (DateTime day = StartDate.Date; day <= (EndDate ?? lastDay).Date; day = day.AddDays(1))
            {
                yield return day;
            }
        }
    }

    public partial class StatutorySickPayPayment
    {
        /// <summary>
        /// The part of the payment the coronavirus SSP rebate scheme pays back: the payment is shared
        /// over the sick days of its pay period, and the days of coronavirus sickness inside the
        /// scheme's periods count, up to the first 14 such days of the employee's.
        /// </summary>
        public decimal GetCssprsClaimableAmount()
        {
            Period period = Payslip?.Period;
            if (period == null || Amount == 0m)
            {
                return 0m;
            }

            List<SickLeave> leaves = Payslip.Employee.SickLeaves.OrderBy(e => e.StartDate).ToList();
            List<DateTime> sickDays = leaves.SelectMany(e => e.GetDays(period.EndDate)).Where(e => e >= period.StartDate && e <= period.EndDate).Distinct().ToList();
            if (sickDays.Count == 0)
            {
                return 0m;
            }

            // The coronavirus days the scheme covers, in order; those before this period use up the
            // 14 first. E.g. 10 covered days before and 7 in a period of 7 sick days: 4 of 7 count.
            List<DateTime> coveredDays = leaves.Where(e => e.IsCoronavirusRelated).SelectMany(e => e.GetDays(period.EndDate))
                .Where(e => Constants.Cssprs.SchemePeriods.Any(f => e >= f[0] && e <= f[1])).Distinct().OrderBy(e => e).ToList();
            int daysBefore = coveredDays.Count(e => e < period.StartDate);
            int daysIn = coveredDays.Count(e => e >= period.StartDate && e <= period.EndDate);
            int claimableDays = Math.Max(0, Math.Min(daysIn, Constants.Cssprs.MaximumDays - daysBefore));
            return (Amount * claimableDays / sickDays.Count).RoundToNearestPenny();
        }
    }
}
