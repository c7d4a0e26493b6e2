using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Subcontractor
    {
        /// <summary>
        /// The subcontractor's latest closed payslip (its departments as they were paid), else the
        /// subcontractor itself.
        /// </summary>
        public IEntityWithDepartmentAssociations GetLastClosedPayslipOrSubcontractor()
        {
            return (IEntityWithDepartmentAssociations)GetLastClosedPayslip() ?? this;
        }
    }

    /// <summary>
    /// A subcontractor without a payslip in a tax period, listed beside the payslips of the period:
    /// it has no figures, and CreatePayslip makes its payslip.
    /// </summary>
    public class SubcontractorPayslipDelegate : ISubcontractorPayslipDelegate
    {
        public SubcontractorPayslipDelegate(Subcontractor subcontractor, TaxPeriod taxPeriod)
        {
            Subcontractor = subcontractor;
            TaxPeriod = taxPeriod;
        }

        public Subcontractor Subcontractor { get; }

        public TaxPeriod TaxPeriod { get; }

        public decimal GrossPay => decimal.Zero;

        public decimal CostOfMaterials => decimal.Zero;

        public decimal Vat => decimal.Zero;

        public decimal CisDeductablePay => decimal.Zero;

        public decimal CisDeduction => decimal.Zero;

        public decimal NetPay => decimal.Zero;

        public bool IsOpen => true;

        public SubcontractorPayslip CreatePayslip()
        {
            return Subcontractor.CreatePayslip(TaxPeriod);
        }

        public override string ToString()
        {
            return Subcontractor.ToString();
        }
    }

    public partial class Period
    {
        /// <summary>
        /// A short code of the period's type: W, 2W, 4W for weekly bases, M, 3M for monthly ones.
        /// </summary>
        public string GetCode()
        {
            string code = Type.Basis == PeriodTypeBasis.Weekly ? "W" : "M";
            return Type.Length > 1 ? Type.Length + code : code;
        }
    }

    public partial class Entities
    {
        /// <summary>
        /// The tax week or tax month of the payroll year holding the date, or null.
        /// </summary>
        public static TaxPeriod GetTaxPeriod(TaxPeriodTypeId taxPeriodTypeId, System.DateTime date)
        {
            if (taxPeriodTypeId == TaxPeriodTypeId.Week)
            {
                return TaxWeeks.FirstOrDefault(e => e.StartDate <= date && e.EndDate >= date);
            }

            return taxPeriodTypeId == TaxPeriodTypeId.Month ? TaxMonths.FirstOrDefault(e => e.StartDate <= date && e.EndDate >= date) : null;
        }
    }
}
