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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PiecePayment")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PiecePayment : EntityObject, ISchedulablePayslipItem, IPayslipItemWithDepartmentAssociations, IImportablePayslipItem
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
        public Nullable<global::System.Int64> PieceRateId
        {
            get
            {
                return _PieceRateId;
            }
            set
            {
                if (_PieceRateId != value)
                {
                    OnPieceRateIdChanging(value);
                    ReportPropertyChanging("PieceRateId");
                    _PieceRateId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PieceRateId");
                    OnPieceRateIdChanged();
                }
            }
        }
        private Nullable<global::System.Int64> _PieceRateId;
        partial void OnPieceRateIdChanging(Nullable<global::System.Int64> value);
        partial void OnPieceRateIdChanged();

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
        public global::System.Decimal Units
        {
            get
            {
                return _Units;
            }
            set
            {
                if (_Units != value)
                {
                    OnUnitsChanging(value);
                    ReportPropertyChanging("Units");
                    _Units = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Units");
                    OnUnitsChanged();
                }
            }
        }
        private global::System.Decimal _Units;
        partial void OnUnitsChanging(global::System.Decimal value);
        partial void OnUnitsChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal Rate
        {
            get
            {
                return _Rate;
            }
            set
            {
                if (_Rate != value)
                {
                    OnRateChanging(value);
                    ReportPropertyChanging("Rate");
                    _Rate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Rate");
                    OnRateChanged();
                }
            }
        }
        private global::System.Decimal _Rate;
        partial void OnRateChanging(global::System.Decimal value);
        partial void OnRateChanged();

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
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipPiecePayment", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPiecePayment", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPiecePayment", "Payslip").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPiecePayment", "Payslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipPiecePayment", "Payslip", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PieceRatePiecePayment", "PieceRate")]
        public PieceRate PieceRate
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PieceRate>("BrightPayModel.PieceRatePiecePayment", "PieceRate").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PieceRate>("BrightPayModel.PieceRatePiecePayment", "PieceRate").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PieceRate> PieceRateReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PieceRate>("BrightPayModel.PieceRatePiecePayment", "PieceRate");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PieceRate>("BrightPayModel.PieceRatePiecePayment", "PieceRate", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PiecePaymentPiecePaymentDepartmentAssociation", "PiecePaymentDepartmentAssociation")]
        public EntityCollection<PiecePaymentDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PiecePaymentDepartmentAssociation>("BrightPayModel.PiecePaymentPiecePaymentDepartmentAssociation", "PiecePaymentDepartmentAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PiecePaymentDepartmentAssociation>("BrightPayModel.PiecePaymentPiecePaymentDepartmentAssociation", "PiecePaymentDepartmentAssociation", value);
                }
            }
        }

        #endregion
    }
}
