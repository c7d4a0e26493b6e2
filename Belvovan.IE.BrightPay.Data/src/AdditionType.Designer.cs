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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="AdditionType")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class AdditionType : EntityObject, IEntity, IEntityWithGuid, INotifyAfterAdded, INotifyAfterDeleted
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

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public RepetitionMethod RepetitionMethod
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
                    _RepetitionMethod = (RepetitionMethod)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("RepetitionMethod");
                    OnRepetitionMethodChanged();
                }
            }
        }
        private RepetitionMethod _RepetitionMethod;
        partial void OnRepetitionMethodChanging(RepetitionMethod value);
        partial void OnRepetitionMethodChanged();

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

        #endregion
    }
}
