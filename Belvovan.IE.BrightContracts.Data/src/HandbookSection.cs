/*
 * Maps one handbook section onto an Entity Framework entity with change-tracked scalar properties.
 * Sections form a tree through a self-referencing association, with ChildSections and
 * ParentSection as its two ends, and each section also links to one Handbook. Content holds
 * FlowDocument body markup, and the Document property converts it to and from a WPF FlowDocument.
 * GetLevel, IsAncestorOf and IsDescendantOf walk upward through ParentSection, so their results
 * depend on which related sections the context has attached. Revert restores content from the
 * employer's XML definition, and Delete removes the whole subtree from the context.
 */
using System;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Xml;
using System.Xml.Serialization;
using Belvovan.Windows.Documents;

namespace Belvovan.IE.BrightContracts.Data
{
    [EdmEntityType(NamespaceName = "BrightContracts", Name = "HandbookSection")]
    [DataContract(IsReference = true)]
    [Serializable()]
    public class HandbookSection : EntityObject, IEntityWithId, IEntity
    {
        /// <summary>
        /// Backing fields for the mapped scalar properties; the public setters wrap each write in
        /// ReportPropertyChanging and ReportPropertyChanged so the context records the edit.
        /// </summary>
        private int _Id;
        private string _Title;
        private string _Description;
        private string _Content;
        private bool _IsAmended;
        private bool _IsFlagged;
        private int _Order;
        private Nullable<int> _ParentSectionId;
        private int _HandbookId;
        private Nullable<DateTime> _DateLastUpdated;
        private Nullable<int> _AdminId;
        private Nullable<DateTime> _AdminDateLastUpdated;
        private bool _IsUpdateable;
        private string _Notes;
        
        /// <summary>
        /// Entity key. Like every scalar setter here, it skips both notifications when the new
        /// value equals the current one, so reassigning the same value is not reported as a change.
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
        /// Passing false to SetValidValue makes it reject null, matching the non-nullable mapping.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Title
        {
            get
            {
                return this._Title;
            }
            set
            {
                if (this._Title != value)
                {
                    this.ReportPropertyChanging("Title");
                    this._Title = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Title");
                }
            }
        }
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                if (this._Description != value)
                {
                    this.ReportPropertyChanging("Description");
                    this._Description = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Description");
                }
            }
        }
        
        /// <summary>
        /// Stores only the inner blocks of a FlowDocument as XAML, without the outer FlowDocument
        /// element; Document adds that element on read and strips it on write, and Revert can
        /// overwrite it.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string Content
        {
            get
            {
                return this._Content;
            }
            set
            {
                if (this._Content != value)
                {
                    this.ReportPropertyChanging("Content");
                    this._Content = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Content");
                }
            }
        }
        
        /// <summary>
        /// Revert does nothing unless this is true and AdminId has a value, and it resets this to
        /// false.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public bool IsAmended
        {
            get
            {
                return this._IsAmended;
            }
            set
            {
                if (this._IsAmended != value)
                {
                    this.ReportPropertyChanging("IsAmended");
                    this._IsAmended = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsAmended");
                }
            }
        }
        
        /// <summary>
        /// Revert resets this to false.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public bool IsFlagged
        {
            get
            {
                return this._IsFlagged;
            }
            set
            {
                if (this._IsFlagged != value)
                {
                    this.ReportPropertyChanging("IsFlagged");
                    this._IsFlagged = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsFlagged");
                }
            }
        }
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int Order
        {
            get
            {
                return this._Order;
            }
            set
            {
                if (this._Order != value)
                {
                    this.ReportPropertyChanging("Order");
                    this._Order = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Order");
                }
            }
        }
        
        /// <summary>
        /// Null for a top-level section; GetLevel keeps climbing only while this has a value.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<int> ParentSectionId
        {
            get
            {
                return this._ParentSectionId;
            }
            set
            {
                if (this._ParentSectionId != value)
                {
                    this.ReportPropertyChanging("ParentSectionId");
                    this._ParentSectionId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ParentSectionId");
                }
            }
        }
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public int HandbookId
        {
            get
            {
                return this._HandbookId;
            }
            set
            {
                if (this._HandbookId != value)
                {
                    this.ReportPropertyChanging("HandbookId");
                    this._HandbookId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("HandbookId");
                }
            }
        }
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<global::System.DateTime> DateLastUpdated
        {
            get
            {
                return this._DateLastUpdated;
            }
            set
            {
                if (this._DateLastUpdated != value)
                {
                    this.ReportPropertyChanging("DateLastUpdated");
                    this._DateLastUpdated = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DateLastUpdated");
                }
            }
        }
        
        /// <summary>
        /// Id of the matching HandbookSection element in the employer's definition XML, looked up
        /// by Revert; null makes Revert return without changes.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<int> AdminId
        {
            get
            {
                return this._AdminId;
            }
            set
            {
                if (this._AdminId != value)
                {
                    this.ReportPropertyChanging("AdminId");
                    this._AdminId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AdminId");
                }
            }
        }
        
        /// <summary>
        /// Revert sets this from the definition element's DateLastUpdated attribute, or to null
        /// when no element matches.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<DateTime> AdminDateLastUpdated
        {
            get
            {
                return this._AdminDateLastUpdated;
            }
            set
            {
                if (this._AdminDateLastUpdated != value)
                {
                    this.ReportPropertyChanging("AdminDateLastUpdated");
                    this._AdminDateLastUpdated = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AdminDateLastUpdated");
                }
            }
        }
        
        /// <summary>
        /// Revert resets this to false.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public bool IsUpdateable
        {
            get
            {
                return this._IsUpdateable;
            }
            set
            {
                if (this._IsUpdateable != value)
                {
                    this.ReportPropertyChanging("IsUpdateable");
                    this._IsUpdateable = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsUpdateable");
                }
            }
        }
        
        /// <summary>
        /// Unlike the other flags, its backing field starts as true, so a newly constructed section
        /// reports expanded until set otherwise.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public bool IsExpanded
        {
            get
            {
                return this._IsExpanded;
            }
            set
            {
                if (this._IsExpanded != value)
                {
                    this.ReportPropertyChanging("IsExpanded");
                    this._IsExpanded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsExpanded");
                }
            }
        }
        private bool _IsExpanded = true;
        
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string Notes
        {
            get
            {
                return this._Notes;
            }
            set
            {
                if (this._Notes != value)
                {
                    this.ReportPropertyChanging("Notes");
                    this._Notes = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Notes");
                }
            }
        }
        /// <summary>
        /// Child end of the self-referencing association. The setter ignores null and otherwise
        /// initializes the relationship with the given collection; Delete walks this to remove
        /// descendants.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("BrightContracts", "HandbookSectionHandbookSection", "HandbookSection1")]
        public EntityCollection<HandbookSection> ChildSections
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<HandbookSection>("BrightContracts.HandbookSectionHandbookSection", "HandbookSection1");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<HandbookSection>("BrightContracts.HandbookSectionHandbookSection", "HandbookSection1", value);
                }
            }
        }
        /// <summary>
        /// Exposes the EntityReference object for the parent end rather than the parent itself; the
        /// setter ignores null.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<HandbookSection> ParentSectionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HandbookSection>("BrightContracts.HandbookSectionHandbookSection", "HandbookSection");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<HandbookSection>("BrightContracts.HandbookSectionHandbookSection", "HandbookSection", value);
                }
            }
        }
        /// <summary>
        /// Reads and writes the Value of the same reference that ParentSectionReference returns, so
        /// the result is null when no parent is attached. Assigning it changes the relationship.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("BrightContracts", "HandbookSectionHandbookSection", "HandbookSection")]
        public HandbookSection ParentSection
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HandbookSection>("BrightContracts.HandbookSectionHandbookSection", "HandbookSection").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HandbookSection>("BrightContracts.HandbookSectionHandbookSection", "HandbookSection").Value = value;
            }
        }
        /// <summary>
        /// EntityReference for the owning Handbook; the setter ignores null.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<Handbook> HandbookReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Handbook>("BrightContracts.HandbookHandbookSection", "Handbook");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Handbook>("BrightContracts.HandbookHandbookSection", "Handbook", value);
                }
            }
        }
        /// <summary>
        /// Owning Handbook, or null when none is attached; GetDocument calls into it.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("BrightContracts", "HandbookHandbookSection", "Handbook")]
        public Handbook Handbook
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Handbook>("BrightContracts.HandbookHandbookSection", "Handbook").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Handbook>("BrightContracts.HandbookHandbookSection", "Handbook").Value = value;
            }
        }

        /// <summary>
        /// Plain auto-property with no mapping or DataMember attribute, so it is neither stored in
        /// the database nor part of the data contract.
        /// </summary>
        public bool DisableDateLastUpdatedTrackingOnNextSave { get; set; }

        /// <summary>
        /// Builds a fresh FlowDocument on every read, so changes to the returned object reach
        /// Content only when it is assigned back through the setter.
        /// </summary>
        public FlowDocument Document
        {
            get
            {
                try
                {
                    // Wraps Content in a FlowDocument element carrying the WPF presentation
                    // namespace before parsing it. A null or empty Content yields an empty
                    // document.
                    return Content != null && Content != "" ? (FlowDocument)XamlReader.Parse("<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" + Content + "</FlowDocument>") : new FlowDocument();
                }
                catch
                {
                    // Any parse failure produces a one-paragraph document reading ERROR instead of
                    // an exception, so bad markup shows up in the UI.
                    return new FlowDocument(new Paragraph(new Run("ERROR")));
                }
            }
            set
            {
                // Serializes the document and removes the opening and closing FlowDocument tags,
                // together with their attributes. For example, <FlowDocument
                // ...><Paragraph>Hi</Paragraph></FlowDocument> is stored as
                // <Paragraph>Hi</Paragraph>. Assigning null clears Content.
                Content = value != null ? Regex.Replace(XamlWriter.Save(value), @"\<\/?FlowDocument[^\>]*\>", "") : null;
            }
        }

        /// <summary>
        /// Returns the depth in the tree, counting a top-level section as 1; a grandchild of a
        /// top-level section returns 3. The loop tests ParentSectionId but steps through
        /// ParentSection; an ancestor that is not loaded ends the walk, counted but none above it.
        /// </summary>
        public int GetLevel()
        {
            var level = 1;
            var handbookSection = this;

            // For a child of a top-level section, the first pass raises level to 2 and moves to
            // the parent; the parent has no ParentSectionId, so the method returns 2.
            while (handbookSection.ParentSectionId.HasValue)
            {
                level++;
                handbookSection = handbookSection.ParentSection;
                if (handbookSection == null)
                {
                    break;
                }
            }

            return level;
        }

        /// <summary>
        /// Starts at the argument's parent, so a section is never its own ancestor. It climbs until
        /// it reaches this instance or a null parent. The comparison is by reference, so only the
        /// same object instance counts as a match, and a null argument throws.
        /// </summary>
        public bool IsAncestorOf(HandbookSection handbookSection)
        {
            var ancestor = handbookSection.ParentSection;

            while (ancestor != null && ancestor != this)
            {
                ancestor = ancestor.ParentSection;
            }

            return ancestor == this;

        }

        public bool IsDescendantOf(HandbookSection handbookSection)
        {
            // Reverses the roles and delegates to IsAncestorOf, so the same by-reference
            // comparison applies.
            return handbookSection.IsAncestorOf(this);
        }

        /// <summary>
        /// Restores the section from the employer's stored definition and clears the amended,
        /// updateable and flagged state. DateLastUpdated is left untouched.
        /// </summary>
        public void Revert(Entities context)
        {
            if (!IsAmended || AdminId == null) return;
            var document = new XmlDocument();
            // With no resolver, external resources referenced by the definition XML are not
            // fetched while it loads.
            document.XmlResolver = null;
            document.LoadXml(context.Employer.HandbookSectionsDefinition);
            // Finds the first HandbookSection element at any depth whose Id attribute equals
            // AdminId. For example, AdminId 12 gives the query //HandbookSection[@Id = 12].
            var element = document.SelectSingleNode(string.Format("//HandbookSection[@Id = {0}]", AdminId)) as XmlElement;
            // Content[text()] matches only a Content child with a direct text node. That text is
            // treated as HTML and converted to XAML; a missing or empty Content element sets
            // Content to null.
            Content = element != null && element.SelectSingleNode("Content[text()]") != null ? HtmlToXamlConverter.ConvertHtmlToXaml(element.SelectSingleNode("Content").InnerText, false) : null;
            // If an element matches but has no DateLastUpdated attribute, GetAttribute returns an
            // empty string and DateTime.Parse throws. Parsing uses the current culture.
            AdminDateLastUpdated = element == null ? default(DateTime?) : DateTime.Parse(element.GetAttribute("DateLastUpdated"));
            IsAmended = false;
            IsUpdateable = false;
            IsFlagged = false;
        }

        public FlowDocument GetDocument()
        {
            // Delegates to the owning Handbook, so Handbook must be attached or this throws.
            return Handbook.GetSectionAsDocument(this);
        }

        /// <summary>
        /// Deletes depth-first: every child in ChildSections is deleted recursively before this
        /// section, so descendants go first.
        /// </summary>
        public void Delete(Entities context)
        {
            // ToList takes a snapshot because deleting a child changes ChildSections while the
            // loop runs. Only children already present in the collection are visited.
            foreach (var handbookSection in ChildSections.ToList())
            {
                handbookSection.Delete(context);
            }
            context.DeleteObject(this);
        }

        #region IEntity Members

        /// <summary>
        /// Explicit IEntity implementation that forwards the Entity Framework EntityState.
        /// </summary>
        System.Data.EntityState IEntity.EntityState
        {
            get { return this.EntityState; }
        }

        #endregion

    }
}
