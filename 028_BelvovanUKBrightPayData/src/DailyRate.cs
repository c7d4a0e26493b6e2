namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A standard rate belongs to the employer (no employee or subcontractor) and can be chosen on any
    /// payslip; a custom rate belongs to one employee or subcontractor.
    /// </summary>
    public partial class DailyRate : IRate, IIsAvailableToPayees, IPayeeItem, IEntity
    {
        public DailyRate()
        {
            _Guid = System.Guid.NewGuid().ToString();
        }

        public bool IsStandard => !EmployeeId.HasValue && !SubcontractorId.HasValue;

        public bool IsCustom => !IsStandard;

        public override string ToString()
        {
            return Description;
        }
    }
}
