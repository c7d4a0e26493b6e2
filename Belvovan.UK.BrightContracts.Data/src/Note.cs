/*
 * Maps a note row of the BrightContractsModel to an Entity Framework change-tracked object holding
 * an Id key, the owning EmployeeId, a required Title, optional Content and an Order number. Each
 * scalar setter skips equal values and otherwise wraps the write in changing and changed
 * notifications so the object context records it. The employee link is held by the relationship
 * manager under the EmployeeNote association rather than in a field. ContentDocument converts
 * between the stored Content string and a WPF FlowDocument by adding or stripping the FlowDocument
 * root element.
 */
namespace Belvovan.UK.BrightContracts.Data
{
    using global::System;
    using System.Data.Entity.Core.Objects.DataClasses;
    using global::System.Linq;
    using global::System.Runtime.Serialization;
    using Belvovan.Utilities;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using System.Xml.Serialization;
    using System.Text.RegularExpressions;

    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightContractsModel", Name="Note")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [Serializable()]
    public partial class Note : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject, IEntity
    {

        private long _Id;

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
                // Equal values return early, so reassigning the current key raises no change
                // notifications for the tracker.
                if (_Id != value)
                {
                    // The changing call must come before the field write and the changed call
                    // after it, because the tracker records the property change between the two; a
                    // write to the field outside this pair would not be tracked.
                    this.ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private long _EmployeeId;

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long EmployeeId
        {
            get
            {
                return _EmployeeId;
            }
            set
            {
                if (_EmployeeId != value)
                {
                    this.ReportPropertyChanging("EmployeeId");
                    // For a long, SetValidValue passes the value through unchanged.
                    _EmployeeId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployeeId");
                }
            }
        }
        private string _Title;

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
                    this.ReportPropertyChanging("Title");
                    // Passing false marks Title as non-nullable, so assigning null throws instead
                    // of storing it; an empty string is still accepted.
                    _Title = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Title");
                }
            }
        }
        private string _Content;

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
                    this.ReportPropertyChanging("Content");
                    // Passing true allows null, matching IsNullable=true on the attribute, so a
                    // note may have no content.
                    _Content = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Content");
                }
            }
        }
        private long _Order;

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
                    this.ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Order");
                }
            }
        }

        /// <summary>
        /// XmlIgnore and SoapIgnore keep the related Employee out of XML and SOAP output, while
        /// DataMember still includes it in data-contract serialization.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "EmployeeNote", "Employee")]
        public Employee Employee
        {
            get
            {
                // Reads the Value of the EmployeeNote reference, which is null when that reference
                // holds no employee.
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Employee>("BrightContractsModel.EmployeeNote", "Employee").Value;
            }
            set
            {
                ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Employee>("BrightContractsModel.EmployeeNote", "Employee").Value = value;
            }
        }

        [global::System.ComponentModel.BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                // Returns the reference object itself, not the employee, so callers can work with
                // the relationship directly.
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Employee>("BrightContractsModel.EmployeeNote", "Employee");
            }
            set
            {
                // A null assignment is ignored and leaves the existing reference in place; a
                // non-null reference is handed to InitializeRelatedReference to attach it to this
                // entity.
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<Employee>("BrightContractsModel.EmployeeNote", "Employee", value);
                }
            }
        }

        /// <summary>
        /// Each get parses Content afresh and returns a new document, so edits to the returned
        /// document are kept only when it is assigned back.
        /// </summary>
        public FlowDocument ContentDocument
        {
            // Null or empty Content yields a new empty document; otherwise the stored inner markup
            // is wrapped in a FlowDocument root that declares the WPF presentation namespace,
            // which the inner elements then inherit, and parsed.
            get { return String.IsNullOrEmpty(Content) ? new FlowDocument() : (FlowDocument)XamlReader.Parse("<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" + Content + "</FlowDocument>"); }
            // XamlWriter.Save emits a full FlowDocument element, and the regex removes its opening
            // and closing tags with any attributes, so for output like <FlowDocument
            // ...><Paragraph>Hi</Paragraph></FlowDocument> Content becomes
            // <Paragraph>Hi</Paragraph>; assigning null stores null.
            set { Content = value == null ? null : Regex.Replace(XamlWriter.Save(value), @"\<\/?FlowDocument[^\>]*\>", ""); }
        }

        #region IEntity Members

        /// <summary>
        /// The explicit implementation exposes the inherited Entity Framework tracking state
        /// through IEntity.
        /// </summary>
        System.Data.Entity.EntityState IEntity.EntityState
        {
            get { return base.EntityState; }
        }

        #endregion IEntity Members
    }
}
