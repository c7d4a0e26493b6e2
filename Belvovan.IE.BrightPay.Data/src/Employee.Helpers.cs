using System;
using System.Linq;
using System.Numerics;
using Belvovan.BrightPay.Cloud.Common;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.IE.Workings;
using Belvovan.Utilities;
using Belvovan.Utilities.Importing;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Employee.
    /// </summary>
    public partial class Employee
    {
        /// <summary>
        /// Gets the most recent period rate.
        /// </summary>
        /// <returns>The rate</returns>
        private Decimal GetMostRecentPeriodRate()
        {
            // With no closed payslip the stored PeriodRate is used, and null counts as zero;
            // otherwise the rate is the sum of that payslip's period payment amounts, so two
            // payments of 100.00 and 50.00 give 150.00.
            var lastPayslip = GetMostRecentlyClosedPayslip();

            // An empty PeriodPayments collection on the last payslip gives 0.00 rather than
            // falling back to PeriodRate.
            return lastPayslip == null ? PeriodRate ?? 0.00m : lastPayslip.PeriodPayments.Sum(e => e.Amount);
        }

        /// <summary>
        /// On saving payslip calculation trigger ppoerty names.
        /// </summary>
        private static readonly String[] OnSavingPayslipCalculationTriggerPropertyNames =
        {
            nameof(CalculationBasis),
            nameof(PayeStatus),
            nameof(UscStatus),
            nameof(PrsiStatus),
            nameof(PrsiType),
            nameof(AnnualLpt),
            nameof(AscCalculationMethod),
            nameof(PreviousEmploymentPayeablePay),
            nameof(PreviousEmploymentPaye),
            nameof(PreviousEmploymentUscablePay),
            nameof(PreviousEmploymentUsc),
            nameof(PreviousEmploymentAscablePay),
            nameof(PreviousEmploymentAsc),
            nameof(PreviousEmploymentEmergencyWeeks),
            nameof(PreviousEmploymentSspAllowedDays)
        };

        /// <summary>
        /// Explicit implementation so IEntity callers read the Entity Framework state of this
        /// object directly.
        /// </summary>
        System.Data.Entity.EntityState IEntity.EntityState => base.EntityState;

        /// <summary>
        /// Determines whether another employee has the same PPS number.
        /// </summary>
        /// <param name="other">The other employee.</param>
        /// <returns>True if the other employee is a different one with the same PPS number.</returns>
        private Boolean IsDuplicatePpsNumber(Employee other)
        {
            // The Guid check stops an employee from matching itself; both numbers go through
            // FixPpsNumber first and are compared ignoring case, so two numbers differing only in
            // letter case still count as a duplicate.
            return other.Guid != Guid && String.Equals(FixPpsNumber(other.PpsNumber), FixPpsNumber(PpsNumber), StringComparison.OrdinalIgnoreCase);
        }
    }
}
