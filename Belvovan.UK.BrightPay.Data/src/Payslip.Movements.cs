using System;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// How the payslip's main figures moved since the employee's previous payslip (MovementId), as
    /// the period summary marks them; null where there is no previous payslip.
    /// </summary>
    public partial class Payslip
    {
        public long? GrossPayMovementId => GetMovementId(e => e.GrossPay);

        public long? TaxMovementId => GetMovementId(e => e.Tax);

        public long? EmployeeNIContributionMovementId => GetMovementId(e => e.EmployeeNIContribution);

        public long? EmployerNIContributionMovementId => GetMovementId(e => e.EmployerNIContribution);

        public long? NetPayMovementId => GetMovementId(e => e.NetPay);

        public long? PayMovementId => GetMovementId(e => e.Pay);

        public long? CostToEmployerMovementId => GetMovementId(e => e.CostToEmployer);

        private long? GetMovementId(Func<Payslip, decimal> value)
        {
            Payslip previous = PreviousPayslip;
            if (previous == null)
            {
                return null;
            }

            int comparison = value(this).CompareTo(value(previous));
            return comparison > 0 ? MovementId.Up : comparison < 0 ? MovementId.Down : MovementId.NoChange;
        }
    }
}
