using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Employee
    {
        /// <summary>
        /// Whether the employee's P11D is held back from the year's P11D(b) declaration.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsP11DWithheld
        {
            get
            {
                return _IsP11DWithheld;
            }
            set
            {
                if (_IsP11DWithheld != value)
                {
                    ReportPropertyChanging("IsP11DWithheld");
                    _IsP11DWithheld = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsP11DWithheld");
                }
            }
        }
        private bool _IsP11DWithheld;
    }

    public partial class Benefit
    {
        private static readonly BenefitType[] Class1ATypes =
        {
            BenefitType.AssetsTransferred, BenefitType.Accommodation, BenefitType.Car, BenefitType.Van, BenefitType.Loan, BenefitType.Medical,
            BenefitType.QualifyingRelocationExpenses, BenefitType.Services, BenefitType.AssetsAtEmployeeDisposal, BenefitType.OtherItemsClass1A
        };

        /// <summary>
        /// Whether the employer pays Class 1A National Insurance on the benefit (the P11D's
        /// brown boxes), whether it is taxed through the payroll or on the P11D.
        /// </summary>
        public bool IsClass1ANicable => Class1ATypes.Contains(Type);
    }
}
