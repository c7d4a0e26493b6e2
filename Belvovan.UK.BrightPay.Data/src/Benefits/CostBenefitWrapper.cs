namespace Belvovan.UK.BrightPay.Data.Benefits
{
    /// <summary>
    /// A benefit whose cash equivalent is its cost (or value) less what the employee made good or
    /// had tax deducted on, as the P11D's cost/contribution/cash-equivalent sections print it.
    /// </summary>
    public abstract class CostBenefitWrapper : BenefitWrapper
    {
        private string _description;
        private decimal? _value;
        private decimal? _employeeContribution;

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

        /// <summary>
        /// The cost to the employer or market value, in pounds sterling.
        /// </summary>
        public decimal? Value
        {
            get
            {
                return _value;
            }
            set
            {
                if (_value == value)
                {
                    return;
                }
                OnPropertyChanging("Value");
                OnPropertyChanging("CashEquivalent");
                SetPropertyValue("Value", _value = value);
                OnPropertyChanged("Value");
                OnPropertyChanged("CashEquivalent");
            }
        }

        /// <summary>
        /// The amount made good by the employee or from which tax was deducted.
        /// </summary>
        public decimal? EmployeeContribution
        {
            get
            {
                return _employeeContribution;
            }
            set
            {
                if (_employeeContribution == value)
                {
                    return;
                }
                OnPropertyChanging("EmployeeContribution");
                OnPropertyChanging("CashEquivalent");
                SetPropertyValue("EmployeeContribution", _employeeContribution = value);
                OnPropertyChanged("EmployeeContribution");
                OnPropertyChanged("CashEquivalent");
            }
        }

        /// <summary>
        /// Value less the employee's contribution, never below zero; null until a value is entered.
        /// </summary>
        public decimal? CashEquivalent
        {
            get
            {
                if (!_value.HasValue)
                {
                    return null;
                }
                decimal cashEquivalent = _value.Value - (_employeeContribution ?? 0m);
                return cashEquivalent > 0m ? cashEquivalent : 0m;
            }
        }

        public override bool IsPayrollable => true;

        public override decimal GetCashEquivalent()
        {
            return CashEquivalent ?? 0m;
        }

        /// <summary>
        /// Loads the stored details into the fields without raising change events.
        /// </summary>
        protected CostBenefitWrapper(Benefit benefit) : base(benefit)
        {
            _description = GetPropertyStringValue("Description");
            _value = GetPropertyDecimalValue("Value");
            _employeeContribution = GetPropertyDecimalValue("EmployeeContribution");
        }
    }
}
