/*
 * Stores one weighting for a pair of savings scheme transaction and department as an Entity
 * Framework change-tracked entity keyed by both ids. Each scalar setter does nothing for an
 * unchanged value; otherwise it wraps the write in ReportPropertyChanging and
 * ReportPropertyChanged so the object context records the edit. A Weighting change then runs
 * OnWeightingChanged. That method calls UpdateOtherWeightings only when the entity is attached,
 * its transaction is reachable through Entity and IsUpdating is false. The navigation properties
 * keep no fields and read and write both relationship ends through the RelationshipManager.
 */
namespace Belvovan.IE.BrightPay.Data {
    using System;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="SavingsSchemeTransactionDepartmentAssociation")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class SavingsSchemeTransactionDepartmentAssociation : EntityObject, IDepartmentAssociation {
        /// <summary>
        /// Backing fields for the three mapped columns; within this class they are written only
        /// through the properties below, so every change is reported to the tracker.
        /// </summary>
        private long _SavingsSchemeTransactionId;
        private long _DepartmentId;
        private decimal _Weighting;
        /// <summary>
        /// This and DepartmentId both carry EntityKeyProperty=true, so the pair of ids together
        /// identifies one row, and a department can appear at most once per transaction.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long SavingsSchemeTransactionId {
            get {
                return this._SavingsSchemeTransactionId;
            }
            set {
                // Returning early on an equal value means reassigning the current id raises no
                // change events and leaves the entity state as it was.
                if ((this._SavingsSchemeTransactionId != value)) {
                    // Changing is reported before the field is written and Changed after it, so
                    // the state manager sees the old value, then the new one, in that order.
                    this.ReportPropertyChanging("SavingsSchemeTransactionId");
                    this._SavingsSchemeTransactionId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("SavingsSchemeTransactionId");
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
        /// <summary>
        /// Not part of the key, and the only scalar property whose setter does further work after
        /// storing the value.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal Weighting {
            get {
                return this._Weighting;
            }
            set {
                // Writing 0.5 over an existing 0.5 stops here, so the entity is neither marked
                // modified nor are other weightings touched.
                if ((this._Weighting != value)) {
                    this.ReportPropertyChanging("Weighting");
                    this._Weighting = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Weighting");
                    // Runs after ReportPropertyChanged, so the new weighting is already stored and
                    // reported when UpdateOtherWeightings is reached.
                    this.OnWeightingChanged();
                }
            }
        }
        /// <summary>
        /// Each guard stops the cascade: IsUpdating lets a caller write Weighting without
        /// re-triggering it, a detached entity is skipped, and Entity is null when no transaction
        /// is linked. Example: with IsUpdating true, setting Weighting from 0.4 to 0.6 stores 0.6
        /// and returns here without calling UpdateOtherWeightings.
        /// </summary>
        private void OnWeightingChanged() {
            if (this.IsUpdating || this.EntityState == EntityState.Detached || this.Entity == null)
                return;
            this.UpdateOtherWeightings(null);
        }
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentSavingsSchemeTransactionDepartmentAssociation", "Department")]
        public Department Department {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentSavingsSchemeTransactionDepartmentAssociation", "Department").Value;
            }
            set {
                ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentSavingsSchemeTransactionDepartmentAssociation", "Department").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Department> DepartmentReference {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentSavingsSchemeTransactionDepartmentAssociation", "Department");
            }
            set {
                // A null assignment is ignored, leaving the existing reference in place rather
                // than clearing it.
                if ((value != null)) {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentSavingsSchemeTransactionDepartmentAssociation", "Department", value);
                }
            }
        }
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SavingsSchemeTransactionSavingsSchemeTransactionDepartmentAssociation", "SavingsSchemeTransaction")]
        public SavingsSchemeTransaction SavingsSchemeTransaction {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<SavingsSchemeTransaction>("BrightPayModel.SavingsSchemeTransactionSavingsSchemeTransactionDepartmentAssociation", "SavingsSchemeTransaction").Value;
            }
            set {
                ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<SavingsSchemeTransaction>("BrightPayModel.SavingsSchemeTransactionSavingsSchemeTransactionDepartmentAssociation", "SavingsSchemeTransaction").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<SavingsSchemeTransaction> SavingsSchemeTransactionReference {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<SavingsSchemeTransaction>("BrightPayModel.SavingsSchemeTransactionSavingsSchemeTransactionDepartmentAssociation", "SavingsSchemeTransaction");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<SavingsSchemeTransaction>("BrightPayModel.SavingsSchemeTransactionSavingsSchemeTransactionDepartmentAssociation", "SavingsSchemeTransaction", value);
                }
            }
        }

        /// <summary>
        /// Exposes the owning transaction through the association interface; null when none is
        /// linked, which OnWeightingChanged treats as nothing to update.
        /// </summary>
        public IEntityWithDepartmentAssociations Entity => SavingsSchemeTransaction;

        /// <summary>
        /// Carries no Edm or DataMember attribute, so it is not a mapped column and is skipped by
        /// the data contract serializer; within this class it only gates OnWeightingChanged.
        /// </summary>
        public bool IsUpdating { get; set; }
    }
}
