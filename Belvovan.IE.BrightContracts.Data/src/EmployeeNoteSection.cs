#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Documents;
using System.Xml.Serialization;

namespace Belvovan.IE.BrightContracts.Data
{
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightContracts", Name="EmployeeNoteSection")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class EmployeeNoteSection : EntityObject, IEntityWithId, IEntity
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Assigning the value the property already holds does nothing, so the entity is
                // not marked modified and no change events fire.
                if (_Id != value)
                {
                    // Changing must be reported before the field is written and Changed after it,
                    // so the tracker can capture the old value first.
                    ReportPropertyChanging("Id");
                    // Id is the entity key, as the attribute marks it, so the store and the
                    // context identify this section by it.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// Backing fields for the scalar properties below, read and written only through those
        /// properties so that every change is reported.
        /// </summary>
        private int _Id;
        private global::System.Int32 _EmployeeId;
        /// <summary>
        /// Nullable, so a section can exist with no parent id; it mirrors the ParentSection
        /// association.
        /// </summary>
        private global::System.Int32? _ParentSectionId;
        private global::System.Boolean _IsUserDefined;
        private global::System.String _Title;
        private global::System.String _Description;
        private global::System.String _Content;
        private global::System.Boolean _IsTitleHidden;
        private global::System.Boolean _IsAmended;
        private global::System.Int32 _Order;
        /// <summary>
        /// The two nullable admin fields may stay null together or independently; nothing here
        /// keeps them in step.
        /// </summary>
        private global::System.Int32? _AdminId;
        private global::System.DateTime? _AdminDateLastUpdated;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 EmployeeId
        {
            get
            {
                return _EmployeeId;
            }
            set
            {
                if (_EmployeeId != value)
                {
                    ReportPropertyChanging("EmployeeId");
                    _EmployeeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeId");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Int32? ParentSectionId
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
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsUserDefined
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
                // String inequality compares text by value, so assigning an equal string with a
                // different reference is not a change.
                if (_Title != value)
                {
                    ReportPropertyChanging("Title");
                    // The false argument marks Title as not nullable, and SetValidValue rejects a
                    // null string instead of storing it.
                    _Title = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Title");
                }
            }
        }
    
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
                    // The true argument allows null, matching IsNullable=true on the attribute.
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                }
            }
        }
    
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
                    // Content may be null; it holds the XAML fragment that ContentDocument reads
                    // and writes.
                    _Content = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Content");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsTitleHidden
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
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsAmended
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
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 Order
        {
            get
            {
                return _Order;
            }
            set
            {
                if (_Order != value)
                {
                    // No range check is applied, so negative or duplicate Order values among
                    // sibling sections are accepted as they are.
                    ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Int32? AdminId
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
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.DateTime? AdminDateLastUpdated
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
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContracts", "EmployeeEmployeeNoteSection", "Employee")]
        public Employee Employee
        {
            get
            {
                // Reads the Employee end of the association by its full name and role, and yields
                // null when no related Employee is attached or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightContracts.EmployeeEmployeeNoteSection", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightContracts.EmployeeEmployeeNoteSection", "Employee").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightContracts.EmployeeEmployeeNoteSection", "Employee");
            }
            set
            {
                // A null assignment is ignored and leaves the existing reference in place; a
                // non-null one is attached as this entity's reference for the association.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightContracts.EmployeeEmployeeNoteSection", "Employee", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContracts", "EmployeeNoteSectionEmployeeNoteSection", "EmployeeNoteSection")]
        public EmployeeNoteSection ParentSection
        {
            get
            {
                // The self-referencing association has two roles, and the role named
                // EmployeeNoteSection is the parent end.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<EmployeeNoteSection>("BrightContracts.EmployeeNoteSectionEmployeeNoteSection", "EmployeeNoteSection").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<EmployeeNoteSection>("BrightContracts.EmployeeNoteSectionEmployeeNoteSection", "EmployeeNoteSection").Value = value;
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContracts", "EmployeeNoteSectionEmployeeNoteSection", "EmployeeNoteSection1")]
        public EntityCollection<EmployeeNoteSection> ChildSection
        {
            get
            {
                // Same association as ParentSection, read from the other role
                // (EmployeeNoteSection1), so it holds the sections whose parent is this one.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<EmployeeNoteSection>("BrightContracts.EmployeeNoteSectionEmployeeNoteSection", "EmployeeNoteSection1");
            }
            set
            {
                // As with EmployeeReference, null is ignored so the collection is never cleared
                // this way.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<EmployeeNoteSection>("BrightContracts.EmployeeNoteSectionEmployeeNoteSection", "EmployeeNoteSection1", value);
                }
            }
        }

        #endregion
    }
    

    #endregion

    public partial class EmployeeNoteSection
    {
        #region Models & QT Specific

        /// <summary>
        /// Every get builds a new document from Content, so edits to a returned document are kept
        /// only once it is assigned back through the setter.
        /// </summary>
        public FlowDocument ContentDocument
        {
            get
            {
                var document = new FlowDocument();
                // Null or empty Content yields an empty FlowDocument and skips parsing.
                if (!string.IsNullOrEmpty(this.Content))
                {
                    // The stored fragment carries no root element or namespace, so it is wrapped
                    // in a Section that declares the WPF presentation namespace; this also gives
                    // several top-level blocks a single root to parse.
                    var xaml = @"<Section xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"">" + this.Content + @"</Section>";
                    // TextRange.Load takes a stream, so the XAML string is encoded as UTF-8 bytes
                    // in memory first.
                    using (var stream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(xaml)))
                    {
                        // The range spans the whole empty document, so loading replaces its
                        // content with the parsed Section.
                        new TextRange(document.ContentStart, document.ContentEnd).Load(stream, System.Windows.DataFormats.Xaml);
                    }
                }
                return document;
            }
            set
            {
                // XamlWriter.Save serializes the whole document under a FlowDocument root, and the
                // regex removes that root's opening and closing tags, attributes included. For
                // example, a saved FlowDocument root around one Paragraph leaves only the
                // Paragraph. Because the namespace declaration sits on the removed root tag, the
                // getter has to add one on its Section wrapper. A null document stores null.
                this.Content = value == null ? null : 
                    System.Text.RegularExpressions.Regex.Replace(
                        System.Windows.Markup.XamlWriter.Save(value),
                        @"\<\/?FlowDocument[^\>]*\>", "")
                    ;
            }
        }

        #endregion

        #region Contextual Services

        /// <summary>
        /// Deletes depth first: for A containing B, and B containing C, the order is C, then B,
        /// then A. Only children already present in ChildSection are visited.
        /// </summary>
        public void Delete(Entities context)
        {
            // ToList takes a snapshot because deleting a child removes it from this collection,
            // which would break an enumeration of the live collection.
            foreach(var subSection in ChildSection.ToList())
            {
                subSection.Delete(context);
            }
            // DeleteObject only marks the entity as deleted in the context, and the row is removed
            // when that context saves changes.
            context.DeleteObject(this);
        }

        /// <summary>
        /// Explicit interface implementation that exposes EntityObject's own EntityState to code
        /// working through IEntity.
        /// </summary>
        global::System.Data.EntityState IEntity.EntityState
        {
            get
            {
                return EntityState;
            }
        }

        #endregion
    }
}
#pragma warning restore 1591
