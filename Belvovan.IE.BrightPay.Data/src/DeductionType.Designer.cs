namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="DeductionType")]
    public class DeductionType : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject, Belvovan.IE.BrightPay.Data.INotifyAfterAdded, Belvovan.IE.BrightPay.Data.INotifyAfterDeleted, Belvovan.IE.BrightPay.Data.IEntity, Belvovan.IE.BrightPay.Data.IEntityWithGuid
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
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
                    _Id = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Guid
        {
            get
            {
                return _Guid;
            }
            set
            {
                if (_Guid != value)
                {
                    ReportPropertyChanging("Guid");
                    _Guid = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Guid");
                }
            }
        }
        private string _Guid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    ReportPropertyChanging("Name");
                    _Name = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDeductedBeforePaye
        {
            get
            {
                return _IsDeductedBeforePaye;
            }
            set
            {
                if (_IsDeductedBeforePaye != value)
                {
                    ReportPropertyChanging("IsDeductedBeforePaye");
                    _IsDeductedBeforePaye = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforePaye");
                }
            }
        }
        private bool _IsDeductedBeforePaye;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDeductedBeforeEmployeePrsi
        {
            get
            {
                return _IsDeductedBeforeEmployeePrsi;
            }
            set
            {
                if (_IsDeductedBeforeEmployeePrsi != value)
                {
                    ReportPropertyChanging("IsDeductedBeforeEmployeePrsi");
                    _IsDeductedBeforeEmployeePrsi = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforeEmployeePrsi");
                }
            }
        }
        private bool _IsDeductedBeforeEmployeePrsi;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDeductedBeforeEmployerPrsi
        {
            get
            {
                return _IsDeductedBeforeEmployerPrsi;
            }
            set
            {
                if (_IsDeductedBeforeEmployerPrsi != value)
                {
                    ReportPropertyChanging("IsDeductedBeforeEmployerPrsi");
                    _IsDeductedBeforeEmployerPrsi = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforeEmployerPrsi");
                }
            }
        }
        private bool _IsDeductedBeforeEmployerPrsi;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDeductedBeforeUsc
        {
            get
            {
                return _IsDeductedBeforeUsc;
            }
            set
            {
                if (_IsDeductedBeforeUsc != value)
                {
                    ReportPropertyChanging("IsDeductedBeforeUsc");
                    _IsDeductedBeforeUsc = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforeUsc");
                }
            }
        }
        private bool _IsDeductedBeforeUsc;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDeductedBeforeAsc
        {
            get
            {
                return _IsDeductedBeforeAsc;
            }
            set
            {
                if (_IsDeductedBeforeAsc != value)
                {
                    ReportPropertyChanging("IsDeductedBeforeAsc");
                    _IsDeductedBeforeAsc = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforeAsc");
                }
            }
        }
        private bool _IsDeductedBeforeAsc;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDeductedBeforePension
        {
            get
            {
                return _IsDeductedBeforePension;
            }
            set
            {
                if (_IsDeductedBeforePension != value)
                {
                    ReportPropertyChanging("IsDeductedBeforePension");
                    _IsDeductedBeforePension = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforePension");
                }
            }
        }
        private bool _IsDeductedBeforePension;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDeductedBeforeLpt
        {
            get
            {
                return _IsDeductedBeforeLpt;
            }
            set
            {
                if (_IsDeductedBeforeLpt != value)
                {
                    ReportPropertyChanging("IsDeductedBeforeLpt");
                    _IsDeductedBeforeLpt = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforeLpt");
                }
            }
        }
        private bool _IsDeductedBeforeLpt;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Amount
        {
            get
            {
                return _Amount;
            }
            set
            {
                if (_Amount != value)
                {
                    ReportPropertyChanging("Amount");
                    _Amount = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Amount");
                }
            }
        }
        private decimal _Amount;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Belvovan.IE.BrightPay.Data.RepetitionMethod RepetitionMethod
        {
            get
            {
                return _RepetitionMethod;
            }
            set
            {
                if (_RepetitionMethod != value)
                {
                    ReportPropertyChanging("RepetitionMethod");
                    _RepetitionMethod = (global::Belvovan.IE.BrightPay.Data.RepetitionMethod)global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("RepetitionMethod");
                }
            }
        }
        private global::Belvovan.IE.BrightPay.Data.RepetitionMethod _RepetitionMethod;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<long> ImportedId
        {
            get
            {
                return _ImportedId;
            }
            set
            {
                if (_ImportedId != value)
                {
                    ReportPropertyChanging("ImportedId");
                    _ImportedId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ImportedId");
                }
            }
        }
        private global::System.Nullable<long> _ImportedId;

        #endregion

        global::System.Data.Entity.EntityState Belvovan.IE.BrightPay.Data.IEntity.EntityState
        {
            get
            {
                return base.EntityState;
            }
        }

    }
}
