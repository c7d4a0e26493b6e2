/*
 * Lookup entity pairing an integer key with a required name. ContractsSettings rows relate to it
 * through two distinct associations, HeaderOrFooterVisibilityContractsSettings and
 * HeaderOrFooterVisibilityContractsSettings1, each exposed as its own collection. That lets one
 * settings row refer to two different visibility values. Scalar setters raise change notifications
 * only when the value actually changes.
 */
using System;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.IE.BrightContracts.Data
{
    [EdmEntityType(NamespaceName = "BrightContracts", Name = "HeaderOrFooterVisibility")]
    [DataContract(IsReference = true)]
    [Serializable()]
    public class HeaderOrFooterVisibility : EntityObject
    {
        private int _Id;
        private string _Name;
        
        /// <summary>
        /// Entity key; assigning the current value again raises no notifications.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember()]
        public int Id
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
        
        /// <summary>
        /// Required name; passing false to SetValidValue makes it reject null.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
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
        /// <summary>
        /// Settings reached through the second association,
        /// HeaderOrFooterVisibilityContractsSettings1, which is tracked separately from
        /// ContractsSettings. The setter ignores null and otherwise initializes the relationship
        /// with the given collection.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("BrightContracts", "HeaderOrFooterVisibilityContractsSettings1", "ContractsSettings")]
        public EntityCollection<ContractsSettings> ContractsSettings_1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContractsSettings>("BrightContracts.HeaderOrFooterVisibilityContractsSettings1", "ContractsSettings");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContractsSettings>("BrightContracts.HeaderOrFooterVisibilityContractsSettings1", "ContractsSettings", value);
                }
            }
        }
        /// <summary>
        /// Settings reached through the first association,
        /// HeaderOrFooterVisibilityContractsSettings; like ContractsSettings_1, its setter ignores
        /// null.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("BrightContracts", "HeaderOrFooterVisibilityContractsSettings", "ContractsSettings")]
        public EntityCollection<ContractsSettings> ContractsSettings
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContractsSettings>("BrightContracts.HeaderOrFooterVisibilityContractsSettings", "ContractsSettings");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContractsSettings>("BrightContracts.HeaderOrFooterVisibilityContractsSettings", "ContractsSettings", value);
                }
            }
        }
    }
}
