using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The subcontractor's payslip as a payment to the subcontractor: its net pay, or the amount the
    /// user set for a credit transfer, and the notes and coins its cash payment takes.
    /// </summary>
    public partial class SubcontractorPayslip : IBankPayment
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal OverridingPaymentAmount
        {
            get
            {
                return _OverridingPaymentAmount;
            }
            set
            {
                if (_OverridingPaymentAmount != value)
                {
                    ReportPropertyChanging("OverridingPaymentAmount");
                    _OverridingPaymentAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OverridingPaymentAmount");
                }
            }
        }
        private decimal _OverridingPaymentAmount;

        private CashRequirement _cashRequirement;

        public IBankPayee Payee => Subcontractor;

        public decimal PaymentAmount => NetPay;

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
