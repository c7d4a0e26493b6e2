/*
 * Entity Framework entity linking one Aecs record to one Payslip, keyed jointly by AecsId and
 * PayslipId. It also holds a line item id, three optional dates for sending, rejection and
 * acceptance, and employee and employer contribution amounts. Every scalar setter compares the new
 * value with the stored one and acts only when they differ: it calls ReportPropertyChanging,
 * stores the value through StructuralObject.SetValidValue, then calls ReportPropertyChanged, so
 * the object context's change tracker sees each real edit. The Aecs and Payslip navigation
 * properties are resolved on every access through the relationship manager by relationship name
 * and role, and the matching Reference properties expose the underlying EntityReference.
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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="AecsPayslipAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class AecsPayslipAssociation : EntityObject {
        /// <summary>
        /// One half of the composite entity key; together with _PayslipId it identifies the row, so
        /// a context holds at most one association for a given Aecs and payslip pair.
        /// </summary>
        private long _AecsId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long AecsId {
            get {
                return _AecsId;
            }
            set {
                // Assigning the value already stored does nothing, so the entity is not marked
                // modified and no change events fire.
                if (_AecsId != value) {
                    // The changing call must come before the field is written and the changed call
                    // after it; the state manager uses the pair to capture the original value, and
                    // a changed call without a preceding changing call is rejected.
                    ReportPropertyChanging("AecsId");
                    _AecsId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AecsId");
                }
            }
        }

        /// <summary>
        /// Because this is a key property, Entity Framework rejects changing it once the entity is
        /// attached to a context, so both key parts have to be set before attaching.
        /// </summary>
        private long _PayslipId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long PayslipId {
            get {
                return _PayslipId;
            }
            set {
                if (_PayslipId != value) {
                    ReportPropertyChanging("PayslipId");
                    _PayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipId");
                }
            }
        }

        private string _LineItemId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string LineItemId {
            get {
                return _LineItemId;
            }
            set {
                if (_LineItemId != value) {
                    ReportPropertyChanging("LineItemId");
                    // The true argument marks the column as nullable, so null is stored as is
                    // instead of raising the exception the non-nullable overload throws for null.
                    _LineItemId = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("LineItemId");
                }
            }
        }

        /// <summary>
        /// Each of the three dates is independent and nullable; nothing in this class keeps them
        /// consistent with one another, so, for example, DateRejected and DateAccepted can both be
        /// set.
        /// </summary>
        private Nullable<global::System.DateTime> _DateSent;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> DateSent {
            get {
                return _DateSent;
            }
            set {
                // Lifted comparison on Nullable<DateTime>: null against a date counts as a change,
                // two nulls do not, and two dates compare by ticks only, so the same instant with
                // a different Kind is treated as equal.
                if (_DateSent != value) {
                    ReportPropertyChanging("DateSent");
                    _DateSent = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateSent");
                }
            }
        }

        private Nullable<global::System.DateTime> _DateRejected;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> DateRejected {
            get {
                return _DateRejected;
            }
            set {
                if (_DateRejected != value) {
                    ReportPropertyChanging("DateRejected");
                    _DateRejected = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateRejected");
                }
            }
        }

        private Nullable<global::System.DateTime> _DateAccepted;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> DateAccepted {
            get {
                return _DateAccepted;
            }
            set {
                if (_DateAccepted != value) {
                    ReportPropertyChanging("DateAccepted");
                    _DateAccepted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateAccepted");
                }
            }
        }

        /// <summary>
        /// Non-nullable decimal, so a new association reports 0 until a contribution is assigned.
        /// </summary>
        private decimal _EmployeeContributions;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal EmployeeContributions {
            get {
                return _EmployeeContributions;
            }
            set {
                if (_EmployeeContributions != value) {
                    ReportPropertyChanging("EmployeeContributions");
                    _EmployeeContributions = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeContributions");
                }
            }
        }

        private decimal _EmployerContributions;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal EmployerContributions {
            get {
                return _EmployerContributions;
            }
            set {
                if (_EmployerContributions != value) {
                    ReportPropertyChanging("EmployerContributions");
                    _EmployerContributions = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerContributions");
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AecsAecsPayslipAssociation", "Aecs")]
        public Aecs Aecs {
            get {
                // Fetches the EntityReference for relationship
                // BrightPayModel.AecsAecsPayslipAssociation, role Aecs, and returns its Value,
                // which is null when no related Aecs is attached or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Aecs>("BrightPayModel.AecsAecsPayslipAssociation", "Aecs").Value;
            }
            // Assigning Value replaces the related Aecs through the relationship manager rather
            // than by writing AecsId directly.
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Aecs>("BrightPayModel.AecsAecsPayslipAssociation", "Aecs").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Aecs> AecsReference {
            get {
                // Exposes the reference itself, so callers can load the related Aecs explicitly or
                // check whether it is loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Aecs>("BrightPayModel.AecsAecsPayslipAssociation", "Aecs");
            }
            set {
                // A null assignment is ignored and the current reference stays; a non-null one,
                // such as a reference restored by DataContract deserialization, is attached with
                // InitializeRelatedReference.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Aecs>("BrightPayModel.AecsAecsPayslipAssociation", "Aecs", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipAecsPayslipAssociation", "Payslip")]
        public Payslip Payslip {
            get {
                // Same lookup as Aecs, for relationship
                // BrightPayModel.PayslipAecsPayslipAssociation and role Payslip; these strings
                // must match the model, or the lookup fails at run time.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAecsPayslipAssociation", "Payslip").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAecsPayslipAssociation", "Payslip").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Payslip> PayslipReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAecsPayslipAssociation", "Payslip");
            }
            set {
                // As with AecsReference, a null assignment is ignored.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipAecsPayslipAssociation", "Payslip", value);
                }
            }
        }
    }
}
