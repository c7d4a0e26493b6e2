namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="ParentsLeave")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class ParentsLeave : EntityObject, IParentingLeave
    {
        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int64 _Id;
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 EmployeeId
        {
            get
            {
                return _EmployeeId;
            }
            set
            {
                if (_EmployeeId != value)
                {
                    OnEmployeeIdChanging(value);
                    ReportPropertyChanging("EmployeeId");
                    _EmployeeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeId");
                    OnEmployeeIdChanged();
                }
            }
        }
        private global::System.Int64 _EmployeeId;
        partial void OnEmployeeIdChanging(global::System.Int64 value);
        partial void OnEmployeeIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> BirthDate
        {
            get
            {
                return _BirthDate;
            }
            set
            {
                if (_BirthDate != value)
                {
                    OnBirthDateChanging(value);
                    ReportPropertyChanging("BirthDate");
                    _BirthDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BirthDate");
                    OnBirthDateChanged();
                }
            }
        }
        private Nullable<global::System.DateTime> _BirthDate;
        partial void OnBirthDateChanging(Nullable<global::System.DateTime> value);
        partial void OnBirthDateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Notes
        {
            get
            {
                return _Notes;
            }
            set
            {
                if (_Notes != value)
                {
                    OnNotesChanging(value);
                    ReportPropertyChanging("Notes");
                    _Notes = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Notes");
                    OnNotesChanged();
                }
            }
        }
        private global::System.String _Notes;
        partial void OnNotesChanging(global::System.String value);
        partial void OnNotesChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime StartDate
        {
            get
            {
                return _StartDate;
            }
            set
            {
                if (_StartDate != value)
                {
                    OnStartDateChanging(value);
                    ReportPropertyChanging("StartDate");
                    _StartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartDate");
                    OnStartDateChanged();
                }
            }
        }
        private global::System.DateTime _StartDate;
        partial void OnStartDateChanging(global::System.DateTime value);
        partial void OnStartDateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime EndDate
        {
            get
            {
                return _EndDate;
            }
            set
            {
                if (_EndDate != value)
                {
                    OnEndDateChanging(value);
                    ReportPropertyChanging("EndDate");
                    _EndDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EndDate");
                    OnEndDateChanged();
                }
            }
        }
        private global::System.DateTime _EndDate;
        partial void OnEndDateChanging(global::System.DateTime value);
        partial void OnEndDateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal BenefitAmount
        {
            get
            {
                return _BenefitAmount;
            }
            set
            {
                if (_BenefitAmount != value)
                {
                    OnBenefitAmountChanging(value);
                    ReportPropertyChanging("BenefitAmount");
                    _BenefitAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BenefitAmount");
                    OnBenefitAmountChanged();
                }
            }
        }
        private global::System.Decimal _BenefitAmount;
        partial void OnBenefitAmountChanging(global::System.Decimal value);
        partial void OnBenefitAmountChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsEmployerPayingBenefit
        {
            get
            {
                return _IsEmployerPayingBenefit;
            }
            set
            {
                if (_IsEmployerPayingBenefit != value)
                {
                    OnIsEmployerPayingBenefitChanging(value);
                    ReportPropertyChanging("IsEmployerPayingBenefit");
                    _IsEmployerPayingBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEmployerPayingBenefit");
                    OnIsEmployerPayingBenefitChanged();
                }
            }
        }
        private global::System.Boolean _IsEmployerPayingBenefit;
        partial void OnIsEmployerPayingBenefitChanging(global::System.Boolean value);
        partial void OnIsEmployerPayingBenefitChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public TopUpMethod TopUpMethod
        {
            get
            {
                return _TopUpMethod;
            }
            set
            {
                if (_TopUpMethod != value)
                {
                    OnTopUpMethodChanging(value);
                    ReportPropertyChanging("TopUpMethod");
                    _TopUpMethod = (TopUpMethod)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("TopUpMethod");
                    OnTopUpMethodChanged();
                }
            }
        }
        private TopUpMethod _TopUpMethod;
        partial void OnTopUpMethodChanging(TopUpMethod value);
        partial void OnTopUpMethodChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal TopUp
        {
            get
            {
                return _TopUp;
            }
            set
            {
                if (_TopUp != value)
                {
                    OnTopUpChanging(value);
                    ReportPropertyChanging("TopUp");
                    _TopUp = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TopUp");
                    OnTopUpChanged();
                }
            }
        }
        private global::System.Decimal _TopUp;
        partial void OnTopUpChanging(global::System.Decimal value);
        partial void OnTopUpChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeParentsLeave", "Employee")]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeParentsLeave", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeParentsLeave", "Employee").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeParentsLeave", "Employee");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeParentsLeave", "Employee", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "ParentsLeaveParentsLeavePayment", "ParentsLeavePayment")]
        public EntityCollection<ParentsLeavePayment> ParentsLeavePayments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ParentsLeavePayment>("BrightPayModel.ParentsLeaveParentsLeavePayment", "ParentsLeavePayment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ParentsLeavePayment>("BrightPayModel.ParentsLeaveParentsLeavePayment", "ParentsLeavePayment", value);
                }
            }
        }

        #endregion
    }
}
