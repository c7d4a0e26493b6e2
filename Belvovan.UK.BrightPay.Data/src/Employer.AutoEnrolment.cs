using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Employer
    {
        // Whether the employer has no auto enrolment duties (the staging date screens clear it once a date is found).

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool AeIsExempt
        {
            get
            {
                return _AeIsExempt;
            }
            set
            {
                if (_AeIsExempt != value)
                {
                    ReportPropertyChanging("AeIsExempt");
                    _AeIsExempt = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeIsExempt");
                }
            }
        }
        private bool _AeIsExempt;

        /// <summary>
        /// Whether the employer paid only one employee in the dates, a director: such a company has no auto enrolment
        /// duties.
        /// </summary>
        public bool IsSingleDirectorCompany(Entities entities, System.DateTime startDate, System.DateTime endDate)
        {
            if (entities == null)
            {
                return false;
            }

            var employees = System.Linq.Enumerable.ToList(System.Linq.Queryable.Distinct(System.Linq.Queryable.Select(System.Linq.Queryable.Where(entities.Payslips, e => e.Period.EndDate >= startDate && e.Period.StartDate <= endDate), e => e.Employee)));
            return employees.Count == 1 && employees[0].IsDirectorDuringYear;
        }

        /// <summary>
        /// A new employer's duties start with its first worker: it is ready to be assessed once a payslip is made.
        /// </summary>
        public bool AeIsNewbornReadyForAssessment(Entities entities)
        {
            return System.Linq.Queryable.Any(entities.Payslips);
        }
    }
}
