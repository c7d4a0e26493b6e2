/*
 * Represents one section of a privacy policy as an Entity Framework entity that can sit in a tree
 * of sections. Each mapped scalar setter brackets its assignment with ReportPropertyChanging and
 * ReportPropertyChanged so the object context records the change. The navigation properties read
 * and write the parent, child and owning-policy links through the RelationshipManager, using the
 * association names held in the two constants. The section body is stored in Content as a XAML
 * fragment and surfaced as a FlowDocument by Document. GetLevel, IsAncestorOf and IsDescendantOf
 * walk loaded ParentSection links, and Revert reloads Content from the employer's XML section
 * definition.
 */
using System;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Xml;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Data.Objects.DataClasses;

namespace Belvovan.IE.BrightContracts.Data
{
    /// <summary>
    /// The attributes bind the class to the BrightContracts.PrivacyPolicySection entity type.
    /// IsReference = true makes the data-contract serializer keep object identity, so parent and
    /// child sections that point at each other serialize as references instead of being repeated.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BrightContracts", Name = "PrivacyPolicySection")]
    [DataContract(IsReference = true)]
    public class PrivacyPolicySection : EntityObject, IEntityWithId, IEntity
    {
        /// <summary>
        /// Namespace-qualified name of the self-referencing association. Its two ends are the roles
        /// "PrivacyPolicySection", used by the parent side, and "PrivacyPolicySection1", used by
        /// the children side. It must match the association named in the navigation attributes
        /// below.
        /// </summary>
        private const string ParentRelationship = "BrightContracts.PrivacyPolicySectionPrivacyPolicySection";
        /// <summary>
        /// Association linking a section to its owning PrivacyPolicy; both PrivacyPolicy and
        /// PrivacyPolicyReference look up the same end through it.
        /// </summary>
        private const string PolicyRelationship = "BrightContracts.PrivacyPolicyPrivacyPolicySection";

        /// <summary>
        /// Backing fields for the mapped scalar properties; in this class they are assigned only
        /// inside the property setters, so each change passes through the change reporting.
        /// </summary>
        private int _Id;
        private string _Title;
        private string _Description;
        private string _Content;
        private bool _IsAmended;
        private bool _IsFlagged;
        private int _Order;
        private int? _AdminId;
        private DateTime? _AdminDateLastUpdated;
        private int? _PrivacyPolicyId;
        private DateTime? _DateLastUpdated;
        private bool _IsUpdateable;
        private string _Notes;
        private int? _ParentSectionId;

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int Id
        {
            get { return _Id; }
            set
            {
                // The equality check skips both notifications when the same value is assigned
                // again, so re-setting a property does not mark the entity as modified.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Title
        {
            get { return _Title; }
            set
            {
                if (_Title != value)
                {
                    ReportPropertyChanging("Title");
                    // Passing true lets Title hold null; with false, as on Title.Name or
                    // SectionNumberingStyle.Name, a null value raises a ConstraintException
                    // instead.
                    _Title = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Title");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Description
        {
            get { return _Description; }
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Content
        {
            get { return _Content; }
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

        /// <summary>
        /// Revert acts only while this is true, and sets it back to false when it finishes.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsAmended
        {
            get { return _IsAmended; }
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsFlagged
        {
            get { return _IsFlagged; }
            set
            {
                if (_IsFlagged != value)
                {
                    ReportPropertyChanging("IsFlagged");
                    _IsFlagged = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsFlagged");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int Order
        {
            get { return _Order; }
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

        /// <summary>
        /// Revert looks up the XML element whose Id attribute equals this value, and does nothing
        /// while it is null.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public int? AdminId
        {
            get { return _AdminId; }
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

        /// <summary>
        /// Revert fills this from the matched element's DateLastUpdated attribute, or sets it to
        /// null when no element matches.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public DateTime? AdminDateLastUpdated
        {
            get { return _AdminDateLastUpdated; }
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public int? PrivacyPolicyId
        {
            get { return _PrivacyPolicyId; }
            set
            {
                if (_PrivacyPolicyId != value)
                {
                    ReportPropertyChanging("PrivacyPolicyId");
                    _PrivacyPolicyId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PrivacyPolicyId");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public DateTime? DateLastUpdated
        {
            get { return _DateLastUpdated; }
            set
            {
                if (_DateLastUpdated != value)
                {
                    ReportPropertyChanging("DateLastUpdated");
                    _DateLastUpdated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateLastUpdated");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsUpdateable
        {
            get { return _IsUpdateable; }
            set
            {
                if (_IsUpdateable != value)
                {
                    ReportPropertyChanging("IsUpdateable");
                    _IsUpdateable = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUpdateable");
                }
            }
        }

        /// <summary>
        /// Mapped and serialized like the other flags; its backing field is declared further down
        /// with an initial value of true.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsExpanded
        {
            get { return _IsExpanded; }
            set
            {
                if (_IsExpanded != value)
                {
                    ReportPropertyChanging("IsExpanded");
                    _IsExpanded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsExpanded");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Notes
        {
            get { return _Notes; }
            set
            {
                if (_Notes != value)
                {
                    ReportPropertyChanging("Notes");
                    _Notes = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Notes");
                }
            }
        }

        /// <summary>
        /// Null marks a top-level section; GetLevel keeps climbing while this has a value.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public int? ParentSectionId
        {
            get { return _ParentSectionId; }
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

        /// <summary>
        /// The sections at the PrivacyPolicySection1 end of the self-association, which is the
        /// opposite end from the one ParentSection reads.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightContracts", "PrivacyPolicySectionPrivacyPolicySection", "PrivacyPolicySection1")]
        public EntityCollection<PrivacyPolicySection> ChildSections
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PrivacyPolicySection>(ParentRelationship, "PrivacyPolicySection1");
            }
            set
            {
                // A null assignment is ignored, and the current collection stays in place.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PrivacyPolicySection>(ParentRelationship, "PrivacyPolicySection1", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightContracts", "PrivacyPolicySectionPrivacyPolicySection", "PrivacyPolicySection")]
        public PrivacyPolicySection ParentSection
        {
            get
            {
                // Value is null both when there is no parent and when the reference has not been
                // loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PrivacyPolicySection>(ParentRelationship, "PrivacyPolicySection").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PrivacyPolicySection>(ParentRelationship, "PrivacyPolicySection").Value = value;
            }
        }

        /// <summary>
        /// Exposes the EntityReference itself, for example to load the parent or check IsLoaded;
        /// Browsable(false) hides it from property grids.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<PrivacyPolicySection> ParentSectionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PrivacyPolicySection>(ParentRelationship, "PrivacyPolicySection");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PrivacyPolicySection>(ParentRelationship, "PrivacyPolicySection", value);
                }
            }
        }

        /// <summary>
        /// The owning policy; like ParentSection, it reads as null until the reference is loaded or
        /// assigned.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightContracts", "PrivacyPolicyPrivacyPolicySection", "PrivacyPolicy")]
        public PrivacyPolicy PrivacyPolicy
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PrivacyPolicy>(PolicyRelationship, "PrivacyPolicy").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PrivacyPolicy>(PolicyRelationship, "PrivacyPolicy").Value = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<PrivacyPolicy> PrivacyPolicyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PrivacyPolicy>(PolicyRelationship, "PrivacyPolicy");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PrivacyPolicy>(PolicyRelationship, "PrivacyPolicy", value);
                }
            }
        }

        /// <summary>
        /// Plain CLR property with no Edm or DataMember attribute, so it is neither stored by the
        /// model nor carried by data-contract serialization.
        /// </summary>
        public bool DisableDateLastUpdatedTrackingOnNextSave { get; set; }

        /// <summary>
        /// Content holds the body without its FlowDocument root. The getter wraps it in a root
        /// element in the WPF presentation namespace before parsing, and the setter strips that
        /// root again.
        /// </summary>
        public FlowDocument Document
        {
            // Each read builds a new FlowDocument, so edits to the returned document reach Content
            // only when the document is assigned back.
            get
            {
                try
                {
                    // Null or empty Content yields an empty document without attempting a parse.
                    return string.IsNullOrEmpty(Content) ? new FlowDocument() :
                        (FlowDocument)XamlReader.Parse("<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" + Content + "</FlowDocument>");
                }
                catch
                {
                    // A parse failure, such as malformed XAML in Content, does not reach the
                    // caller; it is shown as a document holding the single word ERROR.
                    return new FlowDocument(new Paragraph(new Run("ERROR")));
                }
            }
            set
            {
                // The regex removes every opening and closing FlowDocument tag, attributes
                // included. For example, "<FlowDocument
                // xmlns=\"...\"><Paragraph>Hi</Paragraph></FlowDocument>" is stored as
                // "<Paragraph>Hi</Paragraph>". Assigning null clears Content.
                Content = value == null ? null : Regex.Replace(XamlWriter.Save(value), @"\<\/?FlowDocument[^\>]*\>", "");
            }
        }

        public int? GetLevel()
        {
            // A section without ParentSectionId is level 1, and each parent step adds one; for
            // example, a section whose parent's parent is a root section gets 3.
            var level = 1;
            var section = this;
            // The loop follows ParentSectionId but moves through ParentSection; when an ancestor
            // is not loaded the level cannot be known and null is returned.
            while (section.ParentSectionId.HasValue)
            {
                level++;
                section = section.ParentSection;
                if (section == null)
                    return null;
            }
            return level;
        }

        /// <summary>
        /// Initialised to true, so a newly constructed section starts expanded until a stored or
        /// assigned value replaces it.
        /// </summary>
        private bool _IsExpanded = true;

        /// <summary>
        /// The walk starts from the argument's parent, so a section is never its own ancestor, and
        /// sections are compared by reference. For A → B → C (parent to child), A.IsAncestorOf(C)
        /// visits B, then A, and returns true. Only loaded ParentSection links are followed, so an
        /// unloaded link ends the walk with false. A null argument throws NullReferenceException.
        /// </summary>
        public bool? IsAncestorOf(PrivacyPolicySection privacyPolicySection)
        {
            var section = privacyPolicySection.ParentSection;
            while (section != null && section != this)
            {
                section = section.ParentSection;
            }

            return section == this;
        }

        /// <summary>
        /// Same walk with the roles swapped: it climbs from this section's parent looking for the
        /// argument.
        /// </summary>
        public bool? IsDescendantOf(PrivacyPolicySection privacyPolicySection)
        {
            return privacyPolicySection.IsAncestorOf(this);
        }

        /// <summary>
        /// Restores an amended section to the administrator's version by copying content and date
        /// from the employer's PrivacyPolicySectionsDefinition XML. Every change goes through the
        /// property setters, so it is tracked, but nothing is saved here.
        /// </summary>
        public void Revert(Entities context)
        {
            if (!IsAmended || !AdminId.HasValue)
                return;

            var xml = new System.Xml.XmlDocument();
            // With no resolver, external resources such as DTDs referenced by the XML are not
            // fetched while loading.
            xml.XmlResolver = null;
            xml.LoadXml(context.Employer.PrivacyPolicySectionsDefinition);
            // The query searches the whole document and takes the first match; with AdminId 7 it
            // reads //PrivacyPolicySection[@Id = 7]. When nothing matches, source is null.
            var source = xml.SelectSingleNode(string.Format("//PrivacyPolicySection[@Id = {0}]", AdminId)) as System.Xml.XmlElement;
            // The element's inner HTML text is converted only when it has a Content child with a
            // text node. Otherwise, including when no element matched, Content is cleared.
            Content = source != null && source.SelectSingleNode("Content[text()]") != null ? Windows.Documents.HtmlToXamlConverter.ConvertHtmlToXaml(source.SelectSingleNode("Content").InnerText, false) : null;
            // If the matched element's DateLastUpdated is missing or not a date, DateTime.Parse
            // throws after Content has already changed, and the flags below keep their values.
            AdminDateLastUpdated = source == null ? (DateTime?)null : DateTime.Parse(source.GetAttribute("DateLastUpdated"));
            // Clearing IsAmended means a later call returns at the first check until the section
            // is amended again.
            IsAmended = false;
            IsUpdateable = false;
            IsFlagged = false;
        }

        public FlowDocument GetDocument()
        {
            return PrivacyPolicy.GetSectionAsDocument(this);
        }

        /// <summary>
        /// Only hands this entity to the context's DeleteObject; child sections are not touched
        /// here.
        /// </summary>
        public void Delete(Entities context)
        {
            context.DeleteObject(this);
        }

        /// <summary>
        /// Explicit implementation that exposes the inherited EntityObject.EntityState through
        /// IEntity.
        /// </summary>
        System.Data.EntityState IEntity.EntityState
        {
            get { return EntityState; }
        }
    }
}
