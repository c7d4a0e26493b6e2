using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class SubcontractorPayslip : IStatement, IEntityWithDepartmentAssociations
    {
        public event EventHandler<ItemEventArgs<IDepartmentAssociation>> DepartmentAssociationAdded;

        public event EventHandler<ItemEventArgs<IDepartmentAssociation>> DepartmentAssociationRemoved;

        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;

        /// <summary>
        /// The highest order of the payslip's items of the given type (0 without any), so a new item
        /// goes after them.
        /// </summary>
        public int GetItemsMaxOrder(Type type)
        {
            return ISubcontractorPayslipItems.Where(e => type.IsInstanceOfType(e)).Select(e => e.Order).DefaultIfEmpty(0).Max();
        }

        /// <summary>
        /// The CIS deduction rate of the subcontractor's verified status: gross 0%, net 20%,
        /// unmatched (and not verified) 30%.
        /// </summary>
        private decimal CisDeductionRate
        {
            get
            {
                switch (Subcontractor.TaxPaymentStatus)
                {
                    case SubcontractorTaxPaymentStatus.Gross:
                        return 0m;
                    case SubcontractorTaxPaymentStatus.Net:
                        return 0.2m;
                    default:
                        return 0.3m;
                }
            }
        }

        /// <summary>
        /// Works out the payslip: the basic pay from its payments, gross pay with the additions, the
        /// CIS deduction on the pay less materials (and less deductions taken before it), and the net
        /// pay with the VAT and after every deduction. Nothing is worked out while calculation is
        /// held off.
        /// </summary>
        public void Calculate()
        {
            if (IsCalculationDisabled)
            {
                return;
            }

            BasicPay = PeriodPayments.Sum(e => e.Amount) + HourlyPayments.Sum(e => e.Amount) + DailyPayments.Sum(e => e.Amount) + PiecePayments.Sum(e => e.Amount);
            List<Addition> additions = Additions.ToList();
            List<Deduction> deductions = Deductions.ToList();

            GrossPayForPercentageAdditions = BasicPay;
            GrossPay = BasicPay + additions.Sum(e => e.Amount);
            CisDeductablePay = Math.Max(0m, BasicPay + additions.Where(e => e.IsCisDeductionDeducted).Sum(e => e.Amount) - CostOfMaterials - deductions.Where(e => e.IsDeductedBeforeCisDeduction).Sum(e => e.Amount));
            CisDeduction = Math.Floor(CisDeductablePay * CisDeductionRate * 100m) / 100m;
            NetPay = GrossPay + Vat - CisDeduction - deductions.Sum(e => e.Amount);
            OnCalculated();
        }
    }
}
