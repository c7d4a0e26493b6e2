namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// There are no comments for BrightPayModel.Department in the schema.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="Department")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Department : EntityObject, INotifyAfterAdded, INotifyAfterDeleted, IEntity
    {
        #region Primitive Properties
        private long _Id;
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                if (this._Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    this._Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }

        private string _Name;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                if (this._Name != value)
                {
                    this.ReportPropertyChanging("Name");
                    this._Name = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Name");
                }
            }
        }
    
        private Nullable<long> _ImportedId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> ImportedId
        {
            get
            {
                return this._ImportedId;
            }
            set
            {
                if (this._ImportedId != value)
                {
                    this.ReportPropertyChanging("ImportedId");
                    this._ImportedId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ImportedId");
                }
            }
        }

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentAdditionDepartmentAssociation", "AdditionDepartmentAssociation")]
        public EntityCollection<AdditionDepartmentAssociation> AdditionDepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdditionDepartmentAssociation>("BrightPayModel.DepartmentAdditionDepartmentAssociation", "AdditionDepartmentAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AdditionDepartmentAssociation>("BrightPayModel.DepartmentAdditionDepartmentAssociation", "AdditionDepartmentAssociation", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentAdoptionLeavePaymentDepartmentAssociation", "AdoptionLeavePaymentDepartmentAssociation")]
        public EntityCollection<AdoptionLeavePaymentDepartmentAssociation> AdoptionLeavePaymentDepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdoptionLeavePaymentDepartmentAssociation>("BrightPayModel.DepartmentAdoptionLeavePaymentDepartmentAssociation", "AdoptionLeavePaymentDepartmentAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AdoptionLeavePaymentDepartmentAssociation>("BrightPayModel.DepartmentAdoptionLeavePaymentDepartmentAssociation", "AdoptionLeavePaymentDepartmentAssociation", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentCwpsDeductionDepartmentAssociation", "CwpsDeductionDepartmentAssociation")]
        public EntityCollection<CwpsDeductionDepartmentAssociation> CwpsDeductionDepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<CwpsDeductionDepartmentAssociation>("BrightPayModel.DepartmentCwpsDeductionDepartmentAssociation", "CwpsDeductionDepartmentAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<CwpsDeductionDepartmentAssociation>("BrightPayModel.DepartmentCwpsDeductionDepartmentAssociation", "CwpsDeductionDepartmentAssociation", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentDailyPaymentDepartmentAssociation", "DailyPaymentDepartmentAssociation")]
        public EntityCollection<DailyPaymentDepartmentAssociation> DailyPaymentDepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DailyPaymentDepartmentAssociation>("BrightPayModel.DepartmentDailyPaymentDepartmentAssociation", "DailyPaymentDepartmentAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DailyPaymentDepartmentAssociation>("BrightPayModel.DepartmentDailyPaymentDepartmentAssociation", "DailyPaymentDepartmentAssociation", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentDeductionDepartmentAssociation", "DeductionDepartmentAssociation")]
        public EntityCollection<DeductionDepartmentAssociation> DeductionDepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DeductionDepartmentAssociation>("BrightPayModel.DepartmentDeductionDepartmentAssociation", "DeductionDepartmentAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DeductionDepartmentAssociation>("BrightPayModel.DepartmentDeductionDepartmentAssociation", "DeductionDepartmentAssociation", value);
                }
            }
        }

    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentsEmployeeDepartmentAssociations", "EmployeeDepartmentAssociations")]
        public EntityCollection<EmployeeDepartmentAssociation> EmployeeAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<EmployeeDepartmentAssociation>("BrightPayModel.DepartmentsEmployeeDepartmentAssociations", "EmployeeDepartmentAssociations");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<EmployeeDepartmentAssociation>("BrightPayModel.DepartmentsEmployeeDepartmentAssociations", "EmployeeDepartmentAssociations", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentHourlyPaymentDepartmentAssociation", "HourlyPaymentDepartmentAssociation")]
        public EntityCollection<HourlyPaymentDepartmentAssociation> HourlyPaymentDepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<HourlyPaymentDepartmentAssociation>("BrightPayModel.DepartmentHourlyPaymentDepartmentAssociation", "HourlyPaymentDepartmentAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<HourlyPaymentDepartmentAssociation>("BrightPayModel.DepartmentHourlyPaymentDepartmentAssociation", "HourlyPaymentDepartmentAssociation", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentMaternityLeavePaymentDepartmentAssociation", "MaternityLeavePaymentDepartmentAssociation")]
        public EntityCollection<MaternityLeavePaymentDepartmentAssociation> MaternityLeavePaymentDepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<MaternityLeavePaymentDepartmentAssociation>("BrightPayModel.DepartmentMaternityLeavePaymentDepartmentAssociation", "MaternityLeavePaymentDepartmentAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<MaternityLeavePaymentDepartmentAssociation>("BrightPayModel.DepartmentMaternityLeavePaymentDepartmentAssociation", "MaternityLeavePaymentDepartmentAssociation", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentPaternityLeavePaymentDepartmentAssociation", "PaternityLeavePaymentDepartmentAssociation")]
        public EntityCollection<PaternityLeavePaymentDepartmentAssociation> PaternityLeavePaymentDepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PaternityLeavePaymentDepartmentAssociation>("BrightPayModel.DepartmentPaternityLeavePaymentDepartmentAssociation", "PaternityLeavePaymentDepartmentAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PaternityLeavePaymentDepartmentAssociation>("BrightPayModel.DepartmentPaternityLeavePaymentDepartmentAssociation", "PaternityLeavePaymentDepartmentAssociation", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentNeciDeductionDepartmentAssociation", "NeciDeductionDepartmentAssociation")]
        public EntityCollection<NeciDeductionDepartmentAssociation> NeciDeductionDepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<NeciDeductionDepartmentAssociation>("BrightPayModel.DepartmentNeciDeductionDepartmentAssociation", "NeciDeductionDepartmentAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<NeciDeductionDepartmentAssociation>("BrightPayModel.DepartmentNeciDeductionDepartmentAssociation", "NeciDeductionDepartmentAssociation", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentPayslipDepartmentAssociations", "PayslipDepartmentAssociations")]
        public EntityCollection<PayslipDepartmentAssociation> PayslipDepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PayslipDepartmentAssociation>("BrightPayModel.DepartmentPayslipDepartmentAssociations", "PayslipDepartmentAssociations");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PayslipDepartmentAssociation>("BrightPayModel.DepartmentPayslipDepartmentAssociations", "PayslipDepartmentAssociations", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentPensionSchemeDeductionDepartmentAssociation", "PensionSchemeDeductionDepartmentAssociation")]
        public EntityCollection<PensionSchemeDeductionDepartmentAssociation> PensionSchemeDeductionDepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PensionSchemeDeductionDepartmentAssociation>("BrightPayModel.DepartmentPensionSchemeDeductionDepartmentAssociation", "PensionSchemeDeductionDepartmentAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PensionSchemeDeductionDepartmentAssociation>("BrightPayModel.DepartmentPensionSchemeDeductionDepartmentAssociation", "PensionSchemeDeductionDepartmentAssociation", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentPeriodPaymentDepartmentAssociation", "PeriodPaymentDepartmentAssociation")]
        public EntityCollection<PeriodPaymentDepartmentAssociation> PeriodPaymentDepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PeriodPaymentDepartmentAssociation>("BrightPayModel.DepartmentPeriodPaymentDepartmentAssociation", "PeriodPaymentDepartmentAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PeriodPaymentDepartmentAssociation>("BrightPayModel.DepartmentPeriodPaymentDepartmentAssociation", "PeriodPaymentDepartmentAssociation", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentPiecePaymentDepartmentAssociation", "PiecePaymentDepartmentAssociation")]
        public EntityCollection<PiecePaymentDepartmentAssociation> PiecePaymentDepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PiecePaymentDepartmentAssociation>("BrightPayModel.DepartmentPiecePaymentDepartmentAssociation", "PiecePaymentDepartmentAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PiecePaymentDepartmentAssociation>("BrightPayModel.DepartmentPiecePaymentDepartmentAssociation", "PiecePaymentDepartmentAssociation", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentSavingsSchemeTransactionDepartmentAssociation", "SavingsSchemeTransactionDepartmentAssociation")]
        public EntityCollection<SavingsSchemeTransactionDepartmentAssociation> SavingsSchemeTransactionDepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<SavingsSchemeTransactionDepartmentAssociation>("BrightPayModel.DepartmentSavingsSchemeTransactionDepartmentAssociation", "SavingsSchemeTransactionDepartmentAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<SavingsSchemeTransactionDepartmentAssociation>("BrightPayModel.DepartmentSavingsSchemeTransactionDepartmentAssociation", "SavingsSchemeTransactionDepartmentAssociation", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentParentsLeavePaymentDepartmentAssociation", "ParentsLeavePaymentDepartmentAssociation")]
        public EntityCollection<ParentsLeavePaymentDepartmentAssociation> ParentsLeavePaymentDepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ParentsLeavePaymentDepartmentAssociation>("BrightPayModel.DepartmentParentsLeavePaymentDepartmentAssociation", "ParentsLeavePaymentDepartmentAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ParentsLeavePaymentDepartmentAssociation>("BrightPayModel.DepartmentParentsLeavePaymentDepartmentAssociation", "ParentsLeavePaymentDepartmentAssociation", value);
                }
            }
        }

        #endregion
        #region  DeleteMethods
    
        public bool IsUsed(Entities context)
        {
            return context.PayslipDepartmentAssociations.Any(e => e.DepartmentId == Id);
        }

        public void Delete(Entities context)
        {
            var payslipList = new List<Payslip>();
            
            foreach (var assoc in EmployeeAssociations.ToList())
            {
                assoc.IsUpdateSiblingsAfterDeleteEnabled = true;

                context.DeleteObject(assoc);
            }

            foreach (var assoc in PayslipDepartmentAssociations.ToList())
            {
                assoc.IsUpdateSiblingsAfterDeleteEnabled = true;
                
                if (!payslipList.Contains(assoc.Payslip))
                {
                    payslipList.Add(assoc.Payslip);
                }

                context.DeleteObject(assoc);
            }
            
            foreach (var assoc in PeriodPaymentDepartmentAssociations.ToList())
            {
                context.DeleteObject(assoc);
            }

            foreach (var assoc in DailyPaymentDepartmentAssociations.ToList())
            {
                context.DeleteObject(assoc);
            }
            
            foreach (var assoc in HourlyPaymentDepartmentAssociations.ToList())
            {
                context.DeleteObject(assoc);
            }

            foreach (var assoc in PiecePaymentDepartmentAssociations.ToList())
            {
                context.DeleteObject(assoc);
            }

            foreach (var assoc in MaternityLeavePaymentDepartmentAssociations.ToList())
            {
                context.DeleteObject(assoc);
            }

            foreach (var assoc in PaternityLeavePaymentDepartmentAssociations.ToList())
            {
                context.DeleteObject(assoc);
            }

            foreach (var assoc in AdoptionLeavePaymentDepartmentAssociations.ToList())
            {
                context.DeleteObject(assoc);
            }

            foreach (var assoc in AdditionDepartmentAssociations.ToList())
            {
                context.DeleteObject(assoc);
            }

            foreach (var assoc in DeductionDepartmentAssociations.ToList())
            {
                context.DeleteObject(assoc);
            }

            foreach (var assoc in CwpsDeductionDepartmentAssociations.ToList())
            {
                context.DeleteObject(assoc);
            }

            foreach (var assoc in NeciDeductionDepartmentAssociations.ToList())
            {
                context.DeleteObject(assoc);
            }

            foreach (var assoc in PensionSchemeDeductionDepartmentAssociations.ToList())
            {
                context.DeleteObject(assoc);
            }

            foreach (var assoc in SavingsSchemeTransactionDepartmentAssociations.ToList())
            {
                context.DeleteObject(assoc);
            }

            foreach (var assoc in ParentsLeavePaymentDepartmentAssociations.ToList())
            {
                context.DeleteObject(assoc);
            }

            foreach (var assoc in context.IllnessBenefitPaymentDepartmentAssociations.Where(e => e.DepartmentId == Id).ToList())
            {
                context.DeleteObject(assoc);
            }

            foreach (var assoc in context.LumpSumAdditionDepartmentAssociations.Where(e => e.DepartmentId == Id).ToList())
            {
                context.DeleteObject(assoc);
            }

            foreach (var assoc in context.DirectorsFeesAdditionDepartmentAssociations.Where(e => e.DepartmentId == Id).ToList())
            {
                context.DeleteObject(assoc);
            }

            context.DeleteObject(this);

            foreach (var payslip in payslipList)
            {
                payslip.OnSettingsChanged();
            }
        }

        #endregion
        EntityState IEntity.EntityState { get { return base.EntityState; } }
    }
}
