using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Employee
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsSecondationApplicable
        {
            get
            {
                return _IsSecondationApplicable;
            }
            set
            {
                if (_IsSecondationApplicable != value)
                {
                    ReportPropertyChanging("IsSecondationApplicable");
                    _IsSecondationApplicable = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSecondationApplicable");
                }
            }
        }
        private bool _IsSecondationApplicable;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsEpm6Scheme
        {
            get
            {
                return _IsEpm6Scheme;
            }
            set
            {
                if (_IsEpm6Scheme != value)
                {
                    ReportPropertyChanging("IsEpm6Scheme");
                    _IsEpm6Scheme = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEpm6Scheme");
                }
            }
        }
        private bool _IsEpm6Scheme;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsEeaCitizen
        {
            get
            {
                return _IsEeaCitizen;
            }
            set
            {
                if (_IsEeaCitizen != value)
                {
                    ReportPropertyChanging("IsEeaCitizen");
                    _IsEeaCitizen = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEeaCitizen");
                }
            }
        }
        private bool _IsEeaCitizen;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public SecondedStatus SecondedStatus
        {
            get
            {
                return _SecondedStatus;
            }
            set
            {
                if (_SecondedStatus != value)
                {
                    ReportPropertyChanging("SecondedStatus");
                    _SecondedStatus = value;
                    ReportPropertyChanged("SecondedStatus");
                }
            }
        }
        private SecondedStatus _SecondedStatus;
    }
}
