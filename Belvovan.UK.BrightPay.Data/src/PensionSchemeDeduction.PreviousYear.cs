using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class PensionSchemeDeduction
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public ContributionType EmployeeContributionType
        {
            get
            {
                return _EmployeeContributionType;
            }
            set
            {
                if (_EmployeeContributionType != value)
                {
                    ReportPropertyChanging("EmployeeContributionType");
                    _EmployeeContributionType = value;
                    ReportPropertyChanged("EmployeeContributionType");
                }
            }
        }
        private ContributionType _EmployeeContributionType;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public ContributionType EmployeeAdditionalVoluntaryContributionType
        {
            get
            {
                return _EmployeeAdditionalVoluntaryContributionType;
            }
            set
            {
                if (_EmployeeAdditionalVoluntaryContributionType != value)
                {
                    ReportPropertyChanging("EmployeeAdditionalVoluntaryContributionType");
                    _EmployeeAdditionalVoluntaryContributionType = value;
                    ReportPropertyChanged("EmployeeAdditionalVoluntaryContributionType");
                }
            }
        }
        private ContributionType _EmployeeAdditionalVoluntaryContributionType;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public ContributionType EmployerContributionType
        {
            get
            {
                return _EmployerContributionType;
            }
            set
            {
                if (_EmployerContributionType != value)
                {
                    ReportPropertyChanging("EmployerContributionType");
                    _EmployerContributionType = value;
                    ReportPropertyChanged("EmployerContributionType");
                }
            }
        }
        private ContributionType _EmployerContributionType;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public ContributionType EmployerAdditionalVoluntaryContributionType
        {
            get
            {
                return _EmployerAdditionalVoluntaryContributionType;
            }
            set
            {
                if (_EmployerAdditionalVoluntaryContributionType != value)
                {
                    ReportPropertyChanging("EmployerAdditionalVoluntaryContributionType");
                    _EmployerAdditionalVoluntaryContributionType = value;
                    ReportPropertyChanged("EmployerAdditionalVoluntaryContributionType");
                }
            }
        }
        private ContributionType _EmployerAdditionalVoluntaryContributionType;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployeeContribution
        {
            get
            {
                return _EmployeeContribution;
            }
            set
            {
                if (_EmployeeContribution != value)
                {
                    ReportPropertyChanging("EmployeeContribution");
                    _EmployeeContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeContribution");
                }
            }
        }
        private decimal _EmployeeContribution;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployeeAdditionalVoluntaryContribution
        {
            get
            {
                return _EmployeeAdditionalVoluntaryContribution;
            }
            set
            {
                if (_EmployeeAdditionalVoluntaryContribution != value)
                {
                    ReportPropertyChanging("EmployeeAdditionalVoluntaryContribution");
                    _EmployeeAdditionalVoluntaryContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeAdditionalVoluntaryContribution");
                }
            }
        }
        private decimal _EmployeeAdditionalVoluntaryContribution;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployerContribution
        {
            get
            {
                return _EmployerContribution;
            }
            set
            {
                if (_EmployerContribution != value)
                {
                    ReportPropertyChanging("EmployerContribution");
                    _EmployerContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerContribution");
                }
            }
        }
        private decimal _EmployerContribution;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployerAdditionalVoluntaryContribution
        {
            get
            {
                return _EmployerAdditionalVoluntaryContribution;
            }
            set
            {
                if (_EmployerAdditionalVoluntaryContribution != value)
                {
                    ReportPropertyChanging("EmployerAdditionalVoluntaryContribution");
                    _EmployerAdditionalVoluntaryContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerAdditionalVoluntaryContribution");
                }
            }
        }
        private decimal _EmployerAdditionalVoluntaryContribution;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public TaxReliefMethod TaxReliefMethod
        {
            get
            {
                return _TaxReliefMethod;
            }
            set
            {
                if (_TaxReliefMethod != value)
                {
                    ReportPropertyChanging("TaxReliefMethod");
                    _TaxReliefMethod = value;
                    ReportPropertyChanged("TaxReliefMethod");
                }
            }
        }
        private TaxReliefMethod _TaxReliefMethod;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAdditionalVoluntaryContributionEnabled
        {
            get
            {
                return _IsAdditionalVoluntaryContributionEnabled;
            }
            set
            {
                if (_IsAdditionalVoluntaryContributionEnabled != value)
                {
                    ReportPropertyChanging("IsAdditionalVoluntaryContributionEnabled");
                    _IsAdditionalVoluntaryContributionEnabled = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAdditionalVoluntaryContributionEnabled");
                }
            }
        }
        private bool _IsAdditionalVoluntaryContributionEnabled;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAdditionalVoluntaryContributionRepeated
        {
            get
            {
                return _IsAdditionalVoluntaryContributionRepeated;
            }
            set
            {
                if (_IsAdditionalVoluntaryContributionRepeated != value)
                {
                    ReportPropertyChanging("IsAdditionalVoluntaryContributionRepeated");
                    _IsAdditionalVoluntaryContributionRepeated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAdditionalVoluntaryContributionRepeated");
                }
            }
        }
        private bool _IsAdditionalVoluntaryContributionRepeated;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public RepetitionMethod? RepetitionMethod
        {
            get
            {
                return _RepetitionMethod;
            }
            set
            {
                if (_RepetitionMethod != value)
                {
                    ReportPropertyChanging("RepetitionMethod");
                    _RepetitionMethod = value;
                    ReportPropertyChanged("RepetitionMethod");
                }
            }
        }
        private RepetitionMethod? _RepetitionMethod;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? RepeatToDate
        {
            get
            {
                return _RepeatToDate;
            }
            set
            {
                if (_RepeatToDate != value)
                {
                    ReportPropertyChanging("RepeatToDate");
                    _RepeatToDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("RepeatToDate");
                }
            }
        }
        private DateTime? _RepeatToDate;
    }
}
