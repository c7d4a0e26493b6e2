namespace Belvovan.UK.BrightPay.Data.Benefits
{
    /// <summary>
    /// A benefit whose cash equivalent (the taxable amount or payment) is entered as worked out,
    /// as for vans: the setters only store the figure and raise events.
    /// </summary>
    public abstract class EnteredBenefitWrapper : BenefitWrapper
    {
        private string _description;
        private decimal? _cashEquivalent;

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description == value)
                {
                    return;
                }
                OnPropertyChanging("Description");
                SetPropertyValue("Description", _description = value);
                OnPropertyChanged("Description");
            }
        }

        public decimal? CashEquivalent
        {
            get
            {
                return _cashEquivalent;
            }
            set
            {
                if (_cashEquivalent == value)
                {
                    return;
                }
                OnPropertyChanging("CashEquivalent");
                SetPropertyValue("CashEquivalent", _cashEquivalent = value);
                OnPropertyChanged("CashEquivalent");
            }
        }

        public override bool IsPayrollable => true;

        public override decimal GetCashEquivalent()
        {
            return CashEquivalent ?? 0m;
        }

        protected EnteredBenefitWrapper(Benefit benefit) : base(benefit)
        {
            _description = GetPropertyStringValue("Description");
            _cashEquivalent = GetPropertyDecimalValue("CashEquivalent");
        }
    }
}
