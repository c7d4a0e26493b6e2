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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PensionSchemeDeduction")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PensionSchemeDeduction : EntityObject, IRepeatablePayslipItem, IPayslipItemWithDepartmentAssociations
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
        public Nullable<global::System.DateTime> RepeatToDate
        {
            get
            {
                return _RepeatToDate;
            }
            set
            {
                if (_RepeatToDate != value)
                {
                    OnRepeatToDateChanging(value);
                    ReportPropertyChanging("RepeatToDate");
                    _RepeatToDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("RepeatToDate");
                    OnRepeatToDateChanged();
                }
            }
        }
        private Nullable<global::System.DateTime> _RepeatToDate;
        partial void OnRepeatToDateChanging(Nullable<global::System.DateTime> value);
        partial void OnRepeatToDateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<RepetitionMethod> RepetitionMethod
        {
            get
            {
                return _RepetitionMethod;
            }
            set
            {
                if (_RepetitionMethod != value)
                {
                    OnRepetitionMethodChanging(value);
                    ReportPropertyChanging("RepetitionMethod");
                    _RepetitionMethod = (Nullable<RepetitionMethod>)StructuralObject.SetValidValue((Nullable<int>)value);
                    ReportPropertyChanged("RepetitionMethod");
                    OnRepetitionMethodChanged();
                }
            }
        }
        private Nullable<RepetitionMethod> _RepetitionMethod;
        partial void OnRepetitionMethodChanging(Nullable<RepetitionMethod> value);
        partial void OnRepetitionMethodChanged();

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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 PensionSchemeId
        {
            get
            {
                return _PensionSchemeId;
            }
            set
            {
                if (_PensionSchemeId != value)
                {
                    OnPensionSchemeIdChanging(value);
                    ReportPropertyChanging("PensionSchemeId");
                    _PensionSchemeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PensionSchemeId");
                    OnPensionSchemeIdChanged();
                }
            }
        }
        private global::System.Int64 _PensionSchemeId;
        partial void OnPensionSchemeIdChanging(global::System.Int64 value);
        partial void OnPensionSchemeIdChanged();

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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                    OnEmployeeContributionTypeChanging(value);
                    ReportPropertyChanging("EmployeeContributionType");
                    _EmployeeContributionType = (ContributionType)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("EmployeeContributionType");
                    OnEmployeeContributionTypeChanged();
                }
            }
        }
        private ContributionType _EmployeeContributionType;
        partial void OnEmployeeContributionTypeChanging(ContributionType value);
        partial void OnEmployeeContributionTypeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal EmployeeContribution
        {
            get
            {
                return _EmployeeContribution;
            }
            set
            {
                if (_EmployeeContribution != value)
                {
                    OnEmployeeContributionChanging(value);
                    ReportPropertyChanging("EmployeeContribution");
                    _EmployeeContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeContribution");
                    OnEmployeeContributionChanged();
                }
            }
        }
        private global::System.Decimal _EmployeeContribution;
        partial void OnEmployeeContributionChanging(global::System.Decimal value);
        partial void OnEmployeeContributionChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal EmployeeContributionAmount
        {
            get
            {
                return _EmployeeContributionAmount;
            }
            set
            {
                if (_EmployeeContributionAmount != value)
                {
                    OnEmployeeContributionAmountChanging(value);
                    ReportPropertyChanging("EmployeeContributionAmount");
                    _EmployeeContributionAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeContributionAmount");
                    OnEmployeeContributionAmountChanged();
                }
            }
        }
        private global::System.Decimal _EmployeeContributionAmount;
        partial void OnEmployeeContributionAmountChanging(global::System.Decimal value);
        partial void OnEmployeeContributionAmountChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                    OnEmployeeAdditionalVoluntaryContributionTypeChanging(value);
                    ReportPropertyChanging("EmployeeAdditionalVoluntaryContributionType");
                    _EmployeeAdditionalVoluntaryContributionType = (ContributionType)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("EmployeeAdditionalVoluntaryContributionType");
                    OnEmployeeAdditionalVoluntaryContributionTypeChanged();
                }
            }
        }
        private ContributionType _EmployeeAdditionalVoluntaryContributionType;
        partial void OnEmployeeAdditionalVoluntaryContributionTypeChanging(ContributionType value);
        partial void OnEmployeeAdditionalVoluntaryContributionTypeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal EmployeeAdditionalVoluntaryContribution
        {
            get
            {
                return _EmployeeAdditionalVoluntaryContribution;
            }
            set
            {
                if (_EmployeeAdditionalVoluntaryContribution != value)
                {
                    OnEmployeeAdditionalVoluntaryContributionChanging(value);
                    ReportPropertyChanging("EmployeeAdditionalVoluntaryContribution");
                    _EmployeeAdditionalVoluntaryContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeAdditionalVoluntaryContribution");
                    OnEmployeeAdditionalVoluntaryContributionChanged();
                }
            }
        }
        private global::System.Decimal _EmployeeAdditionalVoluntaryContribution;
        partial void OnEmployeeAdditionalVoluntaryContributionChanging(global::System.Decimal value);
        partial void OnEmployeeAdditionalVoluntaryContributionChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal EmployeeAdditionalVoluntaryContributionAmount
        {
            get
            {
                return _EmployeeAdditionalVoluntaryContributionAmount;
            }
            set
            {
                if (_EmployeeAdditionalVoluntaryContributionAmount != value)
                {
                    OnEmployeeAdditionalVoluntaryContributionAmountChanging(value);
                    ReportPropertyChanging("EmployeeAdditionalVoluntaryContributionAmount");
                    _EmployeeAdditionalVoluntaryContributionAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeAdditionalVoluntaryContributionAmount");
                    OnEmployeeAdditionalVoluntaryContributionAmountChanged();
                }
            }
        }
        private global::System.Decimal _EmployeeAdditionalVoluntaryContributionAmount;
        partial void OnEmployeeAdditionalVoluntaryContributionAmountChanging(global::System.Decimal value);
        partial void OnEmployeeAdditionalVoluntaryContributionAmountChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                    OnEmployerContributionTypeChanging(value);
                    ReportPropertyChanging("EmployerContributionType");
                    _EmployerContributionType = (ContributionType)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("EmployerContributionType");
                    OnEmployerContributionTypeChanged();
                }
            }
        }
        private ContributionType _EmployerContributionType;
        partial void OnEmployerContributionTypeChanging(ContributionType value);
        partial void OnEmployerContributionTypeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal EmployerContribution
        {
            get
            {
                return _EmployerContribution;
            }
            set
            {
                if (_EmployerContribution != value)
                {
                    OnEmployerContributionChanging(value);
                    ReportPropertyChanging("EmployerContribution");
                    _EmployerContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerContribution");
                    OnEmployerContributionChanged();
                }
            }
        }
        private global::System.Decimal _EmployerContribution;
        partial void OnEmployerContributionChanging(global::System.Decimal value);
        partial void OnEmployerContributionChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal EmployerContributionAmount
        {
            get
            {
                return _EmployerContributionAmount;
            }
            set
            {
                if (_EmployerContributionAmount != value)
                {
                    OnEmployerContributionAmountChanging(value);
                    ReportPropertyChanging("EmployerContributionAmount");
                    _EmployerContributionAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerContributionAmount");
                    OnEmployerContributionAmountChanged();
                }
            }
        }
        private global::System.Decimal _EmployerContributionAmount;
        partial void OnEmployerContributionAmountChanging(global::System.Decimal value);
        partial void OnEmployerContributionAmountChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PensionTracingNumber
        {
            get
            {
                return _PensionTracingNumber;
            }
            set
            {
                if (_PensionTracingNumber != value)
                {
                    OnPensionTracingNumberChanging(value);
                    ReportPropertyChanging("PensionTracingNumber");
                    _PensionTracingNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PensionTracingNumber");
                    OnPensionTracingNumberChanged();
                }
            }
        }
        private global::System.String _PensionTracingNumber;
        partial void OnPensionTracingNumberChanging(global::System.String value);
        partial void OnPensionTracingNumberChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsAdditionalVoluntaryContributionEnabled
        {
            get
            {
                return _IsAdditionalVoluntaryContributionEnabled;
            }
            set
            {
                if (_IsAdditionalVoluntaryContributionEnabled != value)
                {
                    OnIsAdditionalVoluntaryContributionEnabledChanging(value);
                    ReportPropertyChanging("IsAdditionalVoluntaryContributionEnabled");
                    _IsAdditionalVoluntaryContributionEnabled = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAdditionalVoluntaryContributionEnabled");
                    OnIsAdditionalVoluntaryContributionEnabledChanged();
                }
            }
        }
        private global::System.Boolean _IsAdditionalVoluntaryContributionEnabled;
        partial void OnIsAdditionalVoluntaryContributionEnabledChanging(global::System.Boolean value);
        partial void OnIsAdditionalVoluntaryContributionEnabledChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsAdditionalVoluntaryContributionRepeated
        {
            get
            {
                return _IsAdditionalVoluntaryContributionRepeated;
            }
            set
            {
                if (_IsAdditionalVoluntaryContributionRepeated != value)
                {
                    OnIsAdditionalVoluntaryContributionRepeatedChanging(value);
                    ReportPropertyChanging("IsAdditionalVoluntaryContributionRepeated");
                    _IsAdditionalVoluntaryContributionRepeated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAdditionalVoluntaryContributionRepeated");
                    OnIsAdditionalVoluntaryContributionRepeatedChanged();
                }
            }
        }
        private global::System.Boolean _IsAdditionalVoluntaryContributionRepeated;
        partial void OnIsAdditionalVoluntaryContributionRepeatedChanging(global::System.Boolean value);
        partial void OnIsAdditionalVoluntaryContributionRepeatedChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipPensionSchemeDeduction", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPensionSchemeDeduction", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPensionSchemeDeduction", "Payslip").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPensionSchemeDeduction", "Payslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipPensionSchemeDeduction", "Payslip", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PensionSchemePensionSchemeDeduction", "PensionScheme")]
        public PensionScheme PensionScheme
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PensionScheme>("BrightPayModel.PensionSchemePensionSchemeDeduction", "PensionScheme").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PensionScheme>("BrightPayModel.PensionSchemePensionSchemeDeduction", "PensionScheme").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PensionScheme> PensionSchemeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PensionScheme>("BrightPayModel.PensionSchemePensionSchemeDeduction", "PensionScheme");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PensionScheme>("BrightPayModel.PensionSchemePensionSchemeDeduction", "PensionScheme", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PensionSchemeDeductionPensionSchemeDeductionDepartmentAssociation", "PensionSchemeDeductionDepartmentAssociation")]
        public EntityCollection<PensionSchemeDeductionDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PensionSchemeDeductionDepartmentAssociation>("BrightPayModel.PensionSchemeDeductionPensionSchemeDeductionDepartmentAssociation", "PensionSchemeDeductionDepartmentAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PensionSchemeDeductionDepartmentAssociation>("BrightPayModel.PensionSchemeDeductionPensionSchemeDeductionDepartmentAssociation", "PensionSchemeDeductionDepartmentAssociation", value);
                }
            }
        }

        #endregion
    }
}
