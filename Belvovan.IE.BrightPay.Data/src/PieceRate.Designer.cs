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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PieceRate")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PieceRate : EntityObject, IEntity, IEntityWithGuid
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
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    OnDescriptionChanging(value);
                    ReportPropertyChanging("Description");
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                    OnDescriptionChanged();
                }
            }
        }
        private global::System.String _Description;
        partial void OnDescriptionChanging(global::System.String value);
        partial void OnDescriptionChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String OverridingTitleForm
        {
            get
            {
                return _OverridingTitleForm;
            }
            set
            {
                if (_OverridingTitleForm != value)
                {
                    OnOverridingTitleFormChanging(value);
                    ReportPropertyChanging("OverridingTitleForm");
                    _OverridingTitleForm = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("OverridingTitleForm");
                    OnOverridingTitleFormChanged();
                }
            }
        }
        private global::System.String _OverridingTitleForm;
        partial void OnOverridingTitleFormChanging(global::System.String value);
        partial void OnOverridingTitleFormChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String OverridingSingularForm
        {
            get
            {
                return _OverridingSingularForm;
            }
            set
            {
                if (_OverridingSingularForm != value)
                {
                    OnOverridingSingularFormChanging(value);
                    ReportPropertyChanging("OverridingSingularForm");
                    _OverridingSingularForm = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("OverridingSingularForm");
                    OnOverridingSingularFormChanged();
                }
            }
        }
        private global::System.String _OverridingSingularForm;
        partial void OnOverridingSingularFormChanging(global::System.String value);
        partial void OnOverridingSingularFormChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String OverridingPluralForm
        {
            get
            {
                return _OverridingPluralForm;
            }
            set
            {
                if (_OverridingPluralForm != value)
                {
                    OnOverridingPluralFormChanging(value);
                    ReportPropertyChanging("OverridingPluralForm");
                    _OverridingPluralForm = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("OverridingPluralForm");
                    OnOverridingPluralFormChanged();
                }
            }
        }
        private global::System.String _OverridingPluralForm;
        partial void OnOverridingPluralFormChanging(global::System.String value);
        partial void OnOverridingPluralFormChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal DefaultRate
        {
            get
            {
                return _DefaultRate;
            }
            set
            {
                if (_DefaultRate != value)
                {
                    OnDefaultRateChanging(value);
                    ReportPropertyChanging("DefaultRate");
                    _DefaultRate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DefaultRate");
                    OnDefaultRateChanged();
                }
            }
        }
        private global::System.Decimal _DefaultRate;
        partial void OnDefaultRateChanging(global::System.Decimal value);
        partial void OnDefaultRateChanged();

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

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PieceRatePiecePayment", "PiecePayment")]
        public EntityCollection<PiecePayment> PiecePayments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PiecePayment>("BrightPayModel.PieceRatePiecePayment", "PiecePayment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PiecePayment>("BrightPayModel.PieceRatePiecePayment", "PiecePayment", value);
                }
            }
        }

        #endregion
    }
}
