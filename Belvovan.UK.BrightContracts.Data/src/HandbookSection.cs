/*
 * Maps one handbook section row to an Entity Framework entity. Its scalar setters report each
 * change so the object context can track edits, and its navigation properties resolve related rows
 * through the relationship manager. Sections form a tree through a self-association: ParentSection
 * points up, ChildSections holds the children, and ParentSectionId carries the foreign key.
 * Section text is stored in Content as FlowDocument XAML without its root element, and the
 * Document property converts between that string and a live FlowDocument. The added methods walk
 * the tree for level and ancestry, copy admin text and dates back from the employer's XML
 * definition, and delete a whole subtree through a given context.
 */
using System;
using System.Windows.Documents;
using Belvovan.Windows.Documents;
using System.Xml;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Markup;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightContracts.Data
{
    
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightContractsModel", Name="HandbookSection")]
    public class HandbookSection : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject, IEntity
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
                // Returning early on an equal value means no notifications fire and the entity
                // isn't marked modified when a caller writes back the same key; every scalar
                // setter in this class uses the same guard.
                if (_Id != value)
                {
                    // ReportPropertyChanging has to run before the field write and
                    // ReportPropertyChanged after it, so the change tracker can capture the old
                    // value and then record the new one.
                    ReportPropertyChanging("Id");
                    // For a long, SetValidValue returns the value as given, so this amounts to a
                    // plain assignment.
                    _Id = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// Backing fields for the mapped scalars; they are assigned only inside their property
        /// setters, so every change passes through the tracker notifications.
        /// </summary>
        private long _Id;
        private string _Title;
        private string _Description;
        private string _Content;
        private bool _IsAmended;
        private bool _IsFlagged;
        private long _Order;
        /// <summary>
        /// Null marks a top-level section; GetLevel stops climbing at the first section whose value
        /// is null.
        /// </summary>
        private global::System.Nullable<long> _ParentSectionId;
        private long _HandbookId;
        private global::System.Nullable<global::System.DateTime> _DateLastUpdated;
        private global::System.Nullable<long> _AdminId;
        private global::System.Nullable<global::System.DateTime> _AdminDateLastUpdated;
        private bool _IsUpdateable;
        private string _Notes;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    // Title is non-nullable in the model, so passing false makes SetValidValue
                    // throw a ConstraintException on null, after ReportPropertyChanging has run
                    // but before the field is written.
                    _Title = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Title");
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    // Passing true lets null through, matching the nullable mapping of this
                    // column.
                    _Description = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    // Content keeps only the markup found inside a FlowDocument root, never the
                    // root tag itself; the Document property adds and strips that root, so text
                    // written here directly must keep the same form.
                    _Content = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Content");
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _IsAmended = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAmended");
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    ReportPropertyChanging("IsFlagged");
                    _IsFlagged = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsFlagged");
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _Order = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<long> ParentSectionId
        {
            get
            {
                return _ParentSectionId;
            }
            set
            {
                // The lifted comparison on long? treats null against a number as a change and null
                // against null as equal, so clearing an already empty parent raises no
                // notifications.
                if (_ParentSectionId != value)
                {
                    ReportPropertyChanging("ParentSectionId");
                    _ParentSectionId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ParentSectionId");
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long HandbookId
        {
            get
            {
                return _HandbookId;
            }
            set
            {
                if (_HandbookId != value)
                {
                    ReportPropertyChanging("HandbookId");
                    _HandbookId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HandbookId");
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> DateLastUpdated
        {
            get
            {
                return _DateLastUpdated;
            }
            set
            {
                if (_DateLastUpdated != value)
                {
                    ReportPropertyChanging("DateLastUpdated");
                    _DateLastUpdated = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateLastUpdated");
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public bool DisableDateLastUpdatedTrackingOnNextSave { get; set; }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<long> AdminId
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
                    _AdminId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdminId");
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> AdminDateLastUpdated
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
                    _AdminDateLastUpdated = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdminDateLastUpdated");
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    ReportPropertyChanging("IsUpdateable");
                    _IsUpdateable = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUpdateable");
                }
            }
        }

        /// <summary>
        /// Starts as true, so a section created in code is expanded until told otherwise; when a
        /// row is materialized, its stored value replaces this default through the setter.
        /// </summary>
        private bool _IsExpanded = true;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsExpanded
        {
            get
            {
                return _IsExpanded;
            }
            set
            {
                if (_IsExpanded != value)
                {
                    ReportPropertyChanging("IsExpanded");
                    _IsExpanded = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsExpanded");
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    ReportPropertyChanging("Notes");
                    _Notes = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Notes");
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
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "HandbookSectionHandbookSection", "HandbookSection1")]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityCollection<HandbookSection> ChildSections
        {
            get
            {
                // Many end of the section self-association (role HandbookSection1); its members
                // are the sections whose parent reference points at this one.
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<HandbookSection>("BrightContractsModel.HandbookSectionHandbookSection", "HandbookSection1");
            }
            set
            {
                // A null assignment is ignored, so assigning null leaves the existing children in
                // place.
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<HandbookSection>("BrightContractsModel.HandbookSectionHandbookSection", "HandbookSection1", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "HandbookSectionHandbookSection", "HandbookSection")]
        public HandbookSection ParentSection
        {
            get
            {
                // Other end of the association behind ChildSections; returns the Value of the
                // parent EntityReference, which is null when the reference holds no section.
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HandbookSection>("BrightContractsModel.HandbookSectionHandbookSection", "HandbookSection").Value;
            }
            // Assigning Value rewires the association, and the relationship manager updates the
            // ChildSections of both the old and the new parent to match.
            set
            {
                ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HandbookSection>("BrightContractsModel.HandbookSectionHandbookSection", "HandbookSection").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityReference<HandbookSection> ParentSectionReference
        {
            get
            {
                // Exposes the EntityReference itself so callers can check IsLoaded or call Load
                // before reading ParentSection; Browsable(false) keeps it out of property grids.
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HandbookSection>("BrightContractsModel.HandbookSectionHandbookSection", "HandbookSection");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<HandbookSection>("BrightContractsModel.HandbookSectionHandbookSection", "HandbookSection", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "HandbookHandbookSection", "Handbook")]
        public Handbook Handbook
        {
            get
            {
                // Owning handbook through the HandbookHandbookSection association; null when that
                // reference holds no handbook.
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Handbook>("BrightContractsModel.HandbookHandbookSection", "Handbook").Value;
            }
            set
            {
                ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Handbook>("BrightContractsModel.HandbookHandbookSection", "Handbook").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityReference<Handbook> HandbookReference
        {
            get
            {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Handbook>("BrightContractsModel.HandbookHandbookSection", "Handbook");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Handbook>("BrightContractsModel.HandbookHandbookSection", "Handbook", value);
                }
            }
        }

        #endregion
        
        #region Access to FlowDocument

        /// <summary>
        /// Each read builds a new FlowDocument from Content, so edits to a returned document are
        /// kept only after it is assigned back through the setter.
        /// </summary>
        public FlowDocument Document {
            get
            {
                    // Null or empty Content gives an empty document. Otherwise the stored markup
                    // is wrapped in a FlowDocument root with the WPF presentation namespace, so
                    // its unprefixed elements resolve, and then parsed by XamlReader; markup that
                    // isn't valid XAML makes Parse throw.
                    if (string.IsNullOrEmpty(Content))
                        return new FlowDocument();
                    else
                        return (FlowDocument)XamlReader.Parse("<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" + Content + "</FlowDocument>");
            }
            set
            {
                // XamlWriter.Save yields the full FlowDocument element, and the regex strips every
                // opening and closing FlowDocument tag together with its attributes. For example,
                // <FlowDocument PagePadding="5"
                // xmlns="..."><Paragraph>Hi</Paragraph></FlowDocument> becomes
                // <Paragraph>Hi</Paragraph>, which the getter can wrap again. Attributes set on
                // the root itself are not kept, and a null document stores null.
                Content = value == null ? null : Regex.Replace(XamlWriter.Save(value), @"\<\/?FlowDocument[^\>]*\>", "");
            }
        }

        #endregion

        #region Additional methods

        // Gets the level of the HandbookSection within its (single rooted) parent/child hierarchy
        public int GetLevel() {
            // Top-level sections count as level 1 and each parent step adds one, so a section
            // whose parent sits directly under a root returns 3.
            var level = 1;
            var handbookSection = this;
            // The loop ends on the foreign key but steps through ParentSection, so every ancestor
            // has to be reachable through the references, and the chain must contain no cycle for
            // the loop to end.
            while (handbookSection.ParentSectionId != null) {
                level++;
                handbookSection = handbookSection.ParentSection;
            }

            return level;
        }

        // Tests if this HandbookSection is an ancestor of the given HandbookSection
        public Boolean IsAncestorOf(HandbookSection handbookSection) {
            // Starting from the argument's parent means a section never counts as its own
            // ancestor; a null argument throws at this line.
            var ancestor = handbookSection.ParentSection;

            // Climbs until it passes the root (null) or meets this instance. The comparison is by
            // reference, so both sections must be the same tracked objects rather than separate
            // copies of the same row.
            while (ancestor != null && ancestor != this) {
                ancestor = ancestor.ParentSection;
            }

            // True only when the climb stopped at this instance rather than running off the top of
            // the tree.
            return ancestor == this;
        }

        // Tests if this HandbookSection is a descendant of the given HandbookSection
        public Boolean IsDescendantOf(HandbookSection handbookSection) {
            // Reuses the ancestor walk with the roles swapped, so the same rules apply: strict, by
            // reference, and the argument must not be null.
            return handbookSection.IsAncestorOf(this);
        }

        // Reverts this HandbookSection to its last administrator-defined default state
        public void Revert(Entities context) {
            // Only sections that are amended and still linked to an admin definition are reverted;
            // for any other section nothing changes, the flags included.
            if (IsAmended && AdminId != null) {
                // The employer's whole definition is parsed on every call, and malformed XML makes
                // LoadXml throw before any property is touched.
                var document = new XmlDocument(); document.LoadXml(context.Employer.HandbookSectionsDefinition);
                // Finds the definition element by its Id attribute anywhere in the tree. With
                // AdminId 42 the query is //HandbookSection[@Id = 42], and if several elements
                // match, the first is used.
                var element = document.SelectSingleNode(string.Format("//HandbookSection[@Id = {0}]", AdminId)) as XmlElement;

                // Content is rebuilt only when the element exists and its Content child holds a
                // text node; that text is treated as HTML and converted to XAML. In every other
                // case Content becomes null.
                Content = element != null && element.SelectSingleNode("Content[text()]") != null ? HtmlToXamlConverter.ConvertHtmlToXaml(element.SelectSingleNode("Content").InnerText, false) : null;
                // A missing element clears the admin date. A found element needs a DateLastUpdated
                // attribute that DateTime.Parse accepts under the current culture, because
                // GetAttribute returns an empty string when the attribute is absent and Parse then
                // throws.
                AdminDateLastUpdated = element == null ? (DateTime?)null : DateTime.Parse(element.GetAttribute("DateLastUpdated"));
                // The three flags are cleared even when no element was found, so from here on the
                // section reads as unamended and not flagged.
                IsAmended = false;
                IsUpdateable = false;
                IsFlagged = false;
            }
        }

        // Gets the section as a document
        public FlowDocument GetDocument() {
            // Hands this section to its owning handbook to build the document, so Handbook must be
            // set before the call.
            return Handbook.GetSectionAsDocument(this);
        }

        // Deletes the section and its child sections (recursively)
        public void Delete(Entities context) {
            // ToList copies the children first, because deleting a child detaches it from
            // ChildSections and would otherwise change the collection during the loop. The
            // recursion reaches the deepest sections first.
            foreach (var childSection in ChildSections.ToList()) {
                childSection.Delete(context);
            }

            // This section is marked for deletion only after all its descendants; nothing leaves
            // the store until the context saves.
            context.DeleteObject(this);
        }

        #endregion

        /// <summary>
        /// Explicit implementation that exposes the EntityObject's tracking state through IEntity,
        /// so code holding only the interface can read it.
        /// </summary>
        global::System.Data.Entity.EntityState IEntity.EntityState
        {
            get
            {
                return base.EntityState;
            }
        }
    }

    #endregion
}
