namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The payslip as a payment: whether the employee left in its period, and the notes and coins
    /// its cash payment takes.
    /// </summary>
    public partial class Payslip
    {
        private CashRequirement _cashRequirement;

        /// <summary>
        /// The employee left in the payslip's period (a leaver's last payslip).
        /// </summary>
        public bool IsLeaver => Employee?.LeaveDate is System.DateTime leaveDate && Period != null && leaveDate >= Period.StartDate && leaveDate <= Period.EndDate;

        public CashRequirement CashRequirement => _cashRequirement ?? (_cashRequirement = Context.Employer.GetCashRequirement(PaymentAmount));

        public void InvalidateCashRequirement()
        {
            _cashRequirement = null;
            OnPropertyChanged(nameof(CashRequirement));
        }

        public void ZeroiseCashRequirement()
        {
            _cashRequirement = Context.Employer.GetCashRequirement(decimal.Zero);
            OnPropertyChanged(nameof(CashRequirement));
        }
    }
}
