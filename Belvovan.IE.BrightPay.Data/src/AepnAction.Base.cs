/*
 * Entity Framework entity recording one change to an Aepn: the date, which field changed as an
 * AepnField value, and the old and new values held as text. Its scalar setters report a change
 * only when the value differs, bracketing each write with ReportPropertyChanging and
 * ReportPropertyChanged. The Aepn navigation property and AepnReference reach the parent through
 * the relationship manager.
 */
namespace Belvovan.IE.BrightPay.Data {
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="AepnAction")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class AepnAction : EntityObject {
        /// <summary>
        /// Sole entity key column; one value identifies each action row.
        /// </summary>
        private long _Id;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id {
            get {
                return _Id;
            }
            set {
                if (_Id != value) {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Plain column carrying the parent's id; the Aepn property below resolves the parent
        /// object through the relationship manager, not through this field.
        /// </summary>
        private long _AepnId;

        /// <summary>
        /// There are no comments for AepnId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long AepnId {
            get {
                return _AepnId;
            }
            set {
                if (_AepnId != value) {
                    ReportPropertyChanging("AepnId");
                    _AepnId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AepnId");
                }
            }
        }

        /// <summary>
        /// Non-nullable, so an action whose Date was never assigned holds DateTime.MinValue.
        /// </summary>
        private global::System.DateTime _Date;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime Date {
            get {
                return _Date;
            }
            set {
                if (_Date != value) {
                    ReportPropertyChanging("Date");
                    _Date = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Date");
                }
            }
        }

        private global::Belvovan.IE.BrightPay.Data.AepnField _Field;

        /// <summary>
        /// There are no comments for Field in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::Belvovan.IE.BrightPay.Data.AepnField Field {
            get {
                return _Field;
            }
            set {
                // Enum values are compared directly, so reassigning the same field does not report
                // a change.
                if (_Field != value) {
                    ReportPropertyChanging("Field");
                    // The enum is passed to SetValidValue as an int and cast back, so it is stored
                    // by its underlying integer; any int cast to AepnField, whether or not the
                    // enum names it, is kept as is.
                    _Field = (global::Belvovan.IE.BrightPay.Data.AepnField)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("Field");
                }
            }
        }

        /// <summary>
        /// Text form of the field's previous value, whatever the type of the field named in Field;
        /// null is allowed.
        /// </summary>
        private string _OldValue;

        /// <summary>
        /// There are no comments for OldValue in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string OldValue {
            get {
                return _OldValue;
            }
            set {
                if (_OldValue != value) {
                    ReportPropertyChanging("OldValue");
                    // The true argument permits null, so no exception is raised when either value
                    // is absent.
                    _OldValue = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("OldValue");
                }
            }
        }

        private string _NewValue;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string NewValue {
            get {
                return _NewValue;
            }
            set {
                // String inequality here is ordinal and case-sensitive, so a change only in letter
                // case is still reported.
                if (_NewValue != value) {
                    ReportPropertyChanging("NewValue");
                    _NewValue = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("NewValue");
                }
            }
        }

        /// <summary>
        /// There are no comments for Aepn in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AepnAepnAction", "Aepn")]
        public Aepn Aepn {
            get {
                // Returns the parent Aepn for relationship BrightPayModel.AepnAepnAction, or null
                // when it is neither attached nor loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Aepn>("BrightPayModel.AepnAepnAction", "Aepn").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Aepn>("BrightPayModel.AepnAepnAction", "Aepn").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Aepn> AepnReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Aepn>("BrightPayModel.AepnAepnAction", "Aepn");
            }
            set {
                // Null assignments are ignored, leaving the current reference; a non-null
                // reference is attached through InitializeRelatedReference.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Aepn>("BrightPayModel.AepnAepnAction", "Aepn", value);
                }
            }
        }
    }
}
