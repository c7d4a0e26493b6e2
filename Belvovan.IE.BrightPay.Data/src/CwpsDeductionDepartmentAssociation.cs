/*
 * Entity Framework entity that ties a CwpsDeduction to a Department and carries a decimal
 * Weighting for that pairing. Its setters report changes to the change tracker only when the value
 * actually differs. A changed Weighting calls UpdateOtherWeightings, but not while IsUpdating is
 * set, while the entity is detached, or when it has no owning deduction. The navigation properties
 * resolve the related deduction and department through the RelationshipManager by relationship
 * name and role. Entity exposes the owning deduction through the IDepartmentAssociation interface.
 */
namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Data.Entity;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// Maps the class to the BrightPayModel entity type. IsReference=true on the data contract
    /// makes serialization keep object identity, so an association reached twice is written once.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="CwpsDeductionDepartmentAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class CwpsDeductionDepartmentAssociation : EntityObject, IDepartmentAssociation
    {    
    	/// <summary>
    	/// These backing fields are written only through the property setters, so the change
    	/// tracker sees every write.
    	/// </summary>
    	private long _CwpsDeductionId;
        private long _DepartmentId;
        private decimal _Weighting;

        #region Primitive Properties

        /// <summary>
        /// CwpsDeductionId and DepartmentId are both key properties, so together they form a
        /// composite key for one deduction-department pair.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long CwpsDeductionId
        {
            get
            {
                return _CwpsDeductionId;
            }
            set
            {
                // Skipping equal values keeps a same-value assignment from marking the entity
                // modified. ReportPropertyChanging must come before the write and
                // ReportPropertyChanged after it.
                if (_CwpsDeductionId != value)
                {
                    ReportPropertyChanging("CwpsDeductionId");
                    _CwpsDeductionId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CwpsDeductionId");
                }
            }
        }
        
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
                // Same pattern as the key setters. OnWeightingChanged runs only after
                // ReportPropertyChanged, so the new weighting is already stored when it runs.
                if (_Weighting != value)
                {
                    ReportPropertyChanging("Weighting");
                    _Weighting = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Weighting");
                    OnWeightingChanged();
                }
            }
        }

        private void OnWeightingChanged()
        {
            // Returns early in three cases: a caller has set IsUpdating, the entity is not
            // attached to a context, or no CwpsDeduction is linked through Entity.
            if (IsUpdating || this.EntityState == EntityState.Detached || this.Entity == null) { return; }
            // This point is reached only for an attached association with a linked deduction. It
            // calls UpdateOtherWeightings with a null argument.
            this.UpdateOtherWeightings(null);
        }


        #endregion

        #region Navigation Properties
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "CwpsDeductionCwpsDeductionDepartmentAssociation", "CwpsDeduction")]
        public CwpsDeduction CwpsDeduction
        {
            get
            {
                // Returns the Value of the EntityReference for the CwpsDeduction role. It is null
                // when no deduction is linked or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<CwpsDeduction>("BrightPayModel.CwpsDeductionCwpsDeductionDepartmentAssociation", "CwpsDeduction").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<CwpsDeduction>("BrightPayModel.CwpsDeductionCwpsDeductionDepartmentAssociation", "CwpsDeduction").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<CwpsDeduction> CwpsDeductionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<CwpsDeduction>("BrightPayModel.CwpsDeductionCwpsDeductionDepartmentAssociation", "CwpsDeduction");
            }
            set
            {
                // A null assignment is ignored, so the existing reference stays in place. A
                // non-null reference is installed with InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<CwpsDeduction>("BrightPayModel.CwpsDeductionCwpsDeductionDepartmentAssociation", "CwpsDeduction", value);
                }
            }
        }
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentCwpsDeductionDepartmentAssociation", "Department")]
        public Department Department
        {
            get
            {
                // Resolves the Department role in the same way as CwpsDeduction, and is null when
                // no department is linked.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentCwpsDeductionDepartmentAssociation", "Department").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentCwpsDeductionDepartmentAssociation", "Department").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Department> DepartmentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentCwpsDeductionDepartmentAssociation", "Department");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentCwpsDeductionDepartmentAssociation", "Department", value);
                }
            }
        }

        #endregion

        #region IDepartmentAssociation Members

        /// <summary>
        /// Mirrors the CwpsDeduction navigation property, so it is null whenever that property is
        /// null. OnWeightingChanged checks for that case.
        /// </summary>
        public IEntityWithDepartmentAssociations Entity => CwpsDeduction;

        /// <summary>
        /// A plain flag with no EDM attribute, so it is not mapped to the model. Setting it
        /// suppresses the weighting propagation in OnWeightingChanged.
        /// </summary>
        public bool IsUpdating { get; set; }

        #endregion
    }
}
