using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.Utilities.Importing;

namespace Belvovan.IE.BrightPay.Data
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="Deduction")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Deduction : EntityObject, IRepeatablePayslipItem, ISchedulablePayslipItem, IPayslipItem, IEntity, IPayslipItemWithDepartmentAssociations, IEntityWithDepartmentAssociations, IImportablePayslipItem, IPostProcessImport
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
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int64 _Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<global::System.Int64> PayslipId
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
        private global::System.Nullable<global::System.Int64> _PayslipId;
    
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
                    ReportPropertyChanging("Description");
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                }
            }
        }
        private global::System.String _Description;
    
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
                    ReportPropertyChanging("Amount");
                    _Amount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Amount");
                    OnAmountChanged();
                }
            }
        }
        private global::System.Decimal _Amount;
        private void OnAmountChanged()
        {
            if (EntityState == global::System.Data.Entity.EntityState.Detached)
                return;
                
            OnChanged();        
        }
    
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
                    ReportPropertyChanging("IsDeductedBeforePaye");
                    _IsDeductedBeforePaye = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforePaye");
                    OnIsDeductedBeforePayeChanged();
                }
            }
        }
        private global::System.Boolean _IsDeductedBeforePaye;
        private void OnIsDeductedBeforePayeChanged()
        {
            if (EntityState == global::System.Data.Entity.EntityState.Detached)
                return;
                
            OnChanged();        
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsDeductedBeforeEmployeePrsi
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
                    _IsDeductedBeforeEmployeePrsi = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforeEmployeePrsi");
                    OnIsDeductedBeforeEmployeePrsiChanged();
                }
            }
        }
        private global::System.Boolean _IsDeductedBeforeEmployeePrsi;
        private void OnIsDeductedBeforeEmployeePrsiChanged()
        {
            if (EntityState == global::System.Data.Entity.EntityState.Detached)
                return;
                
            OnChanged();        
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsDeductedBeforeEmployerPrsi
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
                    _IsDeductedBeforeEmployerPrsi = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforeEmployerPrsi");
                    OnIsDeductedBeforeEmployerPrsiChanged();
                }
            }
        }
        private global::System.Boolean _IsDeductedBeforeEmployerPrsi;
        private void OnIsDeductedBeforeEmployerPrsiChanged()
        {
            if (EntityState == global::System.Data.Entity.EntityState.Detached)
                return;
                
            OnChanged();        
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsDeductedBeforeUsc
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
                    _IsDeductedBeforeUsc = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforeUsc");
                    OnIsDeductedBeforeUscChanged();
                }
            }
        }
        private global::System.Boolean _IsDeductedBeforeUsc;
        private void OnIsDeductedBeforeUscChanged()
        {
            if (EntityState == global::System.Data.Entity.EntityState.Detached)
                return;
                
            OnChanged();        
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsDeductedBeforeAsc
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
                    _IsDeductedBeforeAsc = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforeAsc");
                    OnIsDeductedBeforeAscChanged();
                }
            }
        }
        private global::System.Boolean _IsDeductedBeforeAsc;
        private void OnIsDeductedBeforeAscChanged()
        {
            if (EntityState == global::System.Data.Entity.EntityState.Detached)
                return;
                
            OnChanged();        
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsDeductedBeforePension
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
                    _IsDeductedBeforePension = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforePension");
                    OnIsDeductedBeforePensionChanged();
                }
            }
        }
        private global::System.Boolean _IsDeductedBeforePension;
        private void OnIsDeductedBeforePensionChanged()
        {
            if (EntityState == global::System.Data.Entity.EntityState.Detached)
                return;
                
            OnChanged();        
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsDeductedBeforeLpt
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
                    _IsDeductedBeforeLpt = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforeLpt");
                    OnIsDeductedBeforeLptChanged();
                }
            }
        }
        private global::System.Boolean _IsDeductedBeforeLpt;
        private void OnIsDeductedBeforeLptChanged()
        {
            if (EntityState == global::System.Data.Entity.EntityState.Detached)
                return;
                
            OnChanged();        
        }
    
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
                    ReportPropertyChanging("IsVisibleOnPayslip");
                    _IsVisibleOnPayslip = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsVisibleOnPayslip");
                }
            }
        }
        private global::System.Boolean _IsVisibleOnPayslip = true;
    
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
                    ReportPropertyChanging("DescriptionOnPayslip");
                    _DescriptionOnPayslip = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("DescriptionOnPayslip");
                }
            }
        }
        private global::System.String _DescriptionOnPayslip;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::Belvovan.IE.BrightPay.Data.RepetitionMethod> RepetitionMethod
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
                    _RepetitionMethod = (Nullable<global::Belvovan.IE.BrightPay.Data.RepetitionMethod>)StructuralObject.SetValidValue(value.HasValue ? (int?)value.Value : (int?)null);
                    ReportPropertyChanged("RepetitionMethod");
                }
            }
        }
        private Nullable<global::Belvovan.IE.BrightPay.Data.RepetitionMethod> _RepetitionMethod;
    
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
                    ReportPropertyChanging("RepeatToDate");
                    _RepeatToDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("RepeatToDate");
                }
            }
        }
        private Nullable<global::System.DateTime> _RepeatToDate;
    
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
                    ReportPropertyChanging("IsZeroisedWhenRepeated");
                    _IsZeroisedWhenRepeated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsZeroisedWhenRepeated");
                }
            }
        }
        private global::System.Boolean _IsZeroisedWhenRepeated;
    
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
                    ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                }
            }
        }
        private global::System.Int32 _Order;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DeductionDeductionDepartmentAssociation", "DeductionDepartmentAssociation")]
        public EntityCollection<DeductionDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DeductionDepartmentAssociation>("BrightPayModel.DeductionDeductionDepartmentAssociation", "DeductionDepartmentAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DeductionDepartmentAssociation>("BrightPayModel.DeductionDeductionDepartmentAssociation", "DeductionDepartmentAssociation", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipDeduction", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipDeduction", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipDeduction", "Payslip").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipDeduction", "Payslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipDeduction", "Payslip", value);
                }
            }
        }

        #endregion

        public event EventHandler DepartmentsChanged;

        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations
        {
            get
            {
                return DepartmentAssociations;
            }
        }

        public Deduction()
            : this(null)
        {
        }

        public Deduction(DeductionType deductionType, Nullable<global::System.Decimal> overridingAmount = null)
        {
            if (deductionType != null)
            {
                UseDeductionType(deductionType, overridingAmount);
                return;
            }

            IsDeductedBeforePaye = false;
            IsDeductedBeforeEmployeePrsi = false;
            IsDeductedBeforeEmployerPrsi = false;
            IsDeductedBeforeUsc = false;
            IsDeductedBeforeAsc = false;
            IsDeductedBeforePension = false;
            IsDeductedBeforeLpt = false;
            RepetitionMethod = global::Belvovan.IE.BrightPay.Data.RepetitionMethod.ThisPeriodOnly;
            Amount = 0m;
        }

        internal void UseDeductionType(DeductionType deductionType, Nullable<global::System.Decimal> overridingAmount = null)
        {
            Description = deductionType.Name;
            IsDeductedBeforePaye = deductionType.IsDeductedBeforePaye;
            IsDeductedBeforeEmployeePrsi = deductionType.IsDeductedBeforeEmployeePrsi;
            IsDeductedBeforeEmployerPrsi = deductionType.IsDeductedBeforeEmployerPrsi;
            IsDeductedBeforeUsc = deductionType.IsDeductedBeforeUsc;
            IsDeductedBeforeAsc = deductionType.IsDeductedBeforeAsc;
            IsDeductedBeforePension = deductionType.IsDeductedBeforePension;
            IsDeductedBeforeLpt = deductionType.IsDeductedBeforeLpt;
            RepetitionMethod = deductionType.RepetitionMethod;
            Amount = overridingAmount ?? deductionType.Amount;
        }

        public void OnChanged()
        {
            if (Payslip != null)
            {
                Payslip.Calculate(false, false, false);
            }
        }

        public bool IsChanged()
        {
            return EntityState != global::System.Data.Entity.EntityState.Unchanged;
        }

        public void CopyPayslipDepartmentAssociations()
        {
            DeleteDepartmentAssociations(Payslip.Context);

            foreach (PayslipDepartmentAssociation association in Payslip.DepartmentAssociations)
            {
                DepartmentAssociations.Add(new DeductionDepartmentAssociation
                {
                    Department = association.Department,
                    Weighting = association.Weighting
                });
            }

            if (DepartmentsChanged != null)
            {
                DepartmentsChanged(this, EventArgs.Empty);
            }
        }

        public void DeleteDepartmentAssociations(Entities context)
        {
            foreach (DeductionDepartmentAssociation association in DepartmentAssociations.ToList())
            {
                context.DeleteObject(association);
            }
        }

        IRepeatablePayslipItem IRepeatablePayslipItem.Clone()
        {
            return new Deduction
            {
                Description = Description,
                Amount = IsZeroisedWhenRepeated ? 0m : Amount,
                IsDeductedBeforePaye = IsDeductedBeforePaye,
                IsDeductedBeforeEmployeePrsi = IsDeductedBeforeEmployeePrsi,
                IsDeductedBeforeEmployerPrsi = IsDeductedBeforeEmployerPrsi,
                IsDeductedBeforeUsc = IsDeductedBeforeUsc,
                IsDeductedBeforeAsc = IsDeductedBeforeAsc,
                IsDeductedBeforePension = IsDeductedBeforePension,
                IsDeductedBeforeLpt = IsDeductedBeforeLpt,
                Order = Order,
                RepetitionMethod = RepetitionMethod,
                RepeatToDate = RepeatToDate,
                IsZeroisedWhenRepeated = IsZeroisedWhenRepeated,
                IsVisibleOnPayslip = IsVisibleOnPayslip,
                DescriptionOnPayslip = DescriptionOnPayslip
            };
        }

        long IPostProcessImport.ImportLineNumber { get; set; }

        public Dictionary<string, object> ImportValues { get; set; }

        global::System.Data.Entity.EntityState IEntity.EntityState
        {
            get
            {
                return EntityState;
            }
        }
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="DeductionDepartmentAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class DeductionDepartmentAssociation : EntityObject, IDepartmentAssociation
    {
        #region Primitive Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 DeductionId
        {
            get
            {
                return _DeductionId;
            }
            set
            {
                if (_DeductionId != value)
                {
                    ReportPropertyChanging("DeductionId");
                    _DeductionId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DeductionId");
                }
            }
        }
        private global::System.Int64 _DeductionId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 DepartmentId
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
        private global::System.Int64 _DepartmentId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal Weighting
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
        private global::System.Decimal _Weighting;
        private void OnWeightingChanged()
        {
            if (this.IsUpdating || (EntityState == global::System.Data.Entity.EntityState.Detached || Entity == null))
                return;

            this.UpdateOtherWeightings(null);
        }

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DeductionDeductionDepartmentAssociation", "Deduction")]
        public Deduction Deduction
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Deduction>("BrightPayModel.DeductionDeductionDepartmentAssociation", "Deduction").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Deduction>("BrightPayModel.DeductionDeductionDepartmentAssociation", "Deduction").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Deduction> DeductionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Deduction>("BrightPayModel.DeductionDeductionDepartmentAssociation", "Deduction");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Deduction>("BrightPayModel.DeductionDeductionDepartmentAssociation", "Deduction", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentDeductionDepartmentAssociation", "Department")]
        public Department Department
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentDeductionDepartmentAssociation", "Department").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentDeductionDepartmentAssociation", "Department").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Department> DepartmentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentDeductionDepartmentAssociation", "Department");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentDeductionDepartmentAssociation", "Department", value);
                }
            }
        }

        #endregion

        public IEntityWithDepartmentAssociations Entity
        {
            get
            {
                return Deduction;
            }
        }

        public bool IsUpdating { get; set; }
    }

    #endregion

    
}
