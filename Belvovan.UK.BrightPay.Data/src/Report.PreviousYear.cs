using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Report
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public ReportType Type
        {
            get
            {
                return _Type;
            }
            set
            {
                if (_Type != value)
                {
                    ReportPropertyChanging("Type");
                    _Type = value;
                    ReportPropertyChanged("Type");
                }
            }
        }
        private ReportType _Type;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? PeriodTypeId
        {
            get
            {
                return _PeriodTypeId;
            }
            set
            {
                if (_PeriodTypeId != value)
                {
                    ReportPropertyChanging("PeriodTypeId");
                    _PeriodTypeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodTypeId");
                }
            }
        }
        private long? _PeriodTypeId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public TaxPeriodTypeId? TaxPeriodTypeId
        {
            get
            {
                return _TaxPeriodTypeId;
            }
            set
            {
                if (_TaxPeriodTypeId != value)
                {
                    ReportPropertyChanging("TaxPeriodTypeId");
                    _TaxPeriodTypeId = value;
                    ReportPropertyChanged("TaxPeriodTypeId");
                }
            }
        }
        private TaxPeriodTypeId? _TaxPeriodTypeId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool ShowDepartments
        {
            get
            {
                return _ShowDepartments;
            }
            set
            {
                if (_ShowDepartments != value)
                {
                    ReportPropertyChanging("ShowDepartments");
                    _ShowDepartments = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ShowDepartments");
                }
            }
        }
        private bool _ShowDepartments;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool ShowIndividualResultsForEachPeriod
        {
            get
            {
                return _ShowIndividualResultsForEachPeriod;
            }
            set
            {
                if (_ShowIndividualResultsForEachPeriod != value)
                {
                    ReportPropertyChanging("ShowIndividualResultsForEachPeriod");
                    _ShowIndividualResultsForEachPeriod = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ShowIndividualResultsForEachPeriod");
                }
            }
        }
        private bool _ShowIndividualResultsForEachPeriod;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool ShowAggregateResults
        {
            get
            {
                return _ShowAggregateResults;
            }
            set
            {
                if (_ShowAggregateResults != value)
                {
                    ReportPropertyChanging("ShowAggregateResults");
                    _ShowAggregateResults = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ShowAggregateResults");
                }
            }
        }
        private bool _ShowAggregateResults;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool ShowSumResultsForEachPeriod
        {
            get
            {
                return _ShowSumResultsForEachPeriod;
            }
            set
            {
                if (_ShowSumResultsForEachPeriod != value)
                {
                    ReportPropertyChanging("ShowSumResultsForEachPeriod");
                    _ShowSumResultsForEachPeriod = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ShowSumResultsForEachPeriod");
                }
            }
        }
        private bool _ShowSumResultsForEachPeriod;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool ShowAverageResultsForEachPeriod
        {
            get
            {
                return _ShowAverageResultsForEachPeriod;
            }
            set
            {
                if (_ShowAverageResultsForEachPeriod != value)
                {
                    ReportPropertyChanging("ShowAverageResultsForEachPeriod");
                    _ShowAverageResultsForEachPeriod = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ShowAverageResultsForEachPeriod");
                }
            }
        }
        private bool _ShowAverageResultsForEachPeriod;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool ShowMinimumResultsForEachPeriod
        {
            get
            {
                return _ShowMinimumResultsForEachPeriod;
            }
            set
            {
                if (_ShowMinimumResultsForEachPeriod != value)
                {
                    ReportPropertyChanging("ShowMinimumResultsForEachPeriod");
                    _ShowMinimumResultsForEachPeriod = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ShowMinimumResultsForEachPeriod");
                }
            }
        }
        private bool _ShowMinimumResultsForEachPeriod;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool ShowMaximumResultsForEachPeriod
        {
            get
            {
                return _ShowMaximumResultsForEachPeriod;
            }
            set
            {
                if (_ShowMaximumResultsForEachPeriod != value)
                {
                    ReportPropertyChanging("ShowMaximumResultsForEachPeriod");
                    _ShowMaximumResultsForEachPeriod = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ShowMaximumResultsForEachPeriod");
                }
            }
        }
        private bool _ShowMaximumResultsForEachPeriod;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool ShowSumResultsForAllPeriods
        {
            get
            {
                return _ShowSumResultsForAllPeriods;
            }
            set
            {
                if (_ShowSumResultsForAllPeriods != value)
                {
                    ReportPropertyChanging("ShowSumResultsForAllPeriods");
                    _ShowSumResultsForAllPeriods = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ShowSumResultsForAllPeriods");
                }
            }
        }
        private bool _ShowSumResultsForAllPeriods;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsIgnoreZeroPayslips
        {
            get
            {
                return _IsIgnoreZeroPayslips;
            }
            set
            {
                if (_IsIgnoreZeroPayslips != value)
                {
                    ReportPropertyChanging("IsIgnoreZeroPayslips");
                    _IsIgnoreZeroPayslips = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsIgnoreZeroPayslips");
                }
            }
        }
        private bool _IsIgnoreZeroPayslips;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsRollUpPrePay
        {
            get
            {
                return _IsRollUpPrePay;
            }
            set
            {
                if (_IsRollUpPrePay != value)
                {
                    ReportPropertyChanging("IsRollUpPrePay");
                    _IsRollUpPrePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsRollUpPrePay");
                }
            }
        }
        private bool _IsRollUpPrePay;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsSaved
        {
            get
            {
                return _IsSaved;
            }
            set
            {
                if (_IsSaved != value)
                {
                    ReportPropertyChanging("IsSaved");
                    _IsSaved = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSaved");
                }
            }
        }
        private bool _IsSaved;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsFavourite
        {
            get
            {
                return _IsFavourite;
            }
            set
            {
                if (_IsFavourite != value)
                {
                    ReportPropertyChanging("IsFavourite");
                    _IsFavourite = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsFavourite");
                }
            }
        }
        private bool _IsFavourite;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool CloudIsVisible
        {
            get
            {
                return _CloudIsVisible;
            }
            set
            {
                if (_CloudIsVisible != value)
                {
                    ReportPropertyChanging("CloudIsVisible");
                    _CloudIsVisible = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CloudIsVisible");
                }
            }
        }
        private bool _CloudIsVisible;
    }
}
