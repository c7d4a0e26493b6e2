/*
 * Links a pension-scheme deduction to a department with a weighting, as an Entity Framework entity
 * keyed jointly by the deduction id and the department id, so a deduction holds at most one
 * association per department. The department and the deduction are reached through EF's
 * relationship manager. When Weighting actually changes on an attached association that belongs to
 * a deduction and is not flagged as updating, the change is handed on to UpdateOtherWeightings.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    ///     No Metadata Documentation available.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BrightPayModel", Name = "NeciDeductionDepartmentAssociation")]
    [DataContract(IsReference = true)]
    public class NeciDeductionDepartmentAssociation : EntityObject, IDepartmentAssociation
    {
        #region Primitive Properties

        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long NeciDeductionId
        {
            get { return _NeciDeductionId; }
            set
            {
                // Only a differing value is reported to change tracking. The three scalar setters
                // share this pattern, and only Weighting adds a follow-up call.
                if (_NeciDeductionId != value)
                {
                    ReportPropertyChanging("NeciDeductionId");
                    _NeciDeductionId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NeciDeductionId");
                }
            }
        }
        /// <summary>
        /// Part of the composite key together with DepartmentId, since both are flagged
        /// EntityKeyProperty.
        /// </summary>
        private long _NeciDeductionId;
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long DepartmentId
        {
            get { return _DepartmentId; }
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
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal Weighting
        {
            get { return _Weighting; }
            set
            {
                if (_Weighting != value)
                {
                    ReportPropertyChanging("Weighting");
                    _Weighting = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Weighting");
                    // Runs after ReportPropertyChanged, so the new value is already stored. It
                    // runs only when the value differed, so reassigning the same weighting
                    // triggers nothing.
                    OnWeightingChanged();
                }
            }
        }
        private decimal _Weighting;
        #endregion

        #region Navigation Properties
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "DepartmentNeciDeductionDepartmentAssociation", "Department")]
        public Department Department
        {
            get
            {
                // Null when no department is related or loaded; assigning sets that end of the
                // relationship through the relationship manager.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentNeciDeductionDepartmentAssociation", "Department").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentNeciDeductionDepartmentAssociation", "Department").Value = value;
            }
        }
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<Department> DepartmentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentNeciDeductionDepartmentAssociation", "Department");
            }
            set
            {
                // A null assignment is ignored; a non-null reference is handed to
                // InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentNeciDeductionDepartmentAssociation", "Department", value);
                }
            }
        }
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "NeciDeductionNeciDeductionDepartmentAssociation", "NeciDeduction")]
        public NeciDeduction NeciDeduction
        {
            get
            {
                // Null when no deduction is related or loaded, which also makes Entity null.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<NeciDeduction>("BrightPayModel.NeciDeductionNeciDeductionDepartmentAssociation", "NeciDeduction").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<NeciDeduction>("BrightPayModel.NeciDeductionNeciDeductionDepartmentAssociation", "NeciDeduction").Value = value;
            }
        }
    
        /// <summary>
        ///     No Metadata Documentation available.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<NeciDeduction> NeciDeductionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<NeciDeduction>("BrightPayModel.NeciDeductionNeciDeductionDepartmentAssociation", "NeciDeduction");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<NeciDeduction>("BrightPayModel.NeciDeductionNeciDeductionDepartmentAssociation", "NeciDeduction", value);
                }
            }
        }
        #endregion

        #region Implementation of IDepartmentAssociation

        /// <summary>
        /// The owning deduction as seen through the interface; OnWeightingChanged checks it for
        /// null.
        /// </summary>
        public IEntityWithDepartmentAssociations Entity => NeciDeduction;

        /// <summary>
        /// A plain flag with no EF mapping or DataMember attributes; while it is true, Weighting
        /// changes skip UpdateOtherWeightings.
        /// </summary>
        public bool IsUpdating { get; set; }

        private void OnWeightingChanged()
        {
            // Returns early while IsUpdating is set, or while the association is detached, as when
            // Weighting is set in an object initializer before the association is added in
            // CopyPayslipDepartmentAssociations. It also returns early when no deduction owns the
            // association.
            if (IsUpdating || EntityState == EntityState.Detached || Entity == null)
                return;

            // Hands the change on with null as its only argument.
            this.UpdateOtherWeightings(null);
        }

        #endregion
    }
}
