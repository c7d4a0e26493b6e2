using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class AttachmentOrderDeduction
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? AttachmentOrderId
        {
            get
            {
                return _AttachmentOrderId;
            }
            set
            {
                if (_AttachmentOrderId != value)
                {
                    ReportPropertyChanging("AttachmentOrderId");
                    _AttachmentOrderId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AttachmentOrderId");
                }
            }
        }
        private long? _AttachmentOrderId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsPriority
        {
            get
            {
                return _IsPriority;
            }
            set
            {
                if (_IsPriority != value)
                {
                    ReportPropertyChanging("IsPriority");
                    _IsPriority = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPriority");
                }
            }
        }
        private bool _IsPriority;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsStandalone
        {
            get
            {
                return _IsStandalone;
            }
            set
            {
                if (_IsStandalone != value)
                {
                    ReportPropertyChanging("IsStandalone");
                    _IsStandalone = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsStandalone");
                }
            }
        }
        private bool _IsStandalone;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsFixedAmount
        {
            get
            {
                return _IsFixedAmount;
            }
            set
            {
                if (_IsFixedAmount != value)
                {
                    ReportPropertyChanging("IsFixedAmount");
                    _IsFixedAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsFixedAmount");
                }
            }
        }
        private bool _IsFixedAmount;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsPercentageProtectedEarnings
        {
            get
            {
                return _IsPercentageProtectedEarnings;
            }
            set
            {
                if (_IsPercentageProtectedEarnings != value)
                {
                    ReportPropertyChanging("IsPercentageProtectedEarnings");
                    _IsPercentageProtectedEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPercentageProtectedEarnings");
                }
            }
        }
        private bool _IsPercentageProtectedEarnings;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsLiableToAdminCharge
        {
            get
            {
                return _IsLiableToAdminCharge;
            }
            set
            {
                if (_IsLiableToAdminCharge != value)
                {
                    ReportPropertyChanging("IsLiableToAdminCharge");
                    _IsLiableToAdminCharge = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsLiableToAdminCharge");
                }
            }
        }
        private bool _IsLiableToAdminCharge;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal PeriodAmount
        {
            get
            {
                return _PeriodAmount;
            }
            set
            {
                if (_PeriodAmount != value)
                {
                    ReportPropertyChanging("PeriodAmount");
                    _PeriodAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodAmount");
                }
            }
        }
        private decimal _PeriodAmount;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal DailyAmount
        {
            get
            {
                return _DailyAmount;
            }
            set
            {
                if (_DailyAmount != value)
                {
                    ReportPropertyChanging("DailyAmount");
                    _DailyAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DailyAmount");
                }
            }
        }
        private decimal _DailyAmount;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal ProtectedEarnings
        {
            get
            {
                return _ProtectedEarnings;
            }
            set
            {
                if (_ProtectedEarnings != value)
                {
                    ReportPropertyChanging("ProtectedEarnings");
                    _ProtectedEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ProtectedEarnings");
                }
            }
        }
        private decimal _ProtectedEarnings;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal Shortfall
        {
            get
            {
                return _Shortfall;
            }
            set
            {
                if (_Shortfall != value)
                {
                    ReportPropertyChanging("Shortfall");
                    _Shortfall = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Shortfall");
                }
            }
        }
        private decimal _Shortfall;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EarningsShortfall
        {
            get
            {
                return _EarningsShortfall;
            }
            set
            {
                if (_EarningsShortfall != value)
                {
                    ReportPropertyChanging("EarningsShortfall");
                    _EarningsShortfall = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EarningsShortfall");
                }
            }
        }
        private decimal _EarningsShortfall;
    }
}
