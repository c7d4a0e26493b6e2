/*
 * Turns one alignment lookup row into an Entity Framework entity with an Id key and a required
 * Name, both written through setters that notify the object context. ContractsSettings refers to
 * it through two distinct associations, and each one surfaces here as a separate collection that
 * the relationship manager resolves on request.
 */
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightContracts.Data
{
    
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightContractsModel", Name="HorizontalAlignment")]
    public class HorizontalAlignment : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Writing the current value back changes nothing and raises no events, so the
                // entity stays unmodified.
                if (_Id != value)
                {
                    // The notification pair must wrap the assignment so the tracker sees the value
                    // both before and after the change.
                    ReportPropertyChanging("Id");
                    _Id = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// Backing fields; only the setters above and below assign them, so no change bypasses
        /// tracking.
        /// </summary>
        private long _Id;
        private string _Name;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    ReportPropertyChanging("Name");
                    // Passing false marks Name as required: a null value makes SetValidValue throw
                    // a ConstraintException, and the old name stays in place.
                    _Name = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }

        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "HorizontalAlignmentContractsSettings", "ContractsSettings")]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityCollection<ContractsSettings> ContractsSettings
        {
            get
            {
                // Collection for the first of the two associations; its contents come from the
                // relationship manager, and edits to it change the tracked links.
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContractsSettings>("BrightContractsModel.HorizontalAlignmentContractsSettings", "ContractsSettings");
            }
            set
            {
                // A null value is skipped, so this setter can only initialize the collection,
                // never clear it.
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContractsSettings>("BrightContractsModel.HorizontalAlignmentContractsSettings", "ContractsSettings", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "HorizontalAlignmentContractsSettings1", "ContractsSettings")]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityCollection<ContractsSettings> ContractsSettings_1
        {
            get
            {
                // Backed by the second association rather than the first, so its members are
                // tracked apart from ContractsSettings even though both use the ContractsSettings
                // role.
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContractsSettings>("BrightContractsModel.HorizontalAlignmentContractsSettings1", "ContractsSettings");
            }
            set
            {
                // Ignores null in the same way as the first collection's setter.
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContractsSettings>("BrightContractsModel.HorizontalAlignmentContractsSettings1", "ContractsSettings", value);
                }
            }
        }

        #endregion
    }

    #endregion
    
}
