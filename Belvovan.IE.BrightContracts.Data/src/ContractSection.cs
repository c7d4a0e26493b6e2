/*
 * Maps one contract section row for an Entity Framework object context. Each scalar property keeps
 * a backing field and reports edits to the change tracker. The navigation properties resolve,
 * through the relationship manager, the owning contract and the parent and child sections of a
 * self-referencing association, so sections form a tree. ContentDocument converts between the XAML
 * fragment held in Content and a WPF FlowDocument. Delete walks that tree depth-first and marks
 * each loaded descendant for deletion before the section itself.
 */
namespace Belvovan.IE.BrightContracts.Data
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using System.Xml.Serialization;

    #endregion

    /// <summary>
    /// Represents a business contract section.
    /// </summary>
    /// <changed date="14/09/2010">
    /// * Added 'Order' property.
    /// </changed>
    /// <changed date="08/10/2010">
    /// * Added 'ParentSection' and 'ChildSections' properties.
    /// </changed>
    /// <changed date="18/06/2011">
    /// * Added 'ContentDocument' property.
    /// </changed>
    /// <changed date="08/08/2011">
    /// * Added 'IsTitleHidden' property.
    /// </changed>
    /// <changed date="19/05/2012">
    /// * Added 'AdminId' and 'AdminDateLastUpdated' properties.
    /// </changed>
	[Serializable, 
	 EdmEntityType(NamespaceName="BrightContracts", Name="ContractSection"), 
	 DataContract(IsReference=true)]
	public class ContractSection : EntityObject, IEntityWithId
	{
        #region Id Property

        /// <summary>
        /// Backing field for the entity key; the key attribute on Id makes it the value the context
        /// uses to identify a tracked section.
        /// </summary>
        private int _Id;
		[EdmScalarProperty(EntityKeyProperty=true, IsNullable=false), 
         DataMember]
		public int Id
		{
			get
			{
				return _Id;
			}
            set
            {
                // The equality check skips notification when the value is unchanged, so assigning
                // the same value does not mark the entity modified. Every scalar setter here uses
                // the order compare, report changing, assign, report changed; the changing call
                // comes before the assignment so the tracker can still see the old value.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }

        #endregion

        #region ContractId Property

        /// <summary>
        /// Foreign key of the owning contract, kept as a plain scalar beside the Contract
        /// navigation property; this class does not copy one into the other.
        /// </summary>
        private int _ContractId;

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false), 
         DataMember]
		public int ContractId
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

        #endregion

        #region IsUserDefined Property

        private bool _IsUserDefined;

        /// <summary>
        /// Gets or sets whether the section is user-defined.
        /// </summary>
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), 
         DataMember]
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

        #endregion

        #region Title Property

        private string _Title;

        /// <summary>
        /// Gets or sets the section title.
        /// </summary>
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), 
         DataMember]
		public string Title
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
                    // Passing false makes SetValidValue reject null to match the non-nullable
                    // mapping, so assigning null to Title throws instead of being stored.
                    _Title = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Title");
                }
            }
        }

        #endregion

        #region Description Property

        private string _Description;

        /// <summary>
        /// Gets or sets the section description.
        /// </summary>
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), 
         DataMember]
		public string Description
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
                    // Passing true lets null through, so Description can be cleared.
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                }
            }
        }

        #endregion

        #region Content Property

        /// <summary>
        /// ContentDocument reads and writes this as a XAML fragment with no FlowDocument root
        /// element.
        /// </summary>
        private string _Content;

		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), 
         DataMember]
		public string Content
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

        #endregion

        #region IsTitleHidden Property

        private bool _IsTitleHidden;

        /// <summary>
        /// Gets or sets whether the section title is hidden.
        /// </summary>
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), 
         DataMember]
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

        #endregion

        #region IsAmended Property

        private bool _IsAmended;

        /// <summary>
        /// Gets or sets whether the section has been amended.
        /// </summary>
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), 
         DataMember]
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

        #endregion

        #region Order Property

        /// <summary>
        /// Plain integer with no range check; nothing in this class keeps it unique among sibling
        /// sections.
        /// </summary>
        private int _Order;

        /// <summary>
        /// Gets or sets the order of the contract section.
        /// </summary>
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), 
         DataMember]
        public int Order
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

        #endregion

        #region ParentSectionId Property

        /// <summary>
        /// Nullable because a section need not have a parent; it is separate from ParentSection and
        /// is not synchronised with it here.
        /// </summary>
        private int? _ParentSectionId;

        /// <summary>
        /// Gets or sets the id of the section containing the section.
        /// </summary>
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = true),
		DataMember]
        public int? ParentSectionId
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

        #endregion

        #region AdminId Property

        private int? _AdminId;

        /// <summary>
        /// Gets or sets the id of the administrator that last modified the section.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true),
        DataMember]
        public int? AdminId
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

        #endregion

        #region AdminDateLastUpdated Property

        /// <summary>
        /// Stays null until set; no setter in this class fills it automatically when another
        /// property changes.
        /// </summary>
        private DateTime? _AdminDateLastUpdated;

        /// <summary>
        /// Gets or sets the date that the section was last modified by an administrator.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true),
        DataMember]
        public DateTime? AdminDateLastUpdated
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

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightContracts", "ContractContractSection", "Contract")]
        public Contract Contract
        {
            get
            {
                // Each read asks the relationship manager for the "Contract" end of the
                // ContractContractSection association and returns its Value, which is null when no
                // contract is attached or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Contract>("BrightContracts.ContractContractSection", "Contract").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Contract>("BrightContracts.ContractContractSection", "Contract").Value = value;
            }
        }

		[Browsable(false)]
        [DataMember]
        public EntityReference<Contract> ContractReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Contract>("BrightContracts.ContractContractSection", "Contract");
            }
            set
            {
                // A null assignment is ignored and the current reference kept; a non-null
                // reference is passed to InitializeRelatedReference, the route for a reference
                // object supplied from outside, for example by the data-contract serializer since
                // this is a DataMember.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Contract>("BrightContracts.ContractContractSection", "Contract", value);
                }
            }
        }

        #region ChildSections

        /// <summary>
        /// Gets or sets the sections contained within this section.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightContracts", "ContractSectionContractSection", "ContractSection1")]
        public EntityCollection<ContractSection> ChildSections
        {
            get
            {
                // "ContractSection1" is the child end of the self-association and
                // "ContractSection", used by ParentSection, the parent end; exchanging the role
                // names would invert the tree.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ContractSection>("BrightContracts.ContractSectionContractSection", "ContractSection1");
            }
            set
            {
                // As with the reference setters, null is ignored and a supplied collection is
                // handed to InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ContractSection>("BrightContracts.ContractSectionContractSection", "ContractSection1", value);
                }
            }
        }

        #endregion

        #region ParentSection

        /// <summary>
        /// Gets or sets the section containing this section.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightContracts", "ContractSectionContractSection", "ContractSection")]
        public ContractSection ParentSection
        {
            get
            {
                // Returns null for a section with no parent or whose parent is not loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContractSection>("BrightContracts.ContractSectionContractSection", "ContractSection").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContractSection>("BrightContracts.ContractSectionContractSection", "ContractSection").Value = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<ContractSection> ParentSectionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContractSection>("BrightContracts.ContractSectionContractSection", "ContractSection");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ContractSection>("BrightContracts.ContractSectionContractSection", "ContractSection", value);
                }
            }
        }

        #endregion

        #endregion

        #region ContentDocument Property

        /// <summary>
        /// Gets the section content as a <see cref="FlowDocument"/>.
        /// </summary>
        public FlowDocument ContentDocument
        {
            get
            {
                // Null or empty Content yields a new empty FlowDocument instead of a parse error;
                // otherwise the fragment is wrapped in a FlowDocument root carrying the WPF
                // presentation namespace so its elements resolve in XamlReader.Parse. Each read
                // builds a new document, so edits to it persist only when it is assigned back.
                if (String.IsNullOrEmpty(Content))
                    return new FlowDocument();
                else
                    return (FlowDocument)XamlReader.Parse(@"<FlowDocument xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"">" + Content + @"</FlowDocument>");
            }
            set
            {
                // Null clears Content. Otherwise XamlWriter.Save serialises the document and the
                // regex strips each opening and closing FlowDocument tag, keeping the inner
                // markup: saved <FlowDocument ...><Paragraph>Hi</Paragraph></FlowDocument> is
                // stored as <Paragraph>Hi</Paragraph>, which the getter wraps again. Any
                // attributes on the root element are lost with it.
                Content = value == null ? null : 
                    System.Text.RegularExpressions.Regex.Replace(XamlWriter.Save(value), @"\<\/?FlowDocument[^\>]*\>", "");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Deletes the <see cref="ContractSection"/>.
        /// </summary>
        /// <param name="context">An <see cref="Entities"/> context.</param>
        public void Delete(Entities context)
        {
            // ToList copies the children first because deleting a section removes it from its
            // parent's ChildSections, and enumerating that live collection while it changes would
            // throw. Recursion marks grandchildren before children and children before this
            // section; only children already loaded into ChildSections are visited.
            foreach (ContractSection childSection in ChildSections.ToList())
                childSection.Delete(context);

            // DeleteObject marks this section Deleted in the given context; the row is removed
            // only when that context saves changes.
            context.DeleteObject(this);
        }

        #endregion

        #region IEntity Members

        /// <summary>
        /// Explicit interface implementation that forwards to the EntityState inherited from
        /// EntityObject, so code holding the entity through IEntity can read its tracking state.
        /// </summary>
        EntityState IEntity.EntityState
        {
            get { return EntityState; }
        }

        #endregion
    }
}
