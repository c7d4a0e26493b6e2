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

    }
}
