namespace Belvovan.IE.BrightPay.Data {
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Xml.Serialization;
    using Belvovan.Utilities;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Belvovan.IE.Workings;
    using Belvovan.Utilities.Importing;

    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="Addition")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [Serializable()]
    public class Addition : EntityObject, IRepeatablePayslipItem, IImportablePayslipItem, IPayslipItemWithDepartmentAssociations
    {
        #region Event Hooks
        public event EventHandler DepartmentsChanged;
        #endregion

        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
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

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> PayslipId
        {
            get
            {
                return _PayslipId;
            }
            set
            {
                if (_PayslipId != value)
                {
                    ReportPropertyChanging("PayslipId");
                    _PayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipId");
                }
            }
        }
        private Nullable<long> _PayslipId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public AdditionSpecialType SpecialType
        {
            get
            {
                return _SpecialType;
            }
            set
            {
                if (_SpecialType != value)
                {
                    ReportPropertyChanging("SpecialType");
                    _SpecialType = (AdditionSpecialType)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("SpecialType");
                }
            }
        }
        private AdditionSpecialType _SpecialType;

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

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
                    _Amount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Amount");
                    OnAmountChanged();
                }
            }
        }
        private decimal _Amount;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsPayeDeducted
        {
            get
            {
                return _IsPayeDeducted;
            }
            set
            {
                if (_IsPayeDeducted != value)
                {
                    ReportPropertyChanging("IsPayeDeducted");
                    _IsPayeDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPayeDeducted");
                    OnIsPayeDeductedChanged();
                }
            }
        }
        private bool _IsPayeDeducted = true;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsEmployeePrsiDeducted
        {
            get
            {
                return _IsEmployeePrsiDeducted;
            }
            set
            {
                if (_IsEmployeePrsiDeducted != value)
                {
                    ReportPropertyChanging("IsEmployeePrsiDeducted");
                    _IsEmployeePrsiDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEmployeePrsiDeducted");
                    OnIsEmployeePrsiDeductedChanged();
                }
            }
        }
        private bool _IsEmployeePrsiDeducted = true;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsEmployerPrsiDeducted
        {
            get
            {
                return _IsEmployerPrsiDeducted;
            }
            set
            {
                if (_IsEmployerPrsiDeducted != value)
                {
                    ReportPropertyChanging("IsEmployerPrsiDeducted");
                    _IsEmployerPrsiDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEmployerPrsiDeducted");
                    OnIsEmployerPrsiDeductedChanged();
                }
            }
        }
        private bool _IsEmployerPrsiDeducted = true;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsUscDeducted
        {
            get
            {
                return _IsUscDeducted;
            }
            set
            {
                if (_IsUscDeducted != value)
                {
                    ReportPropertyChanging("IsUscDeducted");
                    _IsUscDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUscDeducted");
                    OnIsUscDeductedChanged();
                }
            }
        }
        private bool _IsUscDeducted = true;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsAscDeducted
        {
            get
            {
                return _IsAscDeducted;
            }
            set
            {
                if (_IsAscDeducted != value)
                {
                    ReportPropertyChanging("IsAscDeducted");
                    _IsAscDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAscDeducted");
                    OnIsAscDeductedChanged();
                }
            }
        }
        private bool _IsAscDeducted = true;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsPensionDeducted
        {
            get
            {
                return _IsPensionDeducted;
            }
            set
            {
                if (_IsPensionDeducted != value)
                {
                    ReportPropertyChanging("IsPensionDeducted");
                    _IsPensionDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPensionDeducted");
                    OnIsPensionDeductedChanged();
                }
            }
        }
        private bool _IsPensionDeducted = true;

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsVisibleOnPayslip
        {
            get
            {
                return _IsVisibleOnPayslip;
            }
            set
            {
                if (_IsVisibleOnPayslip != value)
                {
                    ReportPropertyChanging("IsVisibleOnPayslip");
                    _IsVisibleOnPayslip = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsVisibleOnPayslip");
                }
            }
        }
        private bool _IsVisibleOnPayslip = true;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string DescriptionOnPayslip
        {
            get
            {
                return _DescriptionOnPayslip;
            }
            set
            {
                if (_DescriptionOnPayslip != value)
                {
                    ReportPropertyChanging("DescriptionOnPayslip");
                    _DescriptionOnPayslip = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("DescriptionOnPayslip");
                }
            }
        }
        private string _DescriptionOnPayslip;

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
                    ReportPropertyChanging("RepetitionMethod");
                    _RepetitionMethod = value == null ? (Nullable<Belvovan.IE.BrightPay.Data.RepetitionMethod>)null : (Nullable<Belvovan.IE.BrightPay.Data.RepetitionMethod>)StructuralObject.SetValidValue((Nullable<int>)value);
                    ReportPropertyChanged("RepetitionMethod");
                }
            }
        }
        private Nullable<RepetitionMethod> _RepetitionMethod;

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
                    ReportPropertyChanging("RepeatToDate");
                    _RepeatToDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("RepeatToDate");
                }
            }
        }
        private Nullable<global::System.DateTime> _RepeatToDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsZeroisedWhenRepeated
        {
            get
            {
                return _IsZeroisedWhenRepeated;
            }
            set
            {
                if (_IsZeroisedWhenRepeated != value)
                {
                    ReportPropertyChanging("IsZeroisedWhenRepeated");
                    _IsZeroisedWhenRepeated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsZeroisedWhenRepeated");
                }
            }
        }
        private bool _IsZeroisedWhenRepeated;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int Order
        {
            get
            {
                return _Order;
            }
            set
            {
                if (_Order != value)
                {
                    ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                }
            }
        }
        private int _Order;
        #endregion


        #region Navigation Properties

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AdditionAdditionDepartmentAssociation", "AdditionDepartmentAssociation")]
        public EntityCollection<AdditionDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdditionDepartmentAssociation>("BrightPayModel.AdditionAdditionDepartmentAssociation", "AdditionDepartmentAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AdditionDepartmentAssociation>("BrightPayModel.AdditionAdditionDepartmentAssociation", "AdditionDepartmentAssociation", value);
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipAddition", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAddition", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAddition", "Payslip").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAddition", "Payslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipAddition", "Payslip", value);
                }
            }
        }

        #endregion

        #region Additional Constructors
        public Addition() : this(null, null)
        {
        }

        public Addition(AdditionSpecialType specialType) : this(null, null)
        {
            SpecialType = specialType;

            if (specialType == AdditionSpecialType.LumpSum)
            {
                Description = specialType.GetDescription();
                IsEmployeePrsiDeducted = false;
                IsEmployerPrsiDeducted = false;
                IsAscDeducted = false;
            }
            else if (specialType == AdditionSpecialType.DirectorsFees)
            {
                Description = specialType.GetDescription();
                IsEmployerPrsiDeducted = false;
            }
        }

        public Addition(AdditionType additionType, decimal? overridingAmount = null)
        {
            SpecialType = AdditionSpecialType.None;

            if (additionType != null)
            {
                UseAdditionType(additionType, overridingAmount);
            }
            else
            {
                IsPayeDeducted = true;
                IsEmployeePrsiDeducted = true;
                IsEmployerPrsiDeducted = true;
                IsUscDeducted = true;
                IsAscDeducted = true;
                IsPensionDeducted = true;
                RepetitionMethod = Belvovan.IE.BrightPay.Data.RepetitionMethod.ThisPeriodOnly;   // Default repetition method
                Amount = 0;
            }
        }

        internal void UseAdditionType(AdditionType additionType, decimal? overridingAmount = null)
        {
            Description = additionType.Name;
            IsPayeDeducted = additionType.IsPayeDeducted;
            IsEmployeePrsiDeducted = additionType.IsEmployeePrsiDeducted;
            IsEmployerPrsiDeducted = additionType.IsEmployerPrsiDeducted;
            IsUscDeducted = additionType.IsUscDeducted;
            IsAscDeducted = additionType.IsAscDeducted;
            IsPensionDeducted = additionType.IsPensionDeducted;
            RepetitionMethod = additionType.RepetitionMethod;
            Amount = overridingAmount ?? additionType.Amount;
        }
        #endregion

        #region Event Handler Methods
        private void OnAmountChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Detached)
            {
                return;
            }

            OnChanged();
        }

        private void OnIsPayeDeductedChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Detached)
            {
                return;
            }

            OnChanged();
        }

        private void OnIsEmployeePrsiDeductedChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Detached)
            {
                return;
            }

            OnChanged();
        }

        private void OnIsEmployerPrsiDeductedChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Detached)
            {
                return;
            }

            OnChanged();
        }

        private void OnIsUscDeductedChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Detached)
            {
                return;
            }

            OnChanged();
        }

        private void OnIsAscDeductedChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Detached)
            {
                return;
            }

            OnChanged();
        }

        private void OnIsPensionDeductedChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Detached)
            {
                return;
            }

            OnChanged();
        }
        #endregion

        #region Interface Implementations

        public void OnChanged()
        {
            if (Payslip != null)
            {
                Payslip.Calculate();
            }
        }

        public bool IsChanged()
        {
            return EntityState != System.Data.Entity.EntityState.Unchanged;
        }

        public void CopyPayslipDepartmentAssociations()
        {
            DeleteDepartmentAssociations(Payslip.Context);

            foreach (var payslipDepartmentAssociation in Payslip.DepartmentAssociations)
            {
                DepartmentAssociations.Add(new AdditionDepartmentAssociation
                {
                    Department = payslipDepartmentAssociation.Department,
                    Weighting = payslipDepartmentAssociation.Weighting,
                });
            }

            if (DepartmentsChanged != null)
            {
                DepartmentsChanged(this, EventArgs.Empty);
            }
        }

        public void DeleteDepartmentAssociations(Entities context)
        {
            foreach (var assoc in DepartmentAssociations.ToList())
            {
                context.DeleteObject(assoc);
            }
        }

        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations
        {
            get { return DepartmentAssociations; }
        }

        System.Data.Entity.EntityState IEntity.EntityState
        {
            get { return base.EntityState; }
        }

        IRepeatablePayslipItem IRepeatablePayslipItem.Clone()
        {
            var addition = new Addition
            {
                SpecialType = SpecialType,
                Description = Description,
                Amount = IsZeroisedWhenRepeated ? 0 : Amount,
                IsPayeDeducted = IsPayeDeducted,
                IsEmployeePrsiDeducted = IsEmployeePrsiDeducted,
                IsEmployerPrsiDeducted = IsEmployerPrsiDeducted,
                IsUscDeducted = IsUscDeducted,
                IsAscDeducted = IsAscDeducted,
                IsPensionDeducted = IsPensionDeducted,
                Order = Order,
                RepetitionMethod = RepetitionMethod,
                RepeatToDate = RepeatToDate,
                IsZeroisedWhenRepeated = IsZeroisedWhenRepeated,
                IsVisibleOnPayslip = IsVisibleOnPayslip,
                DescriptionOnPayslip = DescriptionOnPayslip,
            };

            return addition;
        }
        #endregion

        #region IImportablePayslipItem Members

        long IPostProcessImport.ImportLineNumber { get; set; }

        public Dictionary<string, object> ImportValues { get; set; }
        #endregion
    }

    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="AdditionDepartmentAssociation")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [Serializable()]
    public class AdditionDepartmentAssociation : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject, IDepartmentAssociation
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long AdditionId
        {
            get
            {
                return _AdditionId;
            }
            set
            {
                if (_AdditionId != value)
                {
                    ReportPropertyChanging("AdditionId");
                    _AdditionId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdditionId");
                }
            }
        }
        private long _AdditionId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long DepartmentId
        {
            get
            {
                return _DepartmentId;
            }
            set
            {
                if (_DepartmentId != value)
                {
                    ReportPropertyChanging("DepartmentId");
                    _DepartmentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DepartmentId");
                }
            }
        }
        private long _DepartmentId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal Weighting
        {
            get
            {
                return _Weighting;
            }
            set
            {
                if (_Weighting != value)
                {
                    ReportPropertyChanging("Weighting");
                    _Weighting = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Weighting");
                    OnWeightingChanged();
                }
            }
        }
        private decimal _Weighting;
        #endregion


        #region Navigation Properties

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AdditionAdditionDepartmentAssociation", "Addition")]
        public Addition Addition
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Addition>("BrightPayModel.AdditionAdditionDepartmentAssociation", "Addition").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Addition>("BrightPayModel.AdditionAdditionDepartmentAssociation", "Addition").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Addition> AdditionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Addition>("BrightPayModel.AdditionAdditionDepartmentAssociation", "Addition");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Addition>("BrightPayModel.AdditionAdditionDepartmentAssociation", "Addition", value);
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentAdditionDepartmentAssociation", "Department")]
        public Department Department
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentAdditionDepartmentAssociation", "Department").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentAdditionDepartmentAssociation", "Department").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Department> DepartmentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentAdditionDepartmentAssociation", "Department");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentAdditionDepartmentAssociation", "Department", value);
                }
            }
        }

        #endregion

        #region Event Handler Methods
        private void OnWeightingChanged()
        {
            if (IsUpdating || EntityState == System.Data.Entity.EntityState.Detached || Entity == null)
            {
                return;
            }

            this.UpdateOtherWeightings();
        }
        #endregion

        #region Interface Implementations

        public IEntityWithDepartmentAssociations Entity
        {
            get { return Addition; }
        }

        public bool IsUpdating { get; set; }

        #endregion
    }

}
