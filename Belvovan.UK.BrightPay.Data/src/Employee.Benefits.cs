using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using Belvovan.Utilities;
using Belvovan.UK.Workings;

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

        /// <summary>
        /// Whether the employee was a director at some time in the tax year, as the P11D asks.
        /// </summary>
        public bool ActualIsDirectorDuringYear => IsDirectorDuringYear || (ActualDirectorStartDate.HasValue && ActualDirectorStartDate.Value < Constants.StartOfFollowingPayrollCalendar);

        public string GenderName => GenderId == 0 ? null : Gender.GetDescription();

        /// <summary>
        /// The department the employee was last paid under (the most weighted of the latest
        /// payslip that names one), else the employee's primary department.
        /// </summary>
        public string GetMostRecentPrimaryDepartmentName()
        {
            Payslip payslip = Payslips.Where(e => e.DepartmentAssociations.Any()).OrderByDescending(e => e.Period.EndDate).FirstOrDefault();
            return payslip != null
                ? payslip.DepartmentAssociations.OrderByDescending(e => e.Weighting).First().Department?.Name
                : DepartmentAssociations.FirstOrDefault(e => e.IsPrimary)?.Department?.Name;
        }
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
