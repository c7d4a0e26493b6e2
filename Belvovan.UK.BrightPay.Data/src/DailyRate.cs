namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A standard rate belongs to the employer (no employee or subcontractor) and can be chosen on any
    /// payslip; a custom rate belongs to one employee or subcontractor, or is made for one payment
    /// only.
    /// </summary>
    public partial class DailyRate : IRate, IIsAvailableToPayees, IPayeeItem, IEntity
    {
        public DailyRate()
        {
            _Guid = System.Guid.NewGuid().ToString();
        }

        public bool IsStandard => !EmployeeId.HasValue && !SubcontractorId.HasValue;

        /// <summary>
        /// A rate of one employee or subcontractor, or a one-off rate the rate dialog marks custom:
        /// a payment takes its figures as its own custom rate.
        /// </summary>
        public bool IsCustom
        {
            get { return _isCustom || !IsStandard; }
            set { _isCustom = value; }
        }

        private bool _isCustom;

        public override string ToString()
        {
            return Description;
        }
    }
}
