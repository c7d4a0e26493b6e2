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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="DailyPayment")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class DailyPayment : EntityObject, ISchedulablePayslipItem, IPayslipItemWithDepartmentAssociations, IImportablePayslipItem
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> PayslipId
        {
            get
            {
                return _PayslipId;
            }
            set
            {
                if (_PayslipId != value)
                {
                    OnPayslipIdChanging(value);
                    ReportPropertyChanging("PayslipId");
                    _PayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipId");
                    OnPayslipIdChanged();
                }
            }
        }
        private Nullable<global::System.Int64> _PayslipId;
        partial void OnPayslipIdChanging(Nullable<global::System.Int64> value);
        partial void OnPayslipIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> DailyRateId
        {
            get
            {
                return _DailyRateId;
            }
            set
            {
                if (_DailyRateId != value)
                {
                    OnDailyRateIdChanging(value);
                    ReportPropertyChanging("DailyRateId");
                    _DailyRateId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DailyRateId");
                    OnDailyRateIdChanged();
                }
            }
        }
        private Nullable<global::System.Int64> _DailyRateId;
        partial void OnDailyRateIdChanging(Nullable<global::System.Int64> value);
        partial void OnDailyRateIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 Order
        {
            get
            {
                return _Order;
            }
            set
            {
                if (_Order != value)
                {
                    OnOrderChanging(value);
                    ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                    OnOrderChanged();
                }
            }
        }
        private global::System.Int32 _Order;
        partial void OnOrderChanging(global::System.Int32 value);
        partial void OnOrderChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CustomDescription
        {
            get
            {
                return _CustomDescription;
            }
            set
            {
                if (_CustomDescription != value)
                {
                    OnCustomDescriptionChanging(value);
                    ReportPropertyChanging("CustomDescription");
                    _CustomDescription = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CustomDescription");
                    OnCustomDescriptionChanged();
                }
            }
        }
        private global::System.String _CustomDescription;
        partial void OnCustomDescriptionChanging(global::System.String value);
        partial void OnCustomDescriptionChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> CustomRate
        {
            get
            {
                return _CustomRate;
            }
            set
            {
                if (_CustomRate != value)
                {
                    OnCustomRateChanging(value);
                    ReportPropertyChanging("CustomRate");
                    _CustomRate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CustomRate");
                    OnCustomRateChanged();
                }
            }
        }
        private Nullable<global::System.Decimal> _CustomRate;
        partial void OnCustomRateChanging(Nullable<global::System.Decimal> value);
        partial void OnCustomRateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> CustomIsOvertime
        {
            get
            {
                return _CustomIsOvertime;
            }
            set
            {
                if (_CustomIsOvertime != value)
                {
                    OnCustomIsOvertimeChanging(value);
                    ReportPropertyChanging("CustomIsOvertime");
                    _CustomIsOvertime = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CustomIsOvertime");
                    OnCustomIsOvertimeChanged();
                }
            }
        }
        private Nullable<global::System.Boolean> _CustomIsOvertime;
        partial void OnCustomIsOvertimeChanging(Nullable<global::System.Boolean> value);
        partial void OnCustomIsOvertimeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DescriptionOnPayslip
        {
            get
            {
                return _DescriptionOnPayslip;
            }
            set
            {
                if (_DescriptionOnPayslip != value)
                {
                    OnDescriptionOnPayslipChanging(value);
                    ReportPropertyChanging("DescriptionOnPayslip");
                    _DescriptionOnPayslip = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("DescriptionOnPayslip");
                    OnDescriptionOnPayslipChanged();
                }
            }
        }
        private global::System.String _DescriptionOnPayslip;
        partial void OnDescriptionOnPayslipChanging(global::System.String value);
        partial void OnDescriptionOnPayslipChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal Days
        {
            get
            {
                return _Days;
            }
            set
            {
                if (_Days != value)
                {
                    OnDaysChanging(value);
                    ReportPropertyChanging("Days");
                    _Days = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Days");
                    OnDaysChanged();
                }
            }
        }
        private global::System.Decimal _Days;
        partial void OnDaysChanging(global::System.Decimal value);
        partial void OnDaysChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal Multiplier
        {
            get
            {
                return _Multiplier;
            }
            set
            {
                if (_Multiplier != value)
                {
                    OnMultiplierChanging(value);
                    ReportPropertyChanging("Multiplier");
                    _Multiplier = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Multiplier");
                    OnMultiplierChanged();
                }
            }
        }
        private global::System.Decimal _Multiplier;
        partial void OnMultiplierChanging(global::System.Decimal value);
        partial void OnMultiplierChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal Amount
        {
            get
            {
                return _Amount;
            }
            set
            {
                if (_Amount != value)
                {
                    OnAmountChanging(value);
                    ReportPropertyChanging("Amount");
                    _Amount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Amount");
                    OnAmountChanged();
                }
            }
        }
        private global::System.Decimal _Amount;
        partial void OnAmountChanging(global::System.Decimal value);
        partial void OnAmountChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsUsingStandardRate
        {
            get
            {
                return _IsUsingStandardRate;
            }
            set
            {
                if (_IsUsingStandardRate != value)
                {
                    OnIsUsingStandardRateChanging(value);
                    ReportPropertyChanging("IsUsingStandardRate");
                    _IsUsingStandardRate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUsingStandardRate");
                    OnIsUsingStandardRateChanged();
                }
            }
        }
        private global::System.Boolean _IsUsingStandardRate;
        partial void OnIsUsingStandardRateChanging(global::System.Boolean value);
        partial void OnIsUsingStandardRateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsUsingWorkingDays
        {
            get
            {
                return _IsUsingWorkingDays;
            }
            set
            {
                if (_IsUsingWorkingDays != value)
                {
                    OnIsUsingWorkingDaysChanging(value);
                    ReportPropertyChanging("IsUsingWorkingDays");
                    _IsUsingWorkingDays = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUsingWorkingDays");
                    OnIsUsingWorkingDaysChanged();
                }
            }
        }
        private global::System.Boolean _IsUsingWorkingDays;
        partial void OnIsUsingWorkingDaysChanging(global::System.Boolean value);
        partial void OnIsUsingWorkingDaysChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsPayeDeducted
        {
            get
            {
                return _IsPayeDeducted;
            }
            set
            {
                if (_IsPayeDeducted != value)
                {
                    OnIsPayeDeductedChanging(value);
                    ReportPropertyChanging("IsPayeDeducted");
                    _IsPayeDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPayeDeducted");
                    OnIsPayeDeductedChanged();
                }
            }
        }
        private global::System.Boolean _IsPayeDeducted;
        partial void OnIsPayeDeductedChanging(global::System.Boolean value);
        partial void OnIsPayeDeductedChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsUscDeducted
        {
            get
            {
                return _IsUscDeducted;
            }
            set
            {
                if (_IsUscDeducted != value)
                {
                    OnIsUscDeductedChanging(value);
                    ReportPropertyChanging("IsUscDeducted");
                    _IsUscDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUscDeducted");
                    OnIsUscDeductedChanged();
                }
            }
        }
        private global::System.Boolean _IsUscDeducted;
        partial void OnIsUscDeductedChanging(global::System.Boolean value);
        partial void OnIsUscDeductedChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsEmployeePrsiDeducted
        {
            get
            {
                return _IsEmployeePrsiDeducted;
            }
            set
            {
                if (_IsEmployeePrsiDeducted != value)
                {
                    OnIsEmployeePrsiDeductedChanging(value);
                    ReportPropertyChanging("IsEmployeePrsiDeducted");
                    _IsEmployeePrsiDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEmployeePrsiDeducted");
                    OnIsEmployeePrsiDeductedChanged();
                }
            }
        }
        private global::System.Boolean _IsEmployeePrsiDeducted;
        partial void OnIsEmployeePrsiDeductedChanging(global::System.Boolean value);
        partial void OnIsEmployeePrsiDeductedChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsEmployerPrsiDeducted
        {
            get
            {
                return _IsEmployerPrsiDeducted;
            }
            set
            {
                if (_IsEmployerPrsiDeducted != value)
                {
                    OnIsEmployerPrsiDeductedChanging(value);
                    ReportPropertyChanging("IsEmployerPrsiDeducted");
                    _IsEmployerPrsiDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEmployerPrsiDeducted");
                    OnIsEmployerPrsiDeductedChanged();
                }
            }
        }
        private global::System.Boolean _IsEmployerPrsiDeducted;
        partial void OnIsEmployerPrsiDeductedChanging(global::System.Boolean value);
        partial void OnIsEmployerPrsiDeductedChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsAscDeducted
        {
            get
            {
                return _IsAscDeducted;
            }
            set
            {
                if (_IsAscDeducted != value)
                {
                    OnIsAscDeductedChanging(value);
                    ReportPropertyChanging("IsAscDeducted");
                    _IsAscDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAscDeducted");
                    OnIsAscDeductedChanged();
                }
            }
        }
        private global::System.Boolean _IsAscDeducted;
        partial void OnIsAscDeductedChanging(global::System.Boolean value);
        partial void OnIsAscDeductedChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsPensionDeducted
        {
            get
            {
                return _IsPensionDeducted;
            }
            set
            {
                if (_IsPensionDeducted != value)
                {
                    OnIsPensionDeductedChanging(value);
                    ReportPropertyChanging("IsPensionDeducted");
                    _IsPensionDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPensionDeducted");
                    OnIsPensionDeductedChanged();
                }
            }
        }
        private global::System.Boolean _IsPensionDeducted;
        partial void OnIsPensionDeductedChanging(global::System.Boolean value);
        partial void OnIsPensionDeductedChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsAccrueAnnualLeave
        {
            get
            {
                return _IsAccrueAnnualLeave;
            }
            set
            {
                if (_IsAccrueAnnualLeave != value)
                {
                    OnIsAccrueAnnualLeaveChanging(value);
                    ReportPropertyChanging("IsAccrueAnnualLeave");
                    _IsAccrueAnnualLeave = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAccrueAnnualLeave");
                    OnIsAccrueAnnualLeaveChanged();
                }
            }
        }
        private global::System.Boolean _IsAccrueAnnualLeave;
        partial void OnIsAccrueAnnualLeaveChanging(global::System.Boolean value);
        partial void OnIsAccrueAnnualLeaveChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsVisibleOnPayslip
        {
            get
            {
                return _IsVisibleOnPayslip;
            }
            set
            {
                if (_IsVisibleOnPayslip != value)
                {
                    OnIsVisibleOnPayslipChanging(value);
                    ReportPropertyChanging("IsVisibleOnPayslip");
                    _IsVisibleOnPayslip = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsVisibleOnPayslip");
                    OnIsVisibleOnPayslipChanged();
                }
            }
        }
        private global::System.Boolean _IsVisibleOnPayslip;
        partial void OnIsVisibleOnPayslipChanging(global::System.Boolean value);
        partial void OnIsVisibleOnPayslipChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsZeroisedWhenRepeated
        {
            get
            {
                return _IsZeroisedWhenRepeated;
            }
            set
            {
                if (_IsZeroisedWhenRepeated != value)
                {
                    OnIsZeroisedWhenRepeatedChanging(value);
                    ReportPropertyChanging("IsZeroisedWhenRepeated");
                    _IsZeroisedWhenRepeated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsZeroisedWhenRepeated");
                    OnIsZeroisedWhenRepeatedChanged();
                }
            }
        }
        private global::System.Boolean _IsZeroisedWhenRepeated;
        partial void OnIsZeroisedWhenRepeatedChanging(global::System.Boolean value);
        partial void OnIsZeroisedWhenRepeatedChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipDailyPayment", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipDailyPayment", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipDailyPayment", "Payslip").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipDailyPayment", "Payslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipDailyPayment", "Payslip", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DailyRateDailyPayment", "DailyRate")]
        public DailyRate DailyRate
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DailyRate>("BrightPayModel.DailyRateDailyPayment", "DailyRate").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DailyRate>("BrightPayModel.DailyRateDailyPayment", "DailyRate").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DailyRate> DailyRateReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DailyRate>("BrightPayModel.DailyRateDailyPayment", "DailyRate");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DailyRate>("BrightPayModel.DailyRateDailyPayment", "DailyRate", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DailyPaymentDailyPaymentDepartmentAssociation", "DailyPaymentDepartmentAssociation")]
        public EntityCollection<DailyPaymentDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DailyPaymentDepartmentAssociation>("BrightPayModel.DailyPaymentDailyPaymentDepartmentAssociation", "DailyPaymentDepartmentAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DailyPaymentDepartmentAssociation>("BrightPayModel.DailyPaymentDailyPaymentDepartmentAssociation", "DailyPaymentDepartmentAssociation", value);
                }
            }
        }

        #endregion
    }
}
