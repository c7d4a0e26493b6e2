using System;
using System.Collections.Generic;
using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A tax week or tax month of the payroll year (CIS payments and returns run on these).
    /// EndDate is inclusive: the last day in the period.
    /// </summary>
    public abstract partial class TaxPeriod : IPeriod
    {
        public TaxPeriodType Type { get; protected set; }
        public int Number { get; protected set; }
        public DateTime StartDate { get; protected set; }
        public DateTime EndDate { get; protected set; }

        IPeriodType IPeriod.Type => Type;

        /// <summary>
        /// Whether closed subcontractor payslips, weekly or monthly, fall in the period.
        /// </summary>
        public bool HasClosedSubcontractorPayslipsOfAnyPeriodType(Entities context)
        {
            DateTime startDate = StartDate;
            DateTime endDate = EndDate;
            return context.SubcontractorPayslips.Any(e => !e.IsOpen && e.TaxPeriodEndDate >= startDate && e.TaxPeriodEndDate <= endDate);
        }

        /// <summary>
        /// The closed subcontractor payslips of this tax period (of its type: week or month).
        /// </summary>
        public IEnumerable<SubcontractorPayslip> GetClosedSubcontractorPayslips(Entities context)
        {
            TaxPeriodTypeId typeId = Type.Id;
            int number = Number;
            return context.SubcontractorPayslips.Where(e => !e.IsOpen && e.TaxPeriodTypeId == typeId && e.TaxPeriodNumber == number).ToList();
        }

        public override string ToString()
        {
            return string.Format("{0} {1} ({2:d MMM} to {3:d MMM})", Type.Name, Number, StartDate, EndDate);
        }
    }

    /// <summary>
    /// Holds a tax period type's id and name.
    /// </summary>
    public class TaxPeriodType : IPeriodType
    {
        public TaxPeriodTypeId Id { get; set; }
        public string Name { get; set; }
    }

    public class TaxWeek : TaxPeriod
    {
        public TaxWeek(int number, DateTime startDate)
        {
            Type = new TaxPeriodType { Id = TaxPeriodTypeId.Week, Name = "Week" };
            Number = number;
            StartDate = startDate;
            EndDate = StartDate.AddDays(6);
        }
    }

    public class TaxMonth : TaxPeriod
    {
        public TaxMonth(int number, DateTime startDate)
        {
            Type = new TaxPeriodType { Id = TaxPeriodTypeId.Month, Name = "Month" };
            Number = number;
            StartDate = startDate;
            EndDate = StartDate.AddMonths(1).AddDays(-1);
        }
    }
}
