/*
 * Wraps a Benefit record as a business travel allowance. Its value and employee contribution are
 * kept both in fields and in the benefit's named decimal properties. Each setter raises change
 * notifications for itself and for CashEquivalent, because that figure is recomputed from both
 * fields on every read. New allowances are created for an employee with a zero contribution, while
 * existing ones are rebuilt by reading the stored properties back.
 */
using System;
using System.Linq;

namespace Belvovan.UK.BrightPay.Data.Benefits
{
    public class BusinessTravelAllowance : BenefitWrapper
    {
        #region Properties

        private decimal? _value;

        /// <summary>
        /// Gets or sets the value of the benefit, in pounds sterling.
        /// </summary>
        public decimal? Value
        {
            get { return _value; }
            set
            {
                // Setting the same value returns early, so no change events fire and the stored
                // property is not rewritten.
                if (_value == value)
                    return;

                OnPropertyChanging("Value");
                OnPropertyChanging("CashEquivalent");

                _value = value;

                // Keeps the benefit's stored property in step with the field, since the public
                // constructor reads it back.
                SetPropertyValue("Value", value);

                OnPropertyChanged("Value");
                OnPropertyChanged("CashEquivalent");
            }
        }

        private decimal? _employeeContribution;

        /// <summary>
        /// Gets or sets the employee contribution for the benefit, in pounds sterling.
        /// </summary>
        public decimal? EmployeeContribution
        {
            get { return _employeeContribution; }
            set
            {
                if (_employeeContribution == value)
                    return;

                OnPropertyChanging("EmployeeContribution");
                OnPropertyChanging("CashEquivalent");

                _employeeContribution = value;

                SetPropertyValue("EmployeeContribution", value);

                OnPropertyChanged("EmployeeContribution");
                OnPropertyChanged("CashEquivalent");
            }
        }

        /// <summary>
        /// Gets the cash equivalent value of the benefit, calculated by deducting the employee contribution from the value of the benefit, in pounds sterling.
        /// </summary>
        public decimal? CashEquivalent
        {
            get
            {
                var value = Value;
                var employeeContribution = EmployeeContribution;

                // A missing value or contribution yields null. A value of 120 with a contribution
                // of 20 gives 100, and a contribution above the value gives a negative figure.
                if (value == null || employeeContribution == null)
                    return null;

                return value.Value - employeeContribution.Value;
            }
        }

        public override bool IsPayrollable => true;

        public override decimal GetCashEquivalent()
        {
            // A null cash equivalent is reported as zero.
            return CashEquivalent ?? 0m;
        }


        #endregion

        #region Constructors
        internal BusinessTravelAllowance(Employee employee)
            : base(new Benefit { Type = BenefitType.BusinessTravelAllowance, TaxAccountingMethod = employee.Context.Employer.BenefitTaxAccountingMethod })
        {
            AddDecimalProperty("Value");
            AddDecimalProperty("EmployeeContribution", 0);
            // Set on the field directly so it matches the registered default without raising
            // change events.
            _employeeContribution = 0;
            Employee = employee;
        }

        public BusinessTravelAllowance(Benefit benefit)
            : base(benefit)
        {
            _value = GetPropertyDecimalValue("Value");
            _employeeContribution = GetPropertyDecimalValue("EmployeeContribution");
        }
        #endregion
    }
}
