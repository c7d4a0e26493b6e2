/*
 * Links one lump sum addition to one department with a decimal weighting, as an Entity Framework
 * entity whose key is the pair of ids. Each scalar setter reports to the change tracker only when
 * the value actually differs. The navigation properties read and write through the relationship
 * manager rather than through fields. A change to Weighting on an attached association that
 * belongs to a lump sum addition is passed on to
 * IDepartmentAssociationExtensions.UpdateOtherWeightings, unless IsUpdating is set. Entity exposes
 * the owning lump sum addition through the IEntityWithDepartmentAssociations interface.
 */
namespace Belvovan.IE.BrightPay.Data {
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using System.Data;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.Entity.Core.Objects;

    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="LumpSumAdditionDepartmentAssociation")]
    public class LumpSumAdditionDepartmentAssociation : EntityObject, IDepartmentAssociation {
        
        private long _LumpSumAdditionId;
        
        private long _DepartmentId;
        
        private decimal _Weighting;

        /// <summary>
        /// Together with DepartmentId this forms the entity key, so one context can hold at most
        /// one association for a given lump sum addition and department pair.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long LumpSumAdditionId {
            get {
                return this._LumpSumAdditionId;
            }
            set {
                // Assigning the current value does nothing, so no change is reported and the
                // entity is not marked as modified.
                if ((this._LumpSumAdditionId != value)) {
                    // The change is reported before the field is written so the tracker can still
                    // read the original value.
                    this.ReportPropertyChanging("LumpSumAdditionId");
                    this._LumpSumAdditionId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("LumpSumAdditionId");
                }
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long DepartmentId {
            get {
                return this._DepartmentId;
            }
            set {
                if ((this._DepartmentId != value)) {
                    this.ReportPropertyChanging("DepartmentId");
                    this._DepartmentId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DepartmentId");
                }
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal Weighting {
            get {
                return this._Weighting;
            }
            set {
                if ((this._Weighting != value)) {
                    this.ReportPropertyChanging("Weighting");
                    this._Weighting = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Weighting");
                    // This runs after ReportPropertyChanged, so the new weighting is already
                    // stored when the follow-up runs. An unchanged value never reaches this line.
                    this.OnWeightingChanged();
                }
            }
        }

        void OnWeightingChanged() {
            // A caller that sets IsUpdating to true before assigning Weighting stores the value
            // without the follow-up call.
            if (IsUpdating)
                return;

            // A detached association, or one not yet related to a lump sum addition, is skipped.
            // This lets weightings be assigned while a new association is still being built up.
            if ((EntityState == System.Data.Entity.EntityState.Detached)
                || (Entity == null))
                return;

            IDepartmentAssociationExtensions.UpdateOtherWeightings(this, null);
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentLumpSumAdditionDepartmentAssociation", "Department")]
        public Department Department {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentLumpSumAdditionDepartmentAssociation", "Department").Value;
            }
            set {
                ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentLumpSumAdditionDepartmentAssociation", "Department").Value = value;
            }
        }
        
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Department> DepartmentReference {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentLumpSumAdditionDepartmentAssociation", "Department");
            }
            set {
                // A null reference is ignored rather than clearing the relationship; assigning
                // null to Department is what removes the related department.
                if ((value != null)) {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentLumpSumAdditionDepartmentAssociation", "Department", value);
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "LumpSumAdditionLumpSumAdditionDepartmentAssociation", "LumpSumAddition")]
        public LumpSumAddition LumpSumAddition {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<LumpSumAddition>("BrightPayModel.LumpSumAdditionLumpSumAdditionDepartmentAssociation", "LumpSumAddition").Value;
            }
            set {
                ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<LumpSumAddition>("BrightPayModel.LumpSumAdditionLumpSumAdditionDepartmentAssociation", "LumpSumAddition").Value = value;
            }
        }
        
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<LumpSumAddition> LumpSumAdditionReference {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<LumpSumAddition>("BrightPayModel.LumpSumAdditionLumpSumAdditionDepartmentAssociation", "LumpSumAddition");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<LumpSumAddition>("BrightPayModel.LumpSumAdditionLumpSumAdditionDepartmentAssociation", "LumpSumAddition", value);
                }
            }
        }

        /// <summary>
        /// Returns the related lump sum addition, or null when none is related; OnWeightingChanged
        /// relies on that null to skip the update.
        /// </summary>
        public IEntityWithDepartmentAssociations Entity {
            get {
                return this.LumpSumAddition;
            }
        }

        /// <summary>
        /// This is a plain flag with no EDM or DataMember attribute, so it is neither persisted,
        /// change-tracked nor serialized by data contract. It stays as set until a caller resets
        /// it.
        /// </summary>
        public bool IsUpdating { get; set; }
    }
}
