/*
 * Maps a privacy policy section as an Entity Framework EntityObject that can be persisted,
 * serialized and arranged in a tree. Each scalar setter sends a real change through its partial
 * Changing hook, ReportPropertyChanging, the validated assignment, ReportPropertyChanged and its
 * partial Changed hook, so the context sees the change. The navigation properties go through the
 * RelationshipManager to reach the owning PrivacyPolicy and a self-referencing parent/child
 * association. Content holds the inner XAML of a flow document, and Document converts it to and
 * from a FlowDocument. GetLevel, IsAncestorOf and IsDescendantOf walk up the ParentSection chain,
 * Revert restores content from the employer's section definition XML, and Delete removes a section
 * after all of its descendants.
 */
using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Net.Mail;
using System.Runtime.Serialization;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Xml;
using System.Xml.Serialization;
using System.Data;
using System.Data.Entity;
using Belvovan.Windows.Documents;

namespace Belvovan.UK.BrightContracts.Data
{
    /// <summary>
    /// There are no comments for PrivacyPolicySection in the schema.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightContractsModel", Name="PrivacyPolicySection")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PrivacyPolicySection : EntityObject, IEntity
    {
        #region Primitive Properties
    
        /// <summary>
        /// There are no comments for Id in the schema.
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
                // Only a real change goes through the notification sequence, so assigning the
                // current value raises no events and does not mark the entity modified.
                if (_Id != value)
                {
                    // An unimplemented partial method call is removed at compile time, so this
                    // hook and the Changed hook cost nothing unless another part of the class
                    // defines them.
                    OnIdChanging(value);
                    // The Changing report must come before the field is written and the Changed
                    // report after it, because the state manager uses them to record the original
                    // value and mark the property modified.
                    ReportPropertyChanging("Id");
                    // For value types SetValidValue returns the value it is given, so the key is
                    // stored as passed.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private long _Id;
        partial void OnIdChanging(long value);
        partial void OnIdChanged();
    
        /// <summary>
        /// There are no comments for Title in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
                    OnTitleChanging(value);
                    ReportPropertyChanging("Title");
                    // Passing false marks Title as non-nullable, so a null Title is rejected with
                    // an exception before the field changes.
                    _Title = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Title");
                    OnTitleChanged();
                }
            }
        }
        private string _Title;
        partial void OnTitleChanging(string value);
        partial void OnTitleChanged();
    
        /// <summary>
        /// There are no comments for Description in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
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
                    OnDescriptionChanging(value);
                    ReportPropertyChanging("Description");
                    // Passing true lets Description be null, matching IsNullable=true in the
                    // mapping attribute.
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                    OnDescriptionChanged();
                }
            }
        }
        private string _Description;
        partial void OnDescriptionChanging(string value);
        partial void OnDescriptionChanged();
    
        /// <summary>
        /// There are no comments for Content in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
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
                    OnContentChanging(value);
                    ReportPropertyChanging("Content");
                    // Content stores flow-document body markup without its FlowDocument root
                    // element; the Document property adds and strips that root.
                    _Content = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Content");
                    OnContentChanged();
                }
            }
        }
        private string _Content;
        partial void OnContentChanging(string value);
        partial void OnContentChanged();
    
        /// <summary>
        /// There are no comments for IsAmended in the schema.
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
                    OnIsAmendedChanging(value);
                    ReportPropertyChanging("IsAmended");
                    _IsAmended = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAmended");
                    OnIsAmendedChanged();
                }
            }
        }
        private bool _IsAmended;
        partial void OnIsAmendedChanging(bool value);
        partial void OnIsAmendedChanged();
    
        /// <summary>
        /// There are no comments for IsFlagged in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsFlagged
        {
            get
            {
                return _IsFlagged;
            }
            set
            {
                if (_IsFlagged != value)
                {
                    OnIsFlaggedChanging(value);
                    ReportPropertyChanging("IsFlagged");
                    _IsFlagged = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsFlagged");
                    OnIsFlaggedChanged();
                }
            }
        }
        private bool _IsFlagged;
        partial void OnIsFlaggedChanging(bool value);
        partial void OnIsFlaggedChanged();
    
        /// <summary>
        /// There are no comments for Order in the schema.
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
                    OnOrderChanging(value);
                    ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                    OnOrderChanged();
                }
            }
        }
        private long _Order;
        partial void OnOrderChanging(long value);
        partial void OnOrderChanged();
    
        /// <summary>
        /// There are no comments for DateLastUpdated in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> DateLastUpdated
        {
            get
            {
                return _DateLastUpdated;
            }
            set
            {
                // With Nullable operands the comparison also treats null against a date as a
                // change, so clearing or first setting the date notifies as well.
                if (_DateLastUpdated != value)
                {
                    OnDateLastUpdatedChanging(value);
                    ReportPropertyChanging("DateLastUpdated");
                    _DateLastUpdated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateLastUpdated");
                    OnDateLastUpdatedChanged();
                }
            }
        }
        private Nullable<global::System.DateTime> _DateLastUpdated;
        partial void OnDateLastUpdatedChanging(Nullable<global::System.DateTime> value);
        partial void OnDateLastUpdatedChanged();

        /// <summary>
        /// Disables automatically updating the last updated date when saving the section
        /// </summary>
        public bool DisableDateLastUpdatedTrackingOnNextSave { get; set; }
    
        /// <summary>
        /// There are no comments for AdminId in the schema.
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
                    OnAdminIdChanging(value);
                    ReportPropertyChanging("AdminId");
                    _AdminId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdminId");
                    OnAdminIdChanged();
                }
            }
        }
        private Nullable<long> _AdminId;
        partial void OnAdminIdChanging(Nullable<long> value);
        partial void OnAdminIdChanged();
    
        /// <summary>
        /// There are no comments for AdminDateLastUpdated in the schema.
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
                    OnAdminDateLastUpdatedChanging(value);
                    ReportPropertyChanging("AdminDateLastUpdated");
                    _AdminDateLastUpdated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdminDateLastUpdated");
                    OnAdminDateLastUpdatedChanged();
                }
            }
        }
        private Nullable<global::System.DateTime> _AdminDateLastUpdated;
        partial void OnAdminDateLastUpdatedChanging(Nullable<global::System.DateTime> value);
        partial void OnAdminDateLastUpdatedChanged();
    
        /// <summary>
        /// There are no comments for IsUpdateable in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsUpdateable
        {
            get
            {
                return _IsUpdateable;
            }
            set
            {
                if (_IsUpdateable != value)
                {
                    OnIsUpdateableChanging(value);
                    ReportPropertyChanging("IsUpdateable");
                    _IsUpdateable = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUpdateable");
                    OnIsUpdateableChanged();
                }
            }
        }
        private bool _IsUpdateable;
        partial void OnIsUpdateableChanging(bool value);
        partial void OnIsUpdateableChanged();
    
        /// <summary>
        /// There are no comments for IsExpanded in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsExpanded
        {
            get
            {
                return _IsExpanded;
            }
            // The backing field is declared further down with an initial value of true, so a newly
            // constructed section reports IsExpanded as true until it is set.
            set
            {
                if (_IsExpanded != value)
                {
                    OnIsExpandedChanging(value);
                    ReportPropertyChanging("IsExpanded");
                    _IsExpanded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsExpanded");
                    OnIsExpandedChanged();
                }
            }
        }
        partial void OnIsExpandedChanging(bool value);
        partial void OnIsExpandedChanged();
    
        /// <summary>
        /// There are no comments for Notes in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Notes
        {
            get
            {
                return _Notes;
            }
            set
            {
                if (_Notes != value)
                {
                    OnNotesChanging(value);
                    ReportPropertyChanging("Notes");
                    _Notes = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Notes");
                    OnNotesChanged();
                }
            }
        }
        private string _Notes;
        partial void OnNotesChanging(string value);
        partial void OnNotesChanged();
    
        /// <summary>
        /// There are no comments for PrivacyPolicyId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int PrivacyPolicyId
        {
            get
            {
                return _PrivacyPolicyId;
            }
            set
            {
                if (_PrivacyPolicyId != value)
                {
                    OnPrivacyPolicyIdChanging(value);
                    ReportPropertyChanging("PrivacyPolicyId");
                    // Holds the key of the owning policy; the PrivacyPolicy navigation property
                    // below reaches the same relationship through the RelationshipManager.
                    _PrivacyPolicyId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PrivacyPolicyId");
                    OnPrivacyPolicyIdChanged();
                }
            }
        }
        private int _PrivacyPolicyId;
        partial void OnPrivacyPolicyIdChanging(int value);
        partial void OnPrivacyPolicyIdChanged();
    
        /// <summary>
        /// There are no comments for ParentSectionId in the schema.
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
                    OnParentSectionIdChanging(value);
                    ReportPropertyChanging("ParentSectionId");
                    // A null ParentSectionId marks a top-level section; GetLevel stops climbing
                    // when it reaches a section without this value.
                    _ParentSectionId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ParentSectionId");
                    OnParentSectionIdChanged();
                }
            }
        }
        private Nullable<long> _ParentSectionId;
        partial void OnParentSectionIdChanging(Nullable<long> value);
        partial void OnParentSectionIdChanged();

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// There are no comments for PrivacyPolicy in the schema.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "PrivacyPolicyPrivacyPolicySection", "PrivacyPolicy")]
        public PrivacyPolicy PrivacyPolicy
        {
            get
            {
                // Value is null when no related policy is attached or loaded; setting Value below
                // reassigns the relationship, and the context keeps the relationship consistent.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PrivacyPolicy>("BrightContractsModel.PrivacyPolicyPrivacyPolicySection", "PrivacyPolicy").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PrivacyPolicy>("BrightContractsModel.PrivacyPolicyPrivacyPolicySection", "PrivacyPolicy").Value = value;
            }
        }
        /// <summary>
        /// Internal-use property.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PrivacyPolicy> PrivacyPolicyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PrivacyPolicy>("BrightContractsModel.PrivacyPolicyPrivacyPolicySection", "PrivacyPolicy");
            }
            set
            {
                // A null assignment is ignored and leaves the existing reference in place; a
                // non-null one is handed to InitializeRelatedReference so a serialized reference
                // can be attached.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PrivacyPolicy>("BrightContractsModel.PrivacyPolicyPrivacyPolicySection", "PrivacyPolicy", value);
                }
            }
        }
    
        /// <summary>
        /// There are no comments for PrivacyPolicySection1 in the schema.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "PrivacyPolicySectionPrivacyPolicySection", "PrivacyPolicySection1")]
        public EntityCollection<PrivacyPolicySection> ChildSections
        {
            get
            {
                // ChildSections and ParentSection are the two ends of the same self-referencing
                // association, told apart by their role names, so adding a child here and setting
                // that child's ParentSection describe the same link.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PrivacyPolicySection>("BrightContractsModel.PrivacyPolicySectionPrivacyPolicySection", "PrivacyPolicySection1");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PrivacyPolicySection>("BrightContractsModel.PrivacyPolicySectionPrivacyPolicySection", "PrivacyPolicySection1", value);
                }
            }
        }
    
        /// <summary>
        /// There are no comments for PrivacyPolicySection in the schema.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "PrivacyPolicySectionPrivacyPolicySection", "PrivacyPolicySection")]
        public PrivacyPolicySection ParentSection
        {
            get
            {
                // Returns the parent section instance, or null for a root section or when the
                // parent has not been loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PrivacyPolicySection>("BrightContractsModel.PrivacyPolicySectionPrivacyPolicySection", "PrivacyPolicySection").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PrivacyPolicySection>("BrightContractsModel.PrivacyPolicySectionPrivacyPolicySection", "PrivacyPolicySection").Value = value;
            }
        }
        /// <summary>
        /// Internal-use property.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PrivacyPolicySection> ParentSectionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PrivacyPolicySection>("BrightContractsModel.PrivacyPolicySectionPrivacyPolicySection", "PrivacyPolicySection");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PrivacyPolicySection>("BrightContractsModel.PrivacyPolicySectionPrivacyPolicySection", "PrivacyPolicySection", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Every read of Document builds a new FlowDocument from Content, so edits to the returned
        /// document are stored only when it is assigned back to Document.
        /// </summary>
        public FlowDocument Document
        {
            // Null or empty Content gives an empty document; otherwise the body is wrapped in a
            // FlowDocument root that declares the WPF presentation namespace, because the stored
            // body has no root element to carry it, and the result is parsed with XamlReader.
            get { return string.IsNullOrEmpty(Content) ? new FlowDocument() : (FlowDocument)XamlReader.Parse(@"<FlowDocument xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"">" + Content + @"</FlowDocument>"); }
            // XamlWriter output has its FlowDocument start tag (with its attributes) and end tag
            // removed by the regex, leaving only the blocks, e.g. "<FlowDocument
            // ...><Paragraph>Hi</Paragraph></FlowDocument>" is stored as
            // "<Paragraph>Hi</Paragraph>"; assigning null clears Content.
            set { Content = value == null ? null : System.Text.RegularExpressions.Regex.Replace(XamlWriter.Save(value), @"\<\/?FlowDocument[^\>]*\>", ""); }
        }

        /// <summary>
        /// Counts the section's depth by climbing through parents: a root section is 1, its child
        /// 2, a grandchild 3, e.g. C under B under root A gives 1, then 2 at B, then 3 at A.
        /// </summary>
        public int GetLevel()
        {
            var level = 1;
            var privacyPolicySection = this;

            // The loop tests the ParentSectionId key but follows the ParentSection navigation
            // property, so every ancestor that has a key must have its parent instance reachable.
            while (privacyPolicySection.ParentSectionId.HasValue)
            {
                level++;
                privacyPolicySection = privacyPolicySection.ParentSection;
            }

            return level;
        }

        /// <summary>
        /// Reports whether this section lies somewhere above the given one. For A over B over C,
        /// A.IsAncestorOf(C) starts at B, moves to A and returns true, while C.IsAncestorOf(A)
        /// starts at null and returns false.
        /// </summary>
        public bool IsAncestorOf(PrivacyPolicySection privacyPolicySection)
        {
            // The walk starts at the argument's parent, not the argument itself, so a section is
            // never reported as its own ancestor.
            var parentSection = privacyPolicySection.ParentSection;

            // Stops when the chain reaches this instance or runs past the root to null; the result
            // is then decided by comparing instances.
            while (parentSection != null && parentSection != this)
            {
                parentSection = parentSection.ParentSection;
            }

            return parentSection == this;
        }

        public bool IsDescendantOf(PrivacyPolicySection privacyPolicySection)
        {
            // Swaps the roles so that the ancestry walk climbs from this section toward the
            // argument.
            return privacyPolicySection.IsAncestorOf(this);
        }

        /// <summary>
        /// Starts true, so sections are expanded unless IsExpanded is set otherwise.
        /// </summary>
        private bool _IsExpanded = true;

        /// <summary>
        /// Restores a section that was amended from an admin-defined section: Content,
        /// AdminDateLastUpdated and the three flags are all reset from the employer's definition
        /// XML.
        /// </summary>
        public void Revert(Entities context)
        {
            // Returns without changes unless the section is both amended and linked to an admin
            // section through AdminId.
            if (!IsAmended || !AdminId.HasValue)
            {
                return;
            }
            var document = new XmlDocument();
            // LoadXml throws if the employer's PrivacyPolicySectionsDefinition is not well-formed
            // XML, and then nothing on the section has changed.
            document.LoadXml(context.Employer.PrivacyPolicySectionsDefinition);
            // Finds the first PrivacyPolicySection element anywhere in the document whose Id
            // attribute equals AdminId, e.g. AdminId 12 gives the XPath //PrivacyPolicySection[@Id
            // = 12]; the cast yields null when there is no match.
            var adminSection = document.SelectSingleNode(string.Format("//PrivacyPolicySection[@Id = {0}]", AdminId)) as XmlElement;
            // Content is rebuilt only when the admin section exists and its Content child has a
            // text node; that text is converted from HTML to XAML, and in every other case Content
            // becomes null.
            Content = adminSection != null && adminSection.SelectSingleNode("Content[text()]") != null ? HtmlToXamlConverter.ConvertHtmlToXaml(adminSection.SelectSingleNode("Content").InnerText, false) : null;
            // A missing admin section clears the date; when the section exists, DateTime.Parse
            // throws if the DateLastUpdated attribute is absent or is not a date, leaving the new
            // Content set but the flags unchanged.
            AdminDateLastUpdated = adminSection == null ? (DateTime?)null : DateTime.Parse(adminSection.GetAttribute("DateLastUpdated"));
            IsAmended = false;
            IsUpdateable = false;
            IsFlagged = false;
        }

        public FlowDocument GetDocument()
        {
            // Builds the document through the owning policy, so PrivacyPolicy must be set or
            // loaded before this is called.
            return PrivacyPolicy.GetSectionAsDocument(this);
        }

        /// <summary>
        /// Marks the section and its whole subtree for deletion depth-first, so each descendant is
        /// deleted before its parent; the rows are removed only when the context saves.
        /// </summary>
        public void Delete(Entities context)
        {
            // The children are copied to a list first because deleting a child removes it from
            // ChildSections, which would break an enumeration over the live collection.
            foreach (var childSection in ChildSections.ToList())
            {
                childSection.Delete(context);
            }
            context.DeleteObject(this);
        }

        /// <summary>
        /// Explicit IEntity implementation that passes on the state tracked by EntityObject, so the
        /// state can be read through the interface.
        /// </summary>
        EntityState IEntity.EntityState
        {
            get { return base.EntityState; }
        }
    }
}
