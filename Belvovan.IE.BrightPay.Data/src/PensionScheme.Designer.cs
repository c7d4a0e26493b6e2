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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PensionScheme")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PensionScheme : EntityObject, IEntity, IEntityWithGuid, INotifyAfterAdded, INotifyAfterDeleted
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
        public Nullable<global::System.Int64> ImportedId
        {
            get
            {
                return _ImportedId;
            }
            set
            {
                if (_ImportedId != value)
                {
                    OnImportedIdChanging(value);
                    ReportPropertyChanging("ImportedId");
                    _ImportedId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ImportedId");
                    OnImportedIdChanged();
                }
            }
        }
        private Nullable<global::System.Int64> _ImportedId;
        partial void OnImportedIdChanging(Nullable<global::System.Int64> value);
        partial void OnImportedIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Guid
        {
            get
            {
                return _Guid;
            }
            set
            {
                if (_Guid != value)
                {
                    OnGuidChanging(value);
                    ReportPropertyChanging("Guid");
                    _Guid = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Guid");
                    OnGuidChanged();
                }
            }
        }
        private global::System.String _Guid;
        partial void OnGuidChanging(global::System.String value);
        partial void OnGuidChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public PensionSchemeType PensionSchemeType
        {
            get
            {
                return _PensionSchemeType;
            }
            set
            {
                if (_PensionSchemeType != value)
                {
                    OnPensionSchemeTypeChanging(value);
                    ReportPropertyChanging("PensionSchemeType");
                    _PensionSchemeType = (PensionSchemeType)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("PensionSchemeType");
                    OnPensionSchemeTypeChanged();
                }
            }
        }
        private PensionSchemeType _PensionSchemeType;
        partial void OnPensionSchemeTypeChanging(PensionSchemeType value);
        partial void OnPensionSchemeTypeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    OnNameChanging(value);
                    ReportPropertyChanging("Name");
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                    OnNameChanged();
                }
            }
        }
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String AddressLine1
        {
            get
            {
                return _AddressLine1;
            }
            set
            {
                if (_AddressLine1 != value)
                {
                    OnAddressLine1Changing(value);
                    ReportPropertyChanging("AddressLine1");
                    _AddressLine1 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine1");
                    OnAddressLine1Changed();
                }
            }
        }
        private global::System.String _AddressLine1;
        partial void OnAddressLine1Changing(global::System.String value);
        partial void OnAddressLine1Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String AddressLine2
        {
            get
            {
                return _AddressLine2;
            }
            set
            {
                if (_AddressLine2 != value)
                {
                    OnAddressLine2Changing(value);
                    ReportPropertyChanging("AddressLine2");
                    _AddressLine2 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine2");
                    OnAddressLine2Changed();
                }
            }
        }
        private global::System.String _AddressLine2;
        partial void OnAddressLine2Changing(global::System.String value);
        partial void OnAddressLine2Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String AddressLine3
        {
            get
            {
                return _AddressLine3;
            }
            set
            {
                if (_AddressLine3 != value)
                {
                    OnAddressLine3Changing(value);
                    ReportPropertyChanging("AddressLine3");
                    _AddressLine3 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine3");
                    OnAddressLine3Changed();
                }
            }
        }
        private global::System.String _AddressLine3;
        partial void OnAddressLine3Changing(global::System.String value);
        partial void OnAddressLine3Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String AddressLine4
        {
            get
            {
                return _AddressLine4;
            }
            set
            {
                if (_AddressLine4 != value)
                {
                    OnAddressLine4Changing(value);
                    ReportPropertyChanging("AddressLine4");
                    _AddressLine4 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine4");
                    OnAddressLine4Changed();
                }
            }
        }
        private global::System.String _AddressLine4;
        partial void OnAddressLine4Changing(global::System.String value);
        partial void OnAddressLine4Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Eircode
        {
            get
            {
                return _Eircode;
            }
            set
            {
                if (_Eircode != value)
                {
                    OnEircodeChanging(value);
                    ReportPropertyChanging("Eircode");
                    _Eircode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Eircode");
                    OnEircodeChanged();
                }
            }
        }
        private global::System.String _Eircode;
        partial void OnEircodeChanging(global::System.String value);
        partial void OnEircodeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Phone
        {
            get
            {
                return _Phone;
            }
            set
            {
                if (_Phone != value)
                {
                    OnPhoneChanging(value);
                    ReportPropertyChanging("Phone");
                    _Phone = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Phone");
                    OnPhoneChanged();
                }
            }
        }
        private global::System.String _Phone;
        partial void OnPhoneChanging(global::System.String value);
        partial void OnPhoneChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Reference
        {
            get
            {
                return _Reference;
            }
            set
            {
                if (_Reference != value)
                {
                    OnReferenceChanging(value);
                    ReportPropertyChanging("Reference");
                    _Reference = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Reference");
                    OnReferenceChanged();
                }
            }
        }
        private global::System.String _Reference;
        partial void OnReferenceChanging(global::System.String value);
        partial void OnReferenceChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsDeductedBeforePaye
        {
            get
            {
                return _IsDeductedBeforePaye;
            }
            set
            {
                if (_IsDeductedBeforePaye != value)
                {
                    OnIsDeductedBeforePayeChanging(value);
                    ReportPropertyChanging("IsDeductedBeforePaye");
                    _IsDeductedBeforePaye = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforePaye");
                    OnIsDeductedBeforePayeChanged();
                }
            }
        }
        private global::System.Boolean _IsDeductedBeforePaye;
        partial void OnIsDeductedBeforePayeChanging(global::System.Boolean value);
        partial void OnIsDeductedBeforePayeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public PaymentMethod PaymentMethod
        {
            get
            {
                return _PaymentMethod;
            }
            set
            {
                if (_PaymentMethod != value)
                {
                    OnPaymentMethodChanging(value);
                    ReportPropertyChanging("PaymentMethod");
                    _PaymentMethod = (PaymentMethod)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("PaymentMethod");
                    OnPaymentMethodChanged();
                }
            }
        }
        private PaymentMethod _PaymentMethod;
        partial void OnPaymentMethodChanging(PaymentMethod value);
        partial void OnPaymentMethodChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PaymentBankName
        {
            get
            {
                return _PaymentBankName;
            }
            set
            {
                if (_PaymentBankName != value)
                {
                    OnPaymentBankNameChanging(value);
                    ReportPropertyChanging("PaymentBankName");
                    _PaymentBankName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankName");
                    OnPaymentBankNameChanged();
                }
            }
        }
        private global::System.String _PaymentBankName;
        partial void OnPaymentBankNameChanging(global::System.String value);
        partial void OnPaymentBankNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PaymentBankBranch
        {
            get
            {
                return _PaymentBankBranch;
            }
            set
            {
                if (_PaymentBankBranch != value)
                {
                    OnPaymentBankBranchChanging(value);
                    ReportPropertyChanging("PaymentBankBranch");
                    _PaymentBankBranch = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankBranch");
                    OnPaymentBankBranchChanged();
                }
            }
        }
        private global::System.String _PaymentBankBranch;
        partial void OnPaymentBankBranchChanging(global::System.String value);
        partial void OnPaymentBankBranchChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PaymentBankSortCode
        {
            get
            {
                return _PaymentBankSortCode;
            }
            set
            {
                if (_PaymentBankSortCode != value)
                {
                    OnPaymentBankSortCodeChanging(value);
                    ReportPropertyChanging("PaymentBankSortCode");
                    _PaymentBankSortCode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankSortCode");
                    OnPaymentBankSortCodeChanged();
                }
            }
        }
        private global::System.String _PaymentBankSortCode;
        partial void OnPaymentBankSortCodeChanging(global::System.String value);
        partial void OnPaymentBankSortCodeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PaymentBankAccountName
        {
            get
            {
                return _PaymentBankAccountName;
            }
            set
            {
                if (_PaymentBankAccountName != value)
                {
                    OnPaymentBankAccountNameChanging(value);
                    ReportPropertyChanging("PaymentBankAccountName");
                    _PaymentBankAccountName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankAccountName");
                    OnPaymentBankAccountNameChanged();
                }
            }
        }
        private global::System.String _PaymentBankAccountName;
        partial void OnPaymentBankAccountNameChanging(global::System.String value);
        partial void OnPaymentBankAccountNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PaymentBankAccountNumber
        {
            get
            {
                return _PaymentBankAccountNumber;
            }
            set
            {
                if (_PaymentBankAccountNumber != value)
                {
                    OnPaymentBankAccountNumberChanging(value);
                    ReportPropertyChanging("PaymentBankAccountNumber");
                    _PaymentBankAccountNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankAccountNumber");
                    OnPaymentBankAccountNumberChanged();
                }
            }
        }
        private global::System.String _PaymentBankAccountNumber;
        partial void OnPaymentBankAccountNumberChanging(global::System.String value);
        partial void OnPaymentBankAccountNumberChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PaymentBankReference
        {
            get
            {
                return _PaymentBankReference;
            }
            set
            {
                if (_PaymentBankReference != value)
                {
                    OnPaymentBankReferenceChanging(value);
                    ReportPropertyChanging("PaymentBankReference");
                    _PaymentBankReference = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankReference");
                    OnPaymentBankReferenceChanged();
                }
            }
        }
        private global::System.String _PaymentBankReference;
        partial void OnPaymentBankReferenceChanging(global::System.String value);
        partial void OnPaymentBankReferenceChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PaymentIban
        {
            get
            {
                return _PaymentIban;
            }
            set
            {
                if (_PaymentIban != value)
                {
                    OnPaymentIbanChanging(value);
                    ReportPropertyChanging("PaymentIban");
                    _PaymentIban = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentIban");
                    OnPaymentIbanChanged();
                }
            }
        }
        private global::System.String _PaymentIban;
        partial void OnPaymentIbanChanging(global::System.String value);
        partial void OnPaymentIbanChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PaymentBic
        {
            get
            {
                return _PaymentBic;
            }
            set
            {
                if (_PaymentBic != value)
                {
                    OnPaymentBicChanging(value);
                    ReportPropertyChanging("PaymentBic");
                    _PaymentBic = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBic");
                    OnPaymentBicChanged();
                }
            }
        }
        private global::System.String _PaymentBic;
        partial void OnPaymentBicChanging(global::System.String value);
        partial void OnPaymentBicChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public ContributionType DefaultEmployeeContributionType
        {
            get
            {
                return _DefaultEmployeeContributionType;
            }
            set
            {
                if (_DefaultEmployeeContributionType != value)
                {
                    OnDefaultEmployeeContributionTypeChanging(value);
                    ReportPropertyChanging("DefaultEmployeeContributionType");
                    _DefaultEmployeeContributionType = (ContributionType)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("DefaultEmployeeContributionType");
                    OnDefaultEmployeeContributionTypeChanged();
                }
            }
        }
        private ContributionType _DefaultEmployeeContributionType;
        partial void OnDefaultEmployeeContributionTypeChanging(ContributionType value);
        partial void OnDefaultEmployeeContributionTypeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal DefaultEmployeeContribution
        {
            get
            {
                return _DefaultEmployeeContribution;
            }
            set
            {
                if (_DefaultEmployeeContribution != value)
                {
                    OnDefaultEmployeeContributionChanging(value);
                    ReportPropertyChanging("DefaultEmployeeContribution");
                    _DefaultEmployeeContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DefaultEmployeeContribution");
                    OnDefaultEmployeeContributionChanged();
                }
            }
        }
        private global::System.Decimal _DefaultEmployeeContribution;
        partial void OnDefaultEmployeeContributionChanging(global::System.Decimal value);
        partial void OnDefaultEmployeeContributionChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public ContributionType DefaultEmployeeAdditionalVoluntaryContributionType
        {
            get
            {
                return _DefaultEmployeeAdditionalVoluntaryContributionType;
            }
            set
            {
                if (_DefaultEmployeeAdditionalVoluntaryContributionType != value)
                {
                    OnDefaultEmployeeAdditionalVoluntaryContributionTypeChanging(value);
                    ReportPropertyChanging("DefaultEmployeeAdditionalVoluntaryContributionType");
                    _DefaultEmployeeAdditionalVoluntaryContributionType = (ContributionType)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("DefaultEmployeeAdditionalVoluntaryContributionType");
                    OnDefaultEmployeeAdditionalVoluntaryContributionTypeChanged();
                }
            }
        }
        private ContributionType _DefaultEmployeeAdditionalVoluntaryContributionType;
        partial void OnDefaultEmployeeAdditionalVoluntaryContributionTypeChanging(ContributionType value);
        partial void OnDefaultEmployeeAdditionalVoluntaryContributionTypeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal DefaultEmployeeAdditionalVoluntaryContribution
        {
            get
            {
                return _DefaultEmployeeAdditionalVoluntaryContribution;
            }
            set
            {
                if (_DefaultEmployeeAdditionalVoluntaryContribution != value)
                {
                    OnDefaultEmployeeAdditionalVoluntaryContributionChanging(value);
                    ReportPropertyChanging("DefaultEmployeeAdditionalVoluntaryContribution");
                    _DefaultEmployeeAdditionalVoluntaryContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DefaultEmployeeAdditionalVoluntaryContribution");
                    OnDefaultEmployeeAdditionalVoluntaryContributionChanged();
                }
            }
        }
        private global::System.Decimal _DefaultEmployeeAdditionalVoluntaryContribution;
        partial void OnDefaultEmployeeAdditionalVoluntaryContributionChanging(global::System.Decimal value);
        partial void OnDefaultEmployeeAdditionalVoluntaryContributionChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public ContributionType DefaultEmployerContributionType
        {
            get
            {
                return _DefaultEmployerContributionType;
            }
            set
            {
                if (_DefaultEmployerContributionType != value)
                {
                    OnDefaultEmployerContributionTypeChanging(value);
                    ReportPropertyChanging("DefaultEmployerContributionType");
                    _DefaultEmployerContributionType = (ContributionType)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("DefaultEmployerContributionType");
                    OnDefaultEmployerContributionTypeChanged();
                }
            }
        }
        private ContributionType _DefaultEmployerContributionType;
        partial void OnDefaultEmployerContributionTypeChanging(ContributionType value);
        partial void OnDefaultEmployerContributionTypeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal DefaultEmployerContribution
        {
            get
            {
                return _DefaultEmployerContribution;
            }
            set
            {
                if (_DefaultEmployerContribution != value)
                {
                    OnDefaultEmployerContributionChanging(value);
                    ReportPropertyChanging("DefaultEmployerContribution");
                    _DefaultEmployerContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DefaultEmployerContribution");
                    OnDefaultEmployerContributionChanged();
                }
            }
        }
        private global::System.Decimal _DefaultEmployerContribution;
        partial void OnDefaultEmployerContributionChanging(global::System.Decimal value);
        partial void OnDefaultEmployerContributionChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PensionSchemePensionSchemeDeduction", "PensionSchemeDeduction")]
        public EntityCollection<PensionSchemeDeduction> PensionSchemeDeductions
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PensionSchemeDeduction>("BrightPayModel.PensionSchemePensionSchemeDeduction", "PensionSchemeDeduction");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PensionSchemeDeduction>("BrightPayModel.PensionSchemePensionSchemeDeduction", "PensionSchemeDeduction", value);
                }
            }
        }

        #endregion
    }
}
