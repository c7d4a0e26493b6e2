/*
 * An Entity Framework entity links a savings scheme transaction to a department, with a decimal
 * weighting, and is keyed on the pair of ids. Each scalar setter reports to the change tracker
 * only when the new value differs from the old one. After a weighting change, the Weighting hook
 * calls UpdateOtherWeightings, but only if the row is attached, is not flagged as updating, and
 * has an owning transaction. The constructor subscribes to both navigation references, so
 * relinking either end raises a property-changed notification under the navigation's name.
 */
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="SavingsSchemeTransactionDepartmentAssociation")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class SavingsSchemeTransactionDepartmentAssociation : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject, IHasCollectionTracking, IDepartmentAssociation
    {
        private bool _isReloadingEntityCollection;

        /// <summary>
        /// The interface method is implemented explicitly, so it can only be reached through the
        /// cast. Running it here gives every instance its AssociationChanged handlers, whether it
        /// was created by the context or with new.
        /// </summary>
        public SavingsSchemeTransactionDepartmentAssociation()
        {
            ((IHasCollectionTracking)this).InitializeCollectionTracking();
        }

        #region Primitive Properties
    
        /// <summary>
        /// Both this id and DepartmentId are marked as entity keys, so a transaction can have at
        /// most one association row per department.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long SavingsSchemeTransactionId
        {
            get
            {
                return _SavingsSchemeTransactionId;
            }
            set
            {
                // Assigning the same value skips every hook and event, so the entity is not marked
                // modified.
                if (_SavingsSchemeTransactionId != value)
                {
                    // ReportPropertyChanging must come before the field write and
                    // ReportPropertyChanged after it. That order lets the change tracker record
                    // the original value. A partial hook with no body, like this one, is dropped
                    // together with its calls under C# partial-method rules.
                    OnSavingsSchemeTransactionIdChanging(value);
                    ReportPropertyChanging("SavingsSchemeTransactionId");
                    _SavingsSchemeTransactionId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SavingsSchemeTransactionId");
                    OnSavingsSchemeTransactionIdChanged();
                }
            }
        }
        private long _SavingsSchemeTransactionId;
        partial void OnSavingsSchemeTransactionIdChanging(long value);
        partial void OnSavingsSchemeTransactionIdChanged();
    
        /// <summary>
        /// This is the second half of the composite key described on SavingsSchemeTransactionId.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    // The sequence matches the SavingsSchemeTransactionId setter: hook, report
                    // changing, store, report changed, hook.
                    OnDepartmentIdChanging(value);
                    ReportPropertyChanging("DepartmentId");
                    _DepartmentId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DepartmentId");
                    OnDepartmentIdChanged();
                }
            }
        }
        private long _DepartmentId;
        partial void OnDepartmentIdChanging(long value);
        partial void OnDepartmentIdChanged();
    
        /// <summary>
        /// Weighting is a required value but not part of the key, so it can be edited in place.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Weighting
        {
            get
            {
                return _Weighting;
            }
            set
            {
                // Example: changing 0.5 to 0.3 on an attached row raises both events and then
                // calls OnWeightingChanged. Writing 0.5 again when the value is already 0.5 does
                // nothing.
                if (_Weighting != value)
                {
                    OnWeightingChanging(value);
                    ReportPropertyChanging("Weighting");
                    _Weighting = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Weighting");
                    OnWeightingChanged();
                }
            }
        }
        private decimal _Weighting;
        partial void OnWeightingChanging(decimal value);
        partial void OnWeightingChanged();
        /// <summary>
        /// This runs after the new weighting is stored and reported, so UpdateOtherWeightings sees
        /// the new value on this row.
        /// </summary>
        partial void OnWeightingChanged()
        {
            // If IsUpdating is set to true before assigning, the weighting is stored without
            // starting another round of UpdateOtherWeightings. A caller that writes several
            // weightings can use this to avoid a call per assignment. Detached rows and rows with
            // no owning transaction are also skipped.
            if (IsUpdating || EntityState == System.Data.Entity.EntityState.Detached || Entity == null) return;
            // The call receives this association and a null argument.
            this.UpdateOtherWeightings(null);
        }
        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentSavingsSchemeTransactionDepartmentAssociation", "Department")]
        public Department Department
        {
            get
            {
                // The value comes from the relationship manager rather than a field. It is null
                // when no Department is attached or loaded.
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentSavingsSchemeTransactionDepartmentAssociation", "Department").Value;
            }
            set
            {
                ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentSavingsSchemeTransactionDepartmentAssociation", "Department").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityReference<Department> DepartmentReference
        {
            get
            {
                // The raw EntityReference is exposed here. The constructor's tracking setup hooks
                // its AssociationChanged event.
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentSavingsSchemeTransactionDepartmentAssociation", "Department");
            }
            set
            {
                // A null assignment is ignored. A non-null reference is installed through
                // InitializeRelatedReference, which lets the DataMember be restored.
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentSavingsSchemeTransactionDepartmentAssociation", "Department", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SavingsSchemeTransactionSavingsSchemeTransactionDepartmentAssociation", "SavingsSchemeTransaction")]
        public SavingsSchemeTransaction SavingsSchemeTransaction
        {
            get
            {
                // Like Department, this reads through the relationship manager and is null until a
                // transaction is related. It also backs the Entity property.
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SavingsSchemeTransaction>("BrightPayModel.SavingsSchemeTransactionSavingsSchemeTransactionDepartmentAssociation", "SavingsSchemeTransaction").Value;
            }
            set
            {
                ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SavingsSchemeTransaction>("BrightPayModel.SavingsSchemeTransactionSavingsSchemeTransactionDepartmentAssociation", "SavingsSchemeTransaction").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityReference<SavingsSchemeTransaction> SavingsSchemeTransactionReference
        {
            get
            {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SavingsSchemeTransaction>("BrightPayModel.SavingsSchemeTransactionSavingsSchemeTransactionDepartmentAssociation", "SavingsSchemeTransaction");
            }
            set
            {
                // This follows the same null rule as DepartmentReference.
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SavingsSchemeTransaction>("BrightPayModel.SavingsSchemeTransactionSavingsSchemeTransactionDepartmentAssociation", "SavingsSchemeTransaction", value);
                }
            }
        }

        /// <summary>
        /// Relationship changes do not pass through ReportPropertyChanged, so these handlers
        /// forward them as PropertyChanged events named after the navigation properties.
        /// </summary>
        void IHasCollectionTracking.InitializeCollectionTracking()
        {
            DepartmentReference.AssociationChanged += delegate { OnPropertyChanged("Department"); };
            SavingsSchemeTransactionReference.AssociationChanged += delegate { OnPropertyChanged("SavingsSchemeTransaction"); };
        }

        /// <summary>
        /// Entity is the owning transaction, seen through the department-association interface. The
        /// weighting hook checks it for null before doing any work.
        /// </summary>
        public IEntityWithDepartmentAssociations Entity => SavingsSchemeTransaction;
        /// <summary>
        /// IsUpdating is a plain flag with no mapping or DataMember attribute, so it is neither
        /// stored in the database nor serialized. Callers set and clear it around batched weighting
        /// writes.
        /// </summary>
        public bool IsUpdating { get; set; }
        #endregion
    
    }
}
