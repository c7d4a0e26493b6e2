using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A standard rate belongs to the employer (no employee or subcontractor) and can be chosen on any
    /// payslip; a custom rate belongs to one employee or subcontractor, or is made for one payment
    /// only.
    /// </summary>
    public partial class HourlyRate : IRate, IIsAvailableToPayees, IPayeeItem, IEntity
    {
        public HourlyRate()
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

        /// <summary>
        /// Whether a payment of the file is at this rate (a rate in use is not deleted).
        /// </summary>
        public bool IsInUse(Entities context)
        {
            long id = Id;
            return context.HourlyPayments.Any(e => e.HourlyRateId == id);
        }

        public void Delete(Entities context)
        {
            context.DeleteObject(this);
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
