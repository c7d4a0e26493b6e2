using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class AdditionType
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAvailableToEmployees
        {
            get
            {
                return _IsAvailableToEmployees;
            }
            set
            {
                if (_IsAvailableToEmployees != value)
                {
                    ReportPropertyChanging("IsAvailableToEmployees");
                    _IsAvailableToEmployees = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAvailableToEmployees");
                }
            }
        }
        private bool _IsAvailableToEmployees;
    }
}
