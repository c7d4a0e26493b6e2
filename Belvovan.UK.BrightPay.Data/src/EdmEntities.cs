/*
 * Defines two Entity Framework ObjectContext entity classes of the BrightPayModel model,
 * StatutoryPaymentMethod and Title, each with a long key Id and a required Name. Scalar setters
 * report to the change tracker only when the value really differs. StatutoryPaymentMethod's
 * navigation collections come from the entity's RelationshipManager by relationship and role name,
 * so those strings must match the model. Both classes are set up for DataContract serialization
 * with reference preservation, while XML and SOAP serialization skip the navigation collections.
 */
namespace Belvovan.UK.BrightPay.Data
{
    using System;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// IsReference = true makes the data contract serializer keep object identity, so an entity
    /// reached twice, or through a cycle between a payment method and its leave records, is written
    /// once and then referenced.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "BrightPayModel", Name = "StatutoryPaymentMethod")]
    public class StatutoryPaymentMethod : EntityObject
    {
        /// <summary>
        /// EntityKeyProperty = true marks Id as the key the context uses to identify and attach
        /// this entity.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember()]
        public long Id
        {
            get { return _Id; }
            set
            {
                // Skipping equal values avoids change notifications, and marking the entity
                // modified, for an assignment that changes nothing.
                if (_Id != value)
                {
                    // ReportPropertyChanging must come before the field changes and
                    // ReportPropertyChanged after it, so the change tracker sees the old and the
                    // new value in that order.
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    ReportPropertyChanging("Name");
                    // With isNullable false, SetValidValue rejects null with a
                    // ConstraintException, keeping Name non-null as the model's IsNullable = false
                    // requires; the field then keeps its old value.
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;

        /// <summary>
        /// Navigation collections are written by the data contract serializer but left out of XML
        /// and SOAP serialization by the ignore attributes.
        /// </summary>
        [EdmRelationshipNavigationProperty("BrightPayModel", "StatutoryPaymentMethodAdditionalPaternityLeave", "AdditionalPaternityLeave")]
        [SoapIgnore()]
        [DataMember()]
        [XmlIgnore()]
        public EntityCollection<AdditionalPaternityLeave> AdditionalPaternityLeaves
        {
            // The collection is looked up by the qualified relationship name and the target role
            // name; both strings must match the model's association, or the lookup fails.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdditionalPaternityLeave>("BrightPayModel.StatutoryPaymentMethodAdditionalPaternityLeave", "AdditionalPaternityLeave"); }
            // Assigning null is ignored, and InitializeRelatedCollection attaches a non-null
            // collection as this end of the relationship.
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AdditionalPaternityLeave>("BrightPayModel.StatutoryPaymentMethodAdditionalPaternityLeave", "AdditionalPaternityLeave", value); } }
        }
        
        [EdmRelationshipNavigationProperty("BrightPayModel", "StatutoryPaymentMethodAdditionalPaternityLeaveForAdoption", "AdditionalPaternityLeaveForAdoption")]
        [SoapIgnore()]
        [DataMember()]
        [XmlIgnore()]
        public EntityCollection<AdditionalPaternityLeaveForAdoption> AdditionalPaternityLeavesForAdoption
        {
            // This follows the same getter and setter rules as AdditionalPaternityLeaves, for the
            // adoption variant of the association.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdditionalPaternityLeaveForAdoption>("BrightPayModel.StatutoryPaymentMethodAdditionalPaternityLeaveForAdoption", "AdditionalPaternityLeaveForAdoption"); }
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AdditionalPaternityLeaveForAdoption>("BrightPayModel.StatutoryPaymentMethodAdditionalPaternityLeaveForAdoption", "AdditionalPaternityLeaveForAdoption", value); } }
        }
        
        /// <summary>
        /// The remaining collections use the same pattern and differ only in relationship and role
        /// names.
        /// </summary>
        [EdmRelationshipNavigationProperty("BrightPayModel", "StatutoryPaymentMethodAdoptionLeave", "AdoptionLeave")]
        [SoapIgnore()]
        [DataMember()]
        [XmlIgnore()]
        public EntityCollection<AdoptionLeave> AdoptionLeaves
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdoptionLeave>("BrightPayModel.StatutoryPaymentMethodAdoptionLeave", "AdoptionLeave"); }
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AdoptionLeave>("BrightPayModel.StatutoryPaymentMethodAdoptionLeave", "AdoptionLeave", value); } }
        }
        
        [EdmRelationshipNavigationProperty("BrightPayModel", "StatutoryPaymentMethodMaternityLeave", "MaternityLeave")]
        [SoapIgnore()]
        [DataMember()]
        [XmlIgnore()]
        public EntityCollection<MaternityLeave> MaternityLeaves
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<MaternityLeave>("BrightPayModel.StatutoryPaymentMethodMaternityLeave", "MaternityLeave"); }
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<MaternityLeave>("BrightPayModel.StatutoryPaymentMethodMaternityLeave", "MaternityLeave", value); } }
        }
        
        [EdmRelationshipNavigationProperty("BrightPayModel", "StatutoryPaymentMethodOrdinaryPaternityLeave", "OrdinaryPaternityLeave")]
        [SoapIgnore()]
        [DataMember()]
        [XmlIgnore()]
        public EntityCollection<OrdinaryPaternityLeave> OrdinaryPaternityLeaves
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<OrdinaryPaternityLeave>("BrightPayModel.StatutoryPaymentMethodOrdinaryPaternityLeave", "OrdinaryPaternityLeave"); }
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<OrdinaryPaternityLeave>("BrightPayModel.StatutoryPaymentMethodOrdinaryPaternityLeave", "OrdinaryPaternityLeave", value); } }
        }
        
        [EdmRelationshipNavigationProperty("BrightPayModel", "StatutoryPaymentMethodOrdinaryPaternityLeaveForAdoption", "OrdinaryPaternityLeaveForAdoption")]
        [SoapIgnore()]
        [DataMember()]
        [XmlIgnore()]
        public EntityCollection<OrdinaryPaternityLeaveForAdoption> OrdinaryPaternityLeavesForAdoption
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<OrdinaryPaternityLeaveForAdoption>("BrightPayModel.StatutoryPaymentMethodOrdinaryPaternityLeaveForAdoption", "OrdinaryPaternityLeaveForAdoption"); }
            set { if ((value != null)) { ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<OrdinaryPaternityLeaveForAdoption>("BrightPayModel.StatutoryPaymentMethodOrdinaryPaternityLeaveForAdoption", "OrdinaryPaternityLeaveForAdoption", value); } }
        }
    }
    
    /// <summary>
    /// Title also implements IEntity, whose EntityState member is supplied explicitly below.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "BrightPayModel", Name = "Title")]
    public class Title : EntityObject, IEntity
    {
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember()]
        public long Id
        {
            get { return _Id; }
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
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Name
        {
            get { return _Name; }
            set
            {
                // Strings compare by value here, so assigning an equal string raises no change
                // notification.
                if (_Name != value)
                {
                    ReportPropertyChanging("Name");
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;

        /// <summary>
        /// This explicit implementation forwards IEntity.EntityState to the state that EntityObject
        /// already tracks, so code holding an IEntity can read it without knowing the concrete
        /// class.
        /// </summary>
        System.Data.Entity.EntityState IEntity.EntityState
        {
            get { return EntityState; }
        }
    }
}
