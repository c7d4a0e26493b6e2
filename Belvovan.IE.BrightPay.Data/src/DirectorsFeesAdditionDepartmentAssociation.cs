/*
 * Holds one department's weighting for one directors' fees addition as an Entity Framework entity
 * whose key combines both ids. Through IDepartmentAssociation, shared code can read any
 * association's owning item and switch off its side effect. When Weighting changes on a tracked
 * association that has an owner, the setter calls UpdateOtherWeightings. No call is made while
 * IsUpdating is set, while the row is detached, or while no DirectorsFeesAddition is related.
 */
namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// IsReference=true keeps object identity across the links to Department and
    /// DirectorsFeesAddition when serialized.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="DirectorsFeesAdditionDepartmentAssociation")]
    public class DirectorsFeesAdditionDepartmentAssociation : EntityObject, IDepartmentAssociation
    {
        #region Primitive Properties

        /// <summary>
        /// First half of the composite key. A given addition and department can pair in at most one
        /// row.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public long DirectorsFeesAdditionId
        {
            get
            {
                return _DirectorsFeesAdditionId;
            }
            set
            {
                if (_DirectorsFeesAdditionId != value)
                {
                    ReportPropertyChanging("DirectorsFeesAdditionId");
                    _DirectorsFeesAdditionId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DirectorsFeesAdditionId");
                }
            }
        }
        private long _DirectorsFeesAdditionId;
    
        /// <summary>
        /// Second half of the composite key, identifying the department.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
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
        [DataMember()]
        public decimal Weighting
        {
            get
            {
                return _Weighting;
            }
            set
            {
                // When the value does not change, nothing below runs, so UpdateOtherWeightings is
                // not called.
                if (_Weighting != value)
                {
                    ReportPropertyChanging("Weighting");
                    _Weighting = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Weighting");
                    // Runs after ReportPropertyChanged, so UpdateOtherWeightings sees the new
                    // weighting.
                    OnWeightingChanged();
                }
            }
        }
        private decimal _Weighting;
        private void OnWeightingChanged()
        {
            // All three guards must pass: the IsUpdating flag is false, the row is tracked, and an
            // owning addition exists. Rows built in CopyPayslipDepartmentAssociations fail the
            // second and third guards when their weighting is set.
            if (IsUpdating || EntityState == System.Data.Entity.EntityState.Detached || Entity == null) return;
            // Called as an extension on this association, so the rest of the adjustment happens
            // outside this class.
            this.UpdateOtherWeightings();
        }

        #endregion

        #region Navigation Properties
        
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentDirectorsFeesAdditionDepartmentAssociation", "Department")]
        public Department Department
        {
            get
            {
                // Returns null when no Department is related.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentDirectorsFeesAdditionDepartmentAssociation", "Department").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentDirectorsFeesAdditionDepartmentAssociation", "Department").Value = value;
            }
        }
        
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<Department> DepartmentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentDirectorsFeesAdditionDepartmentAssociation", "Department");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentDirectorsFeesAdditionDepartmentAssociation", "Department", value);
                }
            }
        }

        /// <summary>
        /// Back-reference to the owning addition, paired with that class's DepartmentAssociations
        /// collection under the same relationship name.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DirectorsFeesAdditionDirectorsFeesAdditionDepartmentAssociation", "DirectorsFeesAddition")]
        public DirectorsFeesAddition DirectorsFeesAddition
        {
            get
            {
                // Null until the row is added to an addition's collection or this property is set.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DirectorsFeesAddition>("BrightPayModel.DirectorsFeesAdditionDirectorsFeesAdditionDepartmentAssociation", "DirectorsFeesAddition").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DirectorsFeesAddition>("BrightPayModel.DirectorsFeesAdditionDirectorsFeesAdditionDepartmentAssociation", "DirectorsFeesAddition").Value = value;
            }
        }
        
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<DirectorsFeesAddition> DirectorsFeesAdditionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DirectorsFeesAddition>("BrightPayModel.DirectorsFeesAdditionDirectorsFeesAdditionDepartmentAssociation", "DirectorsFeesAddition");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DirectorsFeesAddition>("BrightPayModel.DirectorsFeesAdditionDirectorsFeesAdditionDepartmentAssociation", "DirectorsFeesAddition", value);
                }
            }
        }

        #endregion
        #region IDepartmentAssociation

        /// <summary>
        /// The owning addition as seen through the interface. It is null when no owner is related,
        /// and the weighting guard tests for that.
        /// </summary>
        public IEntityWithDepartmentAssociations Entity
        {
            get
            {
                return DirectorsFeesAddition;
            }
        }

        /// <summary>
        /// A plain flag that nothing in this class sets. While it is true, Weighting changes skip
        /// UpdateOtherWeightings.
        /// </summary>
        public bool IsUpdating { get; set; }

        #endregion
    }
}
