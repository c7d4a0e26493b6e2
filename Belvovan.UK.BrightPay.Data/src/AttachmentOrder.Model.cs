using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// An attachment of earnings order on the employee, with the figures it starts the year with.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "AttachmentOrder")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class AttachmentOrder : EntityObject, IEntity
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long EmployeeId
        {
            get
            {
                return _EmployeeId;
            }
            set
            {
                if (_EmployeeId != value)
                {
                    ReportPropertyChanging("EmployeeId");
                    _EmployeeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeId");
                }
            }
        }
        private long _EmployeeId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public AttachmentOrderType Type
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
        private AttachmentOrderType _Type;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    ReportPropertyChanging("Description");
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                }
            }
        }
        private string _Description;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Reference
        {
            get
            {
                return _Reference;
            }
            set
            {
                if (_Reference != value)
                {
                    ReportPropertyChanging("Reference");
                    _Reference = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Reference");
                }
            }
        }
        private string _Reference;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? DateMade
        {
            get
            {
                return _DateMade;
            }
            set
            {
                if (_DateMade != value)
                {
                    ReportPropertyChanging("DateMade");
                    _DateMade = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateMade");
                }
            }
        }
        private DateTime? _DateMade;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? DateReceived
        {
            get
            {
                return _DateReceived;
            }
            set
            {
                if (_DateReceived != value)
                {
                    ReportPropertyChanging("DateReceived");
                    _DateReceived = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateReceived");
                }
            }
        }
        private DateTime? _DateReceived;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? StartDate
        {
            get
            {
                return _StartDate;
            }
            set
            {
                if (_StartDate != value)
                {
                    ReportPropertyChanging("StartDate");
                    _StartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartDate");
                }
            }
        }
        private DateTime? _StartDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? EndDate
        {
            get
            {
                return _EndDate;
            }
            set
            {
                if (_EndDate != value)
                {
                    ReportPropertyChanging("EndDate");
                    _EndDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EndDate");
                }
            }
        }
        private DateTime? _EndDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal TotalAmount
        {
            get
            {
                return _TotalAmount;
            }
            set
            {
                if (_TotalAmount != value)
                {
                    ReportPropertyChanging("TotalAmount");
                    _TotalAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TotalAmount");
                }
            }
        }
        private decimal _TotalAmount;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal CumulativeAmount
        {
            get
            {
                return _CumulativeAmount;
            }
            set
            {
                if (_CumulativeAmount != value)
                {
                    ReportPropertyChanging("CumulativeAmount");
                    _CumulativeAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CumulativeAmount");
                }
            }
        }
        private decimal _CumulativeAmount;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool StartingIsPriority
        {
            get
            {
                return _StartingIsPriority;
            }
            set
            {
                if (_StartingIsPriority != value)
                {
                    ReportPropertyChanging("StartingIsPriority");
                    _StartingIsPriority = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingIsPriority");
                }
            }
        }
        private bool _StartingIsPriority;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool StartingIsStandalone
        {
            get
            {
                return _StartingIsStandalone;
            }
            set
            {
                if (_StartingIsStandalone != value)
                {
                    ReportPropertyChanging("StartingIsStandalone");
                    _StartingIsStandalone = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingIsStandalone");
                }
            }
        }
        private bool _StartingIsStandalone;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool StartingIsFixedAmount
        {
            get
            {
                return _StartingIsFixedAmount;
            }
            set
            {
                if (_StartingIsFixedAmount != value)
                {
                    ReportPropertyChanging("StartingIsFixedAmount");
                    _StartingIsFixedAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingIsFixedAmount");
                }
            }
        }
        private bool _StartingIsFixedAmount;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal StartingPeriodAmount
        {
            get
            {
                return _StartingPeriodAmount;
            }
            set
            {
                if (_StartingPeriodAmount != value)
                {
                    ReportPropertyChanging("StartingPeriodAmount");
                    _StartingPeriodAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingPeriodAmount");
                }
            }
        }
        private decimal _StartingPeriodAmount;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal StartingDailyAmount
        {
            get
            {
                return _StartingDailyAmount;
            }
            set
            {
                if (_StartingDailyAmount != value)
                {
                    ReportPropertyChanging("StartingDailyAmount");
                    _StartingDailyAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingDailyAmount");
                }
            }
        }
        private decimal _StartingDailyAmount;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool StartingIsPercentageProtectedEarnings
        {
            get
            {
                return _StartingIsPercentageProtectedEarnings;
            }
            set
            {
                if (_StartingIsPercentageProtectedEarnings != value)
                {
                    ReportPropertyChanging("StartingIsPercentageProtectedEarnings");
                    _StartingIsPercentageProtectedEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingIsPercentageProtectedEarnings");
                }
            }
        }
        private bool _StartingIsPercentageProtectedEarnings;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal StartingProtectedEarnings
        {
            get
            {
                return _StartingProtectedEarnings;
            }
            set
            {
                if (_StartingProtectedEarnings != value)
                {
                    ReportPropertyChanging("StartingProtectedEarnings");
                    _StartingProtectedEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingProtectedEarnings");
                }
            }
        }
        private decimal _StartingProtectedEarnings;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool StartingIsLiableToAdminCharge
        {
            get
            {
                return _StartingIsLiableToAdminCharge;
            }
            set
            {
                if (_StartingIsLiableToAdminCharge != value)
                {
                    ReportPropertyChanging("StartingIsLiableToAdminCharge");
                    _StartingIsLiableToAdminCharge = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingIsLiableToAdminCharge");
                }
            }
        }
        private bool _StartingIsLiableToAdminCharge;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal StartingShortfall
        {
            get
            {
                return _StartingShortfall;
            }
            set
            {
                if (_StartingShortfall != value)
                {
                    ReportPropertyChanging("StartingShortfall");
                    _StartingShortfall = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingShortfall");
                }
            }
        }
        private decimal _StartingShortfall;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal StartingEarningsShortfall
        {
            get
            {
                return _StartingEarningsShortfall;
            }
            set
            {
                if (_StartingEarningsShortfall != value)
                {
                    ReportPropertyChanging("StartingEarningsShortfall");
                    _StartingEarningsShortfall = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingEarningsShortfall");
                }
            }
        }
        private decimal _StartingEarningsShortfall;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal StartingCumulativeAmount
        {
            get
            {
                return _StartingCumulativeAmount;
            }
            set
            {
                if (_StartingCumulativeAmount != value)
                {
                    ReportPropertyChanging("StartingCumulativeAmount");
                    _StartingCumulativeAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeAmount");
                }
            }
        }
        private decimal _StartingCumulativeAmount;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsComplete
        {
            get
            {
                return _IsComplete;
            }
            set
            {
                if (_IsComplete != value)
                {
                    ReportPropertyChanging("IsComplete");
                    _IsComplete = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsComplete");
                }
            }
        }
        private bool _IsComplete;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsTotalAmountApplicable
        {
            get
            {
                return _IsTotalAmountApplicable;
            }
            set
            {
                if (_IsTotalAmountApplicable != value)
                {
                    ReportPropertyChanging("IsTotalAmountApplicable");
                    _IsTotalAmountApplicable = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsTotalAmountApplicable");
                }
            }
        }
        private bool _IsTotalAmountApplicable;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Notes
        {
            get
            {
                return _Notes;
            }
            set
            {
                if (_Notes != value)
                {
                    ReportPropertyChanging("Notes");
                    _Notes = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Notes");
                }
            }
        }
        private string _Notes;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeAttachmentOrder", "Employee")]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeAttachmentOrder", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeAttachmentOrder", "Employee").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeAttachmentOrder", "Employee");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeAttachmentOrder", "Employee", value);
                }
            }
        }

        #endregion
    }
}
