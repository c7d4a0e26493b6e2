using System.Collections.Generic;
using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    public abstract partial class TaxPeriod
    {
        /// <summary>
        /// The payslips of the period, one for each subcontractor paid in it: the subcontractor's
        /// payslip where it has one, else (for a subcontractor paid in all its tax periods, or in a
        /// range that holds this one) a delegate standing for the payslip not made yet.
        /// Subcontractors paid in irregular tax periods are paid only where a payslip was made.
        /// </summary>
        public IEnumerable<ISubcontractorPayslipDelegate> GetSubcontractorPayslipDelegates(Entities context)
        {
            TaxPeriodTypeId typeId = Type.Id;
            foreach (Subcontractor subcontractor in context.Subcontractors.Where(e => e.TaxPeriodTypeId == typeId).ToList().OrderBy(e => e.FullName))
            {
                SubcontractorPayslip payslip = subcontractor.GetPayslip(this);
                if (payslip != null)
                {
                    yield return payslip;
                }
                else if (subcontractor.PaymentScheduleType == SubcontractorPaymentScheduleType.AllTaxPeriods
                    || (subcontractor.PaymentScheduleType == SubcontractorPaymentScheduleType.RangeOfTaxPeriods && Number >= subcontractor.FromTaxPeriodNumber && Number <= subcontractor.ToTaxPeriodNumber))
                {
                    yield return new SubcontractorPayslipDelegate(subcontractor, this);
                }
            }
        }

        /// <summary>
        /// Whether every subcontractor paid in the period has a finalised payslip for it (and there
        /// is at least one).
        /// </summary>
        public bool IsAllSubcontractorPayslipsFinalised(Entities context)
        {
            List<ISubcontractorPayslipDelegate> payslips = GetSubcontractorPayslipDelegates(context).ToList();
            return payslips.Count > 0 && payslips.All(e => !e.IsOpen);
        }

        /// <summary>
        /// Finalises the given open payslips of the period (making those not made yet): each is
        /// worked out, paid on the pay date and closed.
        /// </summary>
        public void CloseSubcontractorPayslips(IEnumerable<ISubcontractorPayslipDelegate> payslips, System.DateTime payDate)
        {
            foreach (ISubcontractorPayslipDelegate item in payslips.Where(e => e.IsOpen).ToList())
            {
                SubcontractorPayslip payslip = item as SubcontractorPayslip ?? ((SubcontractorPayslipDelegate) item).CreatePayslip();
                payslip.Calculate();
                payslip.PayDate = payDate;
                payslip.IsOpen = false;
            }
        }
    }

    /// <summary>
    /// Which items of a subcontractor payslip Zeroise sets to nothing, and which of those it
    /// removes instead.
    /// </summary>
    public class ZeroiseSubcontractorPayslipSettings
    {
        public bool IsPeriodPayZeroised { get; set; }
        public bool IsPeriodPayRemoved { get; set; }
        public bool IsDailyPayZeroised { get; set; }
        public bool IsDailyPayRemoved { get; set; }
        public bool IsHourlyPayZeroised { get; set; }
        public bool IsHourlyPayRemoved { get; set; }
        public bool IsPiecePayZeroised { get; set; }
        public bool IsPiecePayRemoved { get; set; }
        public bool IsAdditionsZeroised { get; set; }
        public bool IsAdditionsRemoved { get; set; }
        public bool IsDeductionsZeroised { get; set; }
        public bool IsDeductionsRemoved { get; set; }
        public bool IsCostOfMaterialsZeroised { get; set; }

        /// <summary>
        /// Whether anything is chosen to be zeroised.
        /// </summary>
        public bool HasEffect()
        {
            return IsPeriodPayZeroised || IsDailyPayZeroised || IsHourlyPayZeroised || IsPiecePayZeroised || IsAdditionsZeroised || IsDeductionsZeroised || IsCostOfMaterialsZeroised;
        }
    }

    public partial class SubcontractorPayslip
    {
        /// <summary>
        /// Sets the chosen items of the payslip to nothing, or removes them where the settings say
        /// so, then works the payslip out again.
        /// </summary>
        public void Zeroise(ZeroiseSubcontractorPayslipSettings settings)
        {
            IsCalculationDisabled = true;
            Zeroise(PeriodPayments, settings.IsPeriodPayZeroised, settings.IsPeriodPayRemoved, e => e.Amount = decimal.Zero);
            Zeroise(DailyPayments, settings.IsDailyPayZeroised, settings.IsDailyPayRemoved, e => { e.Days = decimal.Zero; e.Calculate(); });
            Zeroise(HourlyPayments, settings.IsHourlyPayZeroised, settings.IsHourlyPayRemoved, e => { e.Hours = decimal.Zero; e.Calculate(); });
            Zeroise(PiecePayments, settings.IsPiecePayZeroised, settings.IsPiecePayRemoved, e => { e.Units = decimal.Zero; e.Amount = decimal.Zero; });
            Zeroise(Additions, settings.IsAdditionsZeroised, settings.IsAdditionsRemoved, e => e.Amount = decimal.Zero);
            Zeroise(Deductions, settings.IsDeductionsZeroised, settings.IsDeductionsRemoved, e => e.Amount = decimal.Zero);
            if (settings.IsCostOfMaterialsZeroised)
            {
                CostOfMaterials = decimal.Zero;
            }

            IsCalculationDisabled = false;
            Calculate();
        }

        private void Zeroise<T>(IEnumerable<T> items, bool isZeroised, bool isRemoved, System.Action<T> zeroise) where T : class
        {
            if (!isZeroised)
            {
                return;
            }

            foreach (T item in items.ToList())
            {
                if (isRemoved)
                {
                    (item as IStatementItemWithDepartmentAssociations)?.DeleteDepartmentAssociations(Context);
                    Context.DeleteObject(item);
                }
                else
                {
                    zeroise(item);
                }
            }
        }
    }
}
