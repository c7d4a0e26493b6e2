using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightContracts.Data
{
    #region Entities
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightContractsModel", Name="ContractSection")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class ContractSection : EntityObject, IEntity
    {
        #region Primitive Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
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
        global::System.Data.Entity.EntityState IEntity.EntityState { get { return base.EntityState; } }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long ContractId
        {
            get
            {
                return _ContractId;
            }
            set
            {
                if (_ContractId != value)
                {
                    ReportPropertyChanging("ContractId");
                    _ContractId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ContractId");
                }
            }
        }
        private long _ContractId;
    
        /// <summary>
        /// Specifies, whether a section is defined by a user or the BrightContracts
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsUserDefined
        {
            get
            {
                return _IsUserDefined;
            }
            set
            {
                if (_IsUserDefined != value)
                {
                    ReportPropertyChanging("IsUserDefined");
                    _IsUserDefined = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUserDefined");
                }
            }
        }
        private bool _IsUserDefined;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Title
        {
            get
            {
                return _Title;
            }
            set
            {
                if (_Title != value)
                {
                    ReportPropertyChanging("Title");
                    _Title = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Title");
                }
            }
        }
        private global::System.String _Title;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    ReportPropertyChanging("Description");
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                }
            }
        }
        private global::System.String _Description;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Content
        {
            get
            {
                return _Content;
            }
            set
            {
                if (_Content != value)
                {
                    ReportPropertyChanging("Content");
                    _Content = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Content");
                }
            }
        }
        private global::System.String _Content;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsTitleHidden
        {
            get
            {
                return _IsTitleHidden;
            }
            set
            {
                if (_IsTitleHidden != value)
                {
                    ReportPropertyChanging("IsTitleHidden");
                    _IsTitleHidden = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsTitleHidden");
                }
            }
        }
        private bool _IsTitleHidden;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsAmended
        {
            get
            {
                return _IsAmended;
            }
            set
            {
                if (_IsAmended != value)
                {
                    ReportPropertyChanging("IsAmended");
                    _IsAmended = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAmended");
                }
            }
        }
        private bool _IsAmended;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long Order
        {
            get
            {
                return _Order;
            }
            set
            {
                if (_Order != value)
                {
                    ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                }
            }
        }
        private long _Order;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> ParentSectionId
        {
            get
            {
                return _ParentSectionId;
            }
            set
            {
                if (_ParentSectionId != value)
                {
                    ReportPropertyChanging("ParentSectionId");
                    _ParentSectionId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ParentSectionId");
                }
            }
        }
        private Nullable<long> _ParentSectionId;
    
        /// <summary>
        /// The admin which added these contract text or which is responsible for the contract text
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> AdminId
        {
            get
            {
                return _AdminId;
            }
            set
            {
                if (_AdminId != value)
                {
                    ReportPropertyChanging("AdminId");
                    _AdminId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdminId");
                }
            }
        }
        private Nullable<long> _AdminId;
    
        /// <summary>
        /// The datetime of the last update of the contract text
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> AdminDateLastUpdated
        {
            get
            {
                return _AdminDateLastUpdated;
            }
            set
            {
                if (_AdminDateLastUpdated != value)
                {
                    ReportPropertyChanging("AdminDateLastUpdated");
                    _AdminDateLastUpdated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdminDateLastUpdated");
                }
            }
        }
        private Nullable<global::System.DateTime> _AdminDateLastUpdated;
    
        #endregion
    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "ContractContractSection", "Contract")]
        public Contract Contract
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Contract>("BrightContractsModel.ContractContractSection", "Contract").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Contract>("BrightContractsModel.ContractContractSection", "Contract").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Contract> ContractReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Contract>("BrightContractsModel.ContractContractSection", "Contract");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Contract>("BrightContractsModel.ContractContractSection", "Contract", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "ContractSectionContractSection", "ContractSection1")]
        public EntityCollection<ContractSection> ChildSections
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContractSection>("BrightContractsModel.ContractSectionContractSection", "ContractSection1");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContractSection>("BrightContractsModel.ContractSectionContractSection", "ContractSection1", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "ContractSectionContractSection", "ContractSection")]
        public ContractSection ParentSection
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContractSection>("BrightContractsModel.ContractSectionContractSection", "ContractSection").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContractSection>("BrightContractsModel.ContractSectionContractSection", "ContractSection").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<ContractSection> ParentSectionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContractSection>("BrightContractsModel.ContractSectionContractSection", "ContractSection");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ContractSection>("BrightContractsModel.ContractSectionContractSection", "ContractSection", value);
                }
            }
        }

        /// <summary>
        /// the converted content string into a gui component
        /// </summary>
        public System.Windows.Documents.FlowDocument ContentDocument
        {
            get 
            { 
                if (string.IsNullOrEmpty(Content))
                {
                    return new System.Windows.Documents.FlowDocument();
                }
                return (System.Windows.Documents.FlowDocument) System.Windows.Markup.XamlReader.Parse("<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" + Content + "</FlowDocument>"); 
            }
            set
            {
                Content = (value != null) ? System.Text.RegularExpressions.Regex.Replace(System.Windows.Markup.XamlWriter.Save(value), @"\<\/?FlowDocument[^\>]*\>", "") : null;
            }
        }

        /// <summary>
        /// deletes the section with all its childs
        /// </summary>
        public void Delete(Entities context)
        {
            foreach (var childSection in ChildSections.ToList())
                childSection.Delete(context);

            context.DeleteObject(this);
        }

        #endregion
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightContractsModel", Name="ContractSectionsDefinition")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class ContractSectionsDefinition : EntityObject, IEntity
    {
        #region Primitive Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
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
        global::System.Data.Entity.EntityState IEntity.EntityState { get { return base.EntityState; } }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                if (_Date != value)
                {
                    ReportPropertyChanging("Date");
                    _Date = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Date");
                }
            }
        }
        private global::System.DateTime _Date;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Content
        {
            get
            {
                return _Content;
            }
            set
            {
                if (_Content != value)
                {
                    ReportPropertyChanging("Content");
                    _Content = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Content");
                }
            }
        }
        private global::System.String _Content;
    
        #endregion
    
    }
    #endregion
}
