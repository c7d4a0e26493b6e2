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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="OneOffBenefit")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class OneOffBenefit : EntityObject, IPayslipItemWithDepartmentAssociations, Belvovan.IE.Workings.IOneOffBenefit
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 OneOffBenefitableItemId
        {
            get
            {
                return _OneOffBenefitableItemId;
            }
            set
            {
                if (_OneOffBenefitableItemId != value)
                {
                    OnOneOffBenefitableItemIdChanging(value);
                    ReportPropertyChanging("OneOffBenefitableItemId");
                    _OneOffBenefitableItemId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OneOffBenefitableItemId");
                    OnOneOffBenefitableItemIdChanged();
                }
            }
        }
        private global::System.Int64 _OneOffBenefitableItemId;
        partial void OnOneOffBenefitableItemIdChanging(global::System.Int64 value);
        partial void OnOneOffBenefitableItemIdChanged();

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
        public global::System.Decimal NotionalPay
        {
            get
            {
                return _NotionalPay;
            }
            set
            {
                if (_NotionalPay != value)
                {
                    OnNotionalPayChanging(value);
                    ReportPropertyChanging("NotionalPay");
                    _NotionalPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NotionalPay");
                    OnNotionalPayChanged();
                }
            }
        }
        private global::System.Decimal _NotionalPay;
        partial void OnNotionalPayChanging(global::System.Decimal value);
        partial void OnNotionalPayChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal NonTaxableNotionalPay
        {
            get
            {
                return _NonTaxableNotionalPay;
            }
            set
            {
                if (_NonTaxableNotionalPay != value)
                {
                    OnNonTaxableNotionalPayChanging(value);
                    ReportPropertyChanging("NonTaxableNotionalPay");
                    _NonTaxableNotionalPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NonTaxableNotionalPay");
                    OnNonTaxableNotionalPayChanged();
                }
            }
        }
        private global::System.Decimal _NonTaxableNotionalPay;
        partial void OnNonTaxableNotionalPayChanging(global::System.Decimal value);
        partial void OnNonTaxableNotionalPayChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipOneOffBenefit", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipOneOffBenefit", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipOneOffBenefit", "Payslip").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipOneOffBenefit", "Payslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipOneOffBenefit", "Payslip", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "OneOffBenefitableItemOneOffBenefit", "OneOffBenefitableItem")]
        public OneOffBenefitableItem BenefitableItem
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OneOffBenefitableItem>("BrightPayModel.OneOffBenefitableItemOneOffBenefit", "OneOffBenefitableItem").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OneOffBenefitableItem>("BrightPayModel.OneOffBenefitableItemOneOffBenefit", "OneOffBenefitableItem").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<OneOffBenefitableItem> BenefitableItemReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OneOffBenefitableItem>("BrightPayModel.OneOffBenefitableItemOneOffBenefit", "OneOffBenefitableItem");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<OneOffBenefitableItem>("BrightPayModel.OneOffBenefitableItemOneOffBenefit", "OneOffBenefitableItem", value);
                }
            }
        }

        #endregion
    }
}
