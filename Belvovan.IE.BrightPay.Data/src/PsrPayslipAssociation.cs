/*
 * Maps one Entity Framework entity that links a Psr record to a Payslip record, keyed by the pair
 * PsrId and PayslipId. It also carries a LineItemId, three optional dates and four decimal
 * amounts. Each scalar setter follows a fixed order on a real change: partial Changing hook,
 * change-tracker notice, validated store, change-tracker notice, partial Changed hook. The Psr and
 * Payslip navigation properties keep no field of their own. They read and write through the
 * relationship manager that EntityObject supplies, so their values depend on what the owning
 * context has attached or loaded.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Runtime;
using System.ComponentModel;
using System.Xml.Serialization;

[assembly: EdmSchemaAttribute()]

namespace Belvovan.IE.BrightPay.Data
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PsrPayslipAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PsrPayslipAssociation : EntityObject
    {
        #region Factory Method
        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long PsrId
        {
            // Returns the backing field directly; reading raises no change notices.
            get
            {
                return _PsrId;
            }
            set
            {
                // Equal values return early, so assigning the current id raises no events and does
                // not mark the entity modified. PsrId is half of the composite entity key, and
                // Entity Framework refuses a key change once the object is tracked with a
                // permanent key, so such a change throws inside ReportPropertyChanging before the
                // field is written.
                if (_PsrId != value)
                {
                    // The hook runs before any notice, so an implementation elsewhere can compare
                    // the old field with the new value, or throw to stop the change while nothing
                    // has been altered.
                    OnPsrIdChanging(value);
                    // Must come before the field is written so the tracker can capture the
                    // original value and PropertyChanging listeners still see it.
                    ReportPropertyChanging("PsrId");
                    // For a long, SetValidValue returns the value unchanged.
                    _PsrId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PsrId");
                    // Runs last, after PropertyChanged, when the field already holds the new
                    // value.
                    OnPsrIdChanged();
                }
            }
        }
        /// <summary>
        /// Holds 0 on a new object until it is set or filled from the store.
        /// </summary>
        private long _PsrId;
        /// <summary>
        /// If no other part of this partial class implements these hooks, their calls are dropped
        /// and the setter only notifies and stores.
        /// </summary>
        partial void OnPsrIdChanging(long value);
        partial void OnPsrIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long PayslipId
        {
            get
            {
                return _PayslipId;
            }
            set
            {
                // Same early return and key rule as PsrId. Both ids form the key, so two objects
                // with PsrId 5 and PayslipId 9 share an entity key even if their other fields
                // differ.
                if (_PayslipId != value)
                {
                    OnPayslipIdChanging(value);
                    ReportPropertyChanging("PayslipId");
                    _PayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipId");
                    OnPayslipIdChanged();
                }
            }
        }
        private long _PayslipId;
        partial void OnPayslipIdChanging(long value);
        partial void OnPayslipIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string LineItemId
        {
            get
            {
                return _LineItemId;
            }
            set
            {
                // String != compares text, not references, so an equal string built elsewhere
                // counts as no change. Null to null is also no change, while null to an empty
                // string counts as a change.
                if (_LineItemId != value)
                {
                    OnLineItemIdChanging(value);
                    ReportPropertyChanging("LineItemId");
                    // The true argument marks the property nullable, so null is stored without
                    // error; with false the call would reject null.
                    _LineItemId = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("LineItemId");
                    OnLineItemIdChanged();
                }
            }
        }
        /// <summary>
        /// Null until assigned, and null is a valid stored state for this column.
        /// </summary>
        private string _LineItemId;
        partial void OnLineItemIdChanging(string value);
        partial void OnLineItemIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> DateSent
        {
            get
            {
                return _DateSent;
            }
            set
            {
                // Lifted != on Nullable<DateTime>: null against null is no change, and null
                // against any date is a change. Two dates compare by ticks alone, so the same
                // ticks with a different DateTimeKind count as equal and the Kind is not updated.
                if (_DateSent != value)
                {
                    OnDateSentChanging(value);
                    ReportPropertyChanging("DateSent");
                    _DateSent = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateSent");
                    OnDateSentChanged();
                }
            }
        }
        /// <summary>
        /// Null means no date has been recorded.
        /// </summary>
        private Nullable<global::System.DateTime> _DateSent;
        partial void OnDateSentChanging(Nullable<global::System.DateTime> value);
        partial void OnDateSentChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> DateRejected
        {
            get
            {
                return _DateRejected;
            }
            set
            {
                // Same null handling and tick comparison as DateSent.
                if (_DateRejected != value)
                {
                    OnDateRejectedChanging(value);
                    ReportPropertyChanging("DateRejected");
                    _DateRejected = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateRejected");
                    OnDateRejectedChanged();
                }
            }
        }
        private Nullable<global::System.DateTime> _DateRejected;
        partial void OnDateRejectedChanging(Nullable<global::System.DateTime> value);
        partial void OnDateRejectedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> DateAccepted
        {
            get
            {
                return _DateAccepted;
            }
            set
            {
                // Same null handling and tick comparison as DateSent; the three dates are set
                // independently and nothing here orders them.
                if (_DateAccepted != value)
                {
                    OnDateAcceptedChanging(value);
                    ReportPropertyChanging("DateAccepted");
                    _DateAccepted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateAccepted");
                    OnDateAcceptedChanged();
                }
            }
        }
        private Nullable<global::System.DateTime> _DateAccepted;
        partial void OnDateAcceptedChanging(Nullable<global::System.DateTime> value);
        partial void OnDateAcceptedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal Paye
        {
            get
            {
                return _Paye;
            }
            set
            {
                // Decimal != compares numeric value, so moving from 1.0m to 1.00m is no change: no
                // notices fire and the field keeps its old scale.
                if (_Paye != value)
                {
                    OnPayeChanging(value);
                    ReportPropertyChanging("Paye");
                    _Paye = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Paye");
                    OnPayeChanged();
                }
            }
        }
        /// <summary>
        /// Non-nullable in the model, so a new object holds 0m here until assigned.
        /// </summary>
        private decimal _Paye;
        partial void OnPayeChanging(decimal value);
        partial void OnPayeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal Usc
        {
            get
            {
                return _Usc;
            }
            set
            {
                // Same numeric comparison as Paye; 0m and 0.00m count as equal.
                if (_Usc != value)
                {
                    OnUscChanging(value);
                    ReportPropertyChanging("Usc");
                    _Usc = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Usc");
                    OnUscChanged();
                }
            }
        }
        private decimal _Usc;
        partial void OnUscChanging(decimal value);
        partial void OnUscChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal Prsi
        {
            get
            {
                return _Prsi;
            }
            set
            {
                // Same numeric comparison as Paye.
                if (_Prsi != value)
                {
                    OnPrsiChanging(value);
                    ReportPropertyChanging("Prsi");
                    _Prsi = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Prsi");
                    OnPrsiChanged();
                }
            }
        }
        private decimal _Prsi;
        partial void OnPrsiChanging(decimal value);
        partial void OnPrsiChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal Lpt
        {
            get
            {
                return _Lpt;
            }
            set
            {
                // Same numeric comparison as Paye.
                if (_Lpt != value)
                {
                    OnLptChanging(value);
                    ReportPropertyChanging("Lpt");
                    _Lpt = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Lpt");
                    OnLptChanged();
                }
            }
        }
        /// <summary>
        /// Holds 0m until assigned, like the other amounts.
        /// </summary>
        private decimal _Lpt;
        partial void OnLptChanging(decimal value);
        partial void OnLptChanged();

        #endregion


        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PsrPsrPayslipAssociation", "Psr")]
        public Psr Psr
        {
            // Looks up the reference for the Psr role of PsrPsrPayslipAssociation on each read and
            // returns its Value, which is null when no Psr is attached for this object.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Psr>("BrightPayModel.PsrPsrPayslipAssociation", "Psr").Value;
            }
            // Assigning Value adds or replaces the single related Psr; assigning null removes the
            // link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Psr>("BrightPayModel.PsrPsrPayslipAssociation", "Psr").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Psr> PsrReference
        {
            // Returns the EntityReference itself rather than its Value, giving access to members
            // such as Load, IsLoaded and EntityKey for the related Psr.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Psr>("BrightPayModel.PsrPsrPayslipAssociation", "Psr");
            }
            set
            {
                // A null assignment is ignored and leaves the current reference in place. A
                // non-null one goes to InitializeRelatedReference, which attaches that reference
                // object to this entity.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Psr>("BrightPayModel.PsrPsrPayslipAssociation", "Psr", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipPsrPayslipAssociation", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                // Same lookup as Psr, using the Payslip role of PayslipPsrPayslipAssociation; null
                // when no Payslip is attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPsrPayslipAssociation", "Payslip").Value;
            }
            // Replaces the single related Payslip, or removes the link when given null.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPsrPayslipAssociation", "Payslip").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                // Exposes the EntityReference for the Payslip role so callers can load it or read
                // its key without going through Value.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPsrPayslipAssociation", "Payslip");
            }
            set
            {
                // As with PsrReference, null is ignored and a non-null reference is attached
                // through InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipPsrPayslipAssociation", "Payslip", value);
                }
            }
        }

        #endregion

    }
    
    #endregion

    
}
