/*
 * Holds one additional paternity leave record for an employee as an Entity Framework entity: the
 * expected and actual birth dates, the mother's maternity pay dates, partner details, the leave
 * dates and the earnings settings. Each scalar setter reports changes to the object context. While
 * the entity is attached, setting ExpectedBirthDate derives the childbirth and qualifying weeks,
 * and setting the maternity pay start or end date derives the last maternity pay day and the weeks
 * that remain. OnChanged refreshes average weekly earnings unless they are locked, then adds,
 * recalculates or detaches this leave's payment on each open payslip it overlaps or already feeds.
 * Delete clears day flags and payment links before removing the entity from the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belvovan.UK.BrightPay.Data {
    
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="AdditionalPaternityLeave")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class AdditionalPaternityLeave : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject, IParentingLeave, IEntity {
        
        #region Primitive Properties
        
        /// <summary>
        /// Entity key. Like every scalar setter in this class, it does nothing when the new value
        /// equals the old one, and otherwise wraps the store in ReportPropertyChanging and
        /// ReportPropertyChanged so the context's change tracking records the edit.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long Id {
            get {
                return _Id;
            }
            set {
                if ((_Id != value)) {
                    this.ReportPropertyChanging("Id");
                    this._Id = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
        
        /// <summary>
        /// Foreign key value for the owning employee; IsRelevantTo compares it with
        /// payslip.EmployeeId, so a payslip of another employee never counts as relevant.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long EmployeeId {
            get {
                return _EmployeeId;
            }
            set {
                if ((_EmployeeId != value)) {
                    this.ReportPropertyChanging("EmployeeId");
                    this._EmployeeId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployeeId");
                }
            }
        }
        private long _EmployeeId;
        
        /// <summary>
        /// BirthDate falls back to this value while ActualBirthDate is null, and a real change here
        /// also triggers the derivation of ExpectedWeekOfChildbirth and QualifyingWeek.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime ExpectedBirthDate {
            get {
                return _ExpectedBirthDate;
            }
            set {
                if ((_ExpectedBirthDate != value)) {
                    this.ReportPropertyChanging("ExpectedBirthDate");
                    this._ExpectedBirthDate = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ExpectedBirthDate");
                    // Runs after the field is stored, so the handler reads the new date; it is
                    // skipped when the value is unchanged.
                    this.OnExpectedBirthDateChanged();
                }
            }
        }
        private global::System.DateTime _ExpectedBirthDate;
        
        /// <summary>
        /// OnExpectedBirthDateChanged sets this to the Sunday on or before the expected birth date,
        /// but it can also be set directly and is then kept as given.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime ExpectedWeekOfChildbirth {
            get {
                return _ExpectedWeekOfChildbirth;
            }
            set {
                if ((_ExpectedWeekOfChildbirth != value)) {
                    this.ReportPropertyChanging("ExpectedWeekOfChildbirth");
                    this._ExpectedWeekOfChildbirth = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ExpectedWeekOfChildbirth");
                }
            }
        }
        private global::System.DateTime _ExpectedWeekOfChildbirth;
        
        /// <summary>
        /// Sunday 105 days (15 weeks) before ExpectedWeekOfChildbirth when derived;
        /// CalculateAverageWeeklyEarnings adds 6 days to it to get the latest end of its earnings
        /// window.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime QualifyingWeek {
            get {
                return _QualifyingWeek;
            }
            set {
                if ((_QualifyingWeek != value)) {
                    this.ReportPropertyChanging("QualifyingWeek");
                    this._QualifyingWeek = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("QualifyingWeek");
                }
            }
        }
        private global::System.DateTime _QualifyingWeek;
        
        /// <summary>
        /// Null until the birth is recorded; once set, BirthDate returns it instead of
        /// ExpectedBirthDate.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> ActualBirthDate {
            get {
                return _ActualBirthDate;
            }
            set {
                if ((_ActualBirthDate != value)) {
                    this.ReportPropertyChanging("ActualBirthDate");
                    this._ActualBirthDate = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ActualBirthDate");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _ActualBirthDate;
        
        /// <summary>
        /// A change here recomputes LastDayOfMpp and then NumberOfWeeksOfMppRemaining, in that
        /// order.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime StatutoryMaternityPayStartDate {
            get {
                return _StatutoryMaternityPayStartDate;
            }
            set {
                if ((_StatutoryMaternityPayStartDate != value)) {
                    this.ReportPropertyChanging("StatutoryMaternityPayStartDate");
                    this._StatutoryMaternityPayStartDate = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StatutoryMaternityPayStartDate");
                    this.OnStatutoryMaternityPayStartDateChanged();
                }
            }
        }
        private global::System.DateTime _StatutoryMaternityPayStartDate;
        
        /// <summary>
        /// A change here recomputes NumberOfWeeksOfMppRemaining against the LastDayOfMpp already
        /// stored, without touching LastDayOfMpp.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime StatutoryMaternityPayEndDate {
            get {
                return _StatutoryMaternityPayEndDate;
            }
            set {
                if ((_StatutoryMaternityPayEndDate != value)) {
                    this.ReportPropertyChanging("StatutoryMaternityPayEndDate");
                    this._StatutoryMaternityPayEndDate = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StatutoryMaternityPayEndDate");
                    this.OnStatutoryMaternityPayEndDateChanged();
                }
            }
        }
        private global::System.DateTime _StatutoryMaternityPayEndDate;
        
        /// <summary>
        /// Derived as StatutoryMaternityPayStartDate plus 272 days, so the span from start to this
        /// day counts 273 days, or 39 weeks, inclusive.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime LastDayOfMpp {
            get {
                return _LastDayOfMpp;
            }
            set {
                if ((_LastDayOfMpp != value)) {
                    this.ReportPropertyChanging("LastDayOfMpp");
                    this._LastDayOfMpp = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("LastDayOfMpp");
                }
            }
        }
        private global::System.DateTime _LastDayOfMpp;
        
        /// <summary>
        /// Whole weeks from StatutoryMaternityPayEndDate to LastDayOfMpp, floored and clamped at
        /// zero by the date handlers.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberOfWeeksOfMppRemaining {
            get {
                return _NumberOfWeeksOfMppRemaining;
            }
            set {
                if ((_NumberOfWeeksOfMppRemaining != value)) {
                    this.ReportPropertyChanging("NumberOfWeeksOfMppRemaining");
                    this._NumberOfWeeksOfMppRemaining = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NumberOfWeeksOfMppRemaining");
                }
            }
        }
        private int _NumberOfWeeksOfMppRemaining;
        
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> MotherReturnToWorkDate {
            get {
                return _MotherReturnToWorkDate;
            }
            set {
                if ((_MotherReturnToWorkDate != value)) {
                    this.ReportPropertyChanging("MotherReturnToWorkDate");
                    this._MotherReturnToWorkDate = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("MotherReturnToWorkDate");
                }
            }
        }
        private global::System.Nullable<global::System.DateTime> _MotherReturnToWorkDate;
        
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsMotherDeceased {
            get {
                return _IsMotherDeceased;
            }
            set {
                if ((_IsMotherDeceased != value)) {
                    this.ReportPropertyChanging("IsMotherDeceased");
                    this._IsMotherDeceased = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsMotherDeceased");
                }
            }
        }
        private bool _IsMotherDeceased;
        
        /// <summary>
        /// The true argument to SetValidValue permits null, matching IsNullable=true; the partner
        /// name fields and AdditionalEarningsRecords use the same call.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PartnerNationalInsuranceNumber {
            get {
                return _PartnerNationalInsuranceNumber;
            }
            set {
                if ((_PartnerNationalInsuranceNumber != value)) {
                    this.ReportPropertyChanging("PartnerNationalInsuranceNumber");
                    this._PartnerNationalInsuranceNumber = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("PartnerNationalInsuranceNumber");
                }
            }
        }
        private string _PartnerNationalInsuranceNumber;
        
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PartnerName {
            get {
                return _PartnerName;
            }
            set {
                if ((_PartnerName != value)) {
                    this.ReportPropertyChanging("PartnerName");
                    this._PartnerName = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("PartnerName");
                }
            }
        }
        private string _PartnerName;
        
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PartnerMiddleName {
            get {
                return _PartnerMiddleName;
            }
            set {
                if ((_PartnerMiddleName != value)) {
                    this.ReportPropertyChanging("PartnerMiddleName");
                    this._PartnerMiddleName = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("PartnerMiddleName");
                }
            }
        }
        private string _PartnerMiddleName;
        
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PartnerSurname {
            get {
                return _PartnerSurname;
            }
            set {
                if ((_PartnerSurname != value)) {
                    this.ReportPropertyChanging("PartnerSurname");
                    this._PartnerSurname = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("PartnerSurname");
                }
            }
        }
        private string _PartnerSurname;
        
        /// <summary>
        /// Start of the leave; Days, StatutoryPayStartDate and GetSaturdayBeforeStatutoryPayPeriod
        /// all measure from it.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime StartDate {
            get {
                return _StartDate;
            }
            set {
                if ((_StartDate != value)) {
                    this.ReportPropertyChanging("StartDate");
                    this._StartDate = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartDate");
                }
            }
        }
        private global::System.DateTime _StartDate;
        
        /// <summary>
        /// Inclusive end of the leave, used by Days, IsRelevantTo and the overlap test in Delete.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime EndDate {
            get {
                return _EndDate;
            }
            set {
                if ((_EndDate != value)) {
                    this.ReportPropertyChanging("EndDate");
                    this._EndDate = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EndDate");
                }
            }
        }
        private global::System.DateTime _EndDate;
        
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long StatutoryPaymentMethodId {
            get {
                return _StatutoryPaymentMethodId;
            }
            set {
                if ((_StatutoryPaymentMethodId != value)) {
                    this.ReportPropertyChanging("StatutoryPaymentMethodId");
                    this._StatutoryPaymentMethodId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StatutoryPaymentMethodId");
                }
            }
        }
        /// <summary>
        /// A new leave starts with the pay-weeks method, so StatutoryPayStartDate is shifted six
        /// days past StartDate until the method is changed.
        /// </summary>
        private long _StatutoryPaymentMethodId = Data.StatutoryPaymentMethodId.UsePayWeeks;
        
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsUsingCalculatedAverageWeeklyEarnings {
            get {
                return _IsUsingCalculatedAverageWeeklyEarnings;
            }
            set {
                if ((_IsUsingCalculatedAverageWeeklyEarnings != value)) {
                    this.ReportPropertyChanging("IsUsingCalculatedAverageWeeklyEarnings");
                    this._IsUsingCalculatedAverageWeeklyEarnings = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsUsingCalculatedAverageWeeklyEarnings");
                }
            }
        }
        /// <summary>
        /// Starts true, so GetUsedAverageWeeklyEarnings returns the calculated figure until this
        /// flag is cleared and the overriding figure takes over.
        /// </summary>
        private bool _IsUsingCalculatedAverageWeeklyEarnings = true;
        
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AdditionalEarningsRecords {
            get {
                return _AdditionalEarningsRecords;
            }
            set {
                if ((_AdditionalEarningsRecords != value)) {
                    this.ReportPropertyChanging("AdditionalEarningsRecords");
                    this._AdditionalEarningsRecords = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AdditionalEarningsRecords");
                }
            }
        }
        private string _AdditionalEarningsRecords;
        
        /// <summary>
        /// Written by CalculateAverageWeeklyEarnings; it holds 0 when no earnings fall in the
        /// window.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal AverageWeeklyEarnings {
            get {
                return _AverageWeeklyEarnings;
            }
            set {
                if ((_AverageWeeklyEarnings != value)) {
                    this.ReportPropertyChanging("AverageWeeklyEarnings");
                    this._AverageWeeklyEarnings = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AverageWeeklyEarnings");
                }
            }
        }
        private decimal _AverageWeeklyEarnings;
        
        /// <summary>
        /// Read by GetUsedAverageWeeklyEarnings only when IsUsingCalculatedAverageWeeklyEarnings is
        /// false.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal OverridingAverageWeeklyEarnings {
            get {
                return _OverridingAverageWeeklyEarnings;
            }
            set {
                if ((_OverridingAverageWeeklyEarnings != value)) {
                    this.ReportPropertyChanging("OverridingAverageWeeklyEarnings");
                    this._OverridingAverageWeeklyEarnings = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("OverridingAverageWeeklyEarnings");
                }
            }
        }
        private decimal _OverridingAverageWeeklyEarnings;
        
        /// <summary>
        /// When true, OnChanged leaves AverageWeeklyEarnings as it is instead of recalculating it.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsStatutoryPaySettingsLocked {
            get {
                return _IsStatutoryPaySettingsLocked;
            }
            set {
                if ((_IsStatutoryPaySettingsLocked != value)) {
                    this.ReportPropertyChanging("IsStatutoryPaySettingsLocked");
                    this._IsStatutoryPaySettingsLocked = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsStatutoryPaySettingsLocked");
                }
            }
        }
        private bool _IsStatutoryPaySettingsLocked;

        #endregion
        #region Navigation Properties

        /// <summary>
        /// Payments that reference this leave through the named relationship; assigning null is
        /// ignored, and a non-null collection is handed to InitializeRelatedCollection.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AdditionalPaternityLeaveAdditionalStatutoryPaternityPayPayment", "AdditionalStatutoryPaternityPayPayment")]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityCollection<AdditionalStatutoryPaternityPayPayment> AdditionalStatutoryPaternityPayPayments {
            get {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<AdditionalStatutoryPaternityPayPayment>("BrightPayModel.AdditionalPaternityLeaveAdditionalStatutoryPaternityPayPayment", "AdditionalStatutoryPaternityPayPayment");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<AdditionalStatutoryPaternityPayPayment>("BrightPayModel.AdditionalPaternityLeaveAdditionalStatutoryPaternityPayPayment", "AdditionalStatutoryPaternityPayPayment", value);
                }
            }
        }
        
        /// <summary>
        /// Reads and writes the Value of the related Employee reference. Days, OnChanged,
        /// CalculateAverageWeeklyEarnings and Delete all dereference this, so it must be set or
        /// loaded before they are called.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeAdditionalPaternityLeave", "Employee")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Employee Employee {
            get {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeAdditionalPaternityLeave", "Employee").Value;
            }
            set {
                ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeAdditionalPaternityLeave", "Employee").Value = value;
            }
        }
        
        /// <summary>
        /// Exposes the underlying EntityReference itself, for example for loading or for key
        /// access; a null assignment is ignored.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityReference<Employee> EmployeeReference {
            get {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeAdditionalPaternityLeave", "Employee");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeAdditionalPaternityLeave", "Employee", value);
                }
            }
        }
        
        /// <summary>
        /// Navigation to the payment method entity; StatutoryPayStartDate reads the scalar
        /// StatutoryPaymentMethodId rather than this reference.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "StatutoryPaymentMethodAdditionalPaternityLeave", "StatutoryPaymentMethod")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public StatutoryPaymentMethod StatutoryPaymentMethod {
            get {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<StatutoryPaymentMethod>("BrightPayModel.StatutoryPaymentMethodAdditionalPaternityLeave", "StatutoryPaymentMethod").Value;
            }
            set {
                ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<StatutoryPaymentMethod>("BrightPayModel.StatutoryPaymentMethodAdditionalPaternityLeave", "StatutoryPaymentMethod").Value = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityReference<StatutoryPaymentMethod> StatutoryPaymentMethodReference {
            get {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<StatutoryPaymentMethod>("BrightPayModel.StatutoryPaymentMethodAdditionalPaternityLeave", "StatutoryPaymentMethod");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<StatutoryPaymentMethod>("BrightPayModel.StatutoryPaymentMethodAdditionalPaternityLeave", "StatutoryPaymentMethod", value);
                }
            }
        }
        #endregion

        /// <summary>
        /// Prefers the recorded birth over the expected one, for example ExpectedBirthDate 10 May
        /// with ActualBirthDate 7 May gives 7 May.
        /// </summary>
        public global::System.DateTime BirthDate {
            get {
                return ActualBirthDate ?? ExpectedBirthDate;
            }
        }
        /// <summary>
        /// With the pay-weeks method the statutory pay starts six days into the leave, so a
        /// StartDate of 1 March gives 7 March; any other method returns StartDate unchanged.
        /// </summary>
        public global::System.DateTime StatutoryPayStartDate {
            get {
                if (StatutoryPaymentMethodId != Data.StatutoryPaymentMethodId.UsePayWeeks)
                    return StartDate;

                return StartDate.AddDays(6);
            }
        }
        /// <summary>
        /// The employee's days from StartDate through EndDate inclusive; the query is lazy, so each
        /// enumeration filters Employee.Days again against the current dates.
        /// </summary>
        public IEnumerable<Day> Days {
            get { return Employee.Days.Where(e => e.Date >= StartDate && e.Date <= EndDate); }
        }

        /// <summary>
        /// Returns early while the entity is detached, so values set before attaching are kept as
        /// given. DayOfWeek counts Sunday as 0, so a Wednesday (3) steps back three days to its
        /// Sunday; QualifyingWeek is then 105 days earlier and also a Sunday. Both assignments go
        /// through the setters and raise their own change events.
        /// </summary>
        private void OnExpectedBirthDateChanged() {
            if (EntityState == global::System.Data.Entity.EntityState.Detached)
                return;

            var expectedBirthDate = ExpectedBirthDate;
            ExpectedWeekOfChildbirth = expectedBirthDate.DayOfWeek == DayOfWeek.Sunday ? expectedBirthDate : expectedBirthDate.AddDays(-(int)expectedBirthDate.DayOfWeek);
            QualifyingWeek = ExpectedWeekOfChildbirth.AddDays(-105);
        }

        /// <summary>
        /// For a start day S, LastDayOfMpp becomes S+272. If the pay end date is S+181, the gap is
        /// 91 days, so 13 weeks remain; a gap of 95 days floors to 13 as well. Because both date
        /// handlers recompute the weeks, setting start and end in either order ends in the same
        /// result.
        /// </summary>
        private void OnStatutoryMaternityPayStartDateChanged() {
            if (EntityState == global::System.Data.Entity.EntityState.Detached)
                return;

            LastDayOfMpp = StatutoryMaternityPayStartDate.AddDays(273d).AddDays(-1d);
            NumberOfWeeksOfMppRemaining = Math.Max(0, (int) Math.Floor(LastDayOfMpp.Subtract(StatutoryMaternityPayEndDate).TotalDays / 7));
        }

        /// <summary>
        /// An end date past LastDayOfMpp gives a negative gap, which Math.Max turns into 0 weeks.
        /// </summary>
        private void OnStatutoryMaternityPayEndDateChanged() {
            if (EntityState == global::System.Data.Entity.EntityState.Detached)
                return;

            NumberOfWeeksOfMppRemaining = Math.Max(0, (int) Math.Floor(LastDayOfMpp.Subtract(StatutoryMaternityPayEndDate).TotalDays / 7));
        }

        /// <summary>
        /// Any state other than Unchanged counts as a change, so Added, Modified, Deleted and
        /// Detached entities all return true.
        /// </summary>
        public bool IsChanged()
        {
            return EntityState != global::System.Data.Entity.EntityState.Unchanged;
        }

        /// <summary>
        /// Recalculates earnings first so that the payments created or recalculated below can read
        /// the new figure through GetUsedAverageWeeklyEarnings.
        /// </summary>
        public void OnChanged()
        {
            if (!IsStatutoryPaySettingsLocked)
                CalculateAverageWeeklyEarnings();

            // Open payslips that either already carry a payment for this leave or overlap its pay
            // period, sorted by period end so that First afterwards is the earliest.
            var payslips = Employee.Payslips
                .Where(e => e.IsOpen && (IsAppliedTo(e) || IsRelevantTo(e)))
                .OrderBy(e => e.Period.EndDate)
                .ToList();

            // Stops when nothing matches; the call to First at the end would throw on an empty
            // list.
            if (!payslips.Any())
                return;

            foreach (var payslip in payslips) {
                var relevantTo = IsRelevantTo(payslip);
                // Looks up this leave's payment by its Id; if there are several, only the first is
                // handled.
                var payment = payslip.AdditionalStatutoryPaternityPayPayments.FirstOrDefault(e => e.AdditionalPaternityLeaveId == Id);

                // Calculation is switched off on the payslip while its payment is added,
                // recalculated or detached, and switched back on afterward only if this loop
                // turned it off, so a payslip that was already disabled stays disabled.
                var disabled = payslip.IsCalculationDisabled;
                if (!disabled)
                    payslip.IsCalculationDisabled = true;

                // Three cases: an overlapping payslip without a payment gets a new one linked to
                // this leave and the payslip; a payslip that no longer overlaps has its payment
                // detached by clearing Payslip; an overlapping payslip with a payment has it
                // recalculated.
                if (relevantTo && payment == null) {
                    payment = new AdditionalStatutoryPaternityPayPayment
                    {
                        AdditionalPaternityLeave = this,
                        Payslip = payslip
                    };                    
                    payment.Calculate(false);
                }
                else if (!relevantTo && payment != null)
                    payment.Payslip = null;
                else if (payment != null)
                    payment.Calculate(false);

                if (!disabled)
                    payslip.IsCalculationDisabled = false;
            }

            // recalculate first payslip
            payslips.First().Calculate(false);
        }

        /// <summary>
        /// Inclusive overlap test that uses StatutoryPayStartDate rather than StartDate. With the
        /// pay-weeks method and StartDate 1 March, pay begins 7 March, so a period of 1 to 6 March
        /// is not relevant while 1 to 7 March is.
        /// </summary>
        public bool IsRelevantTo(Payslip payslip) {
            return EmployeeId == payslip.EmployeeId && StatutoryPayStartDate <= payslip.Period.EndDate && EndDate >= payslip.Period.StartDate;
        }

        /// <summary>
        /// True when the payslip holds any payment whose AdditionalPaternityLeaveId equals this Id,
        /// whether or not the dates still overlap.
        /// </summary>
        public bool IsAppliedTo(Payslip payslip) {
            return payslip.AdditionalStatutoryPaternityPayPayments.Any(e => e.AdditionalPaternityLeaveId == Id);
        }

        /// <summary>
        /// The window ends at QualifyingWeek plus 6 days, then moves back to the latest closed
        /// payslip paid on or before that day; past payslips are tried only when no closed payslip
        /// is found, and the end stays unchanged if neither exists. Pay dates after the end and on
        /// or before the day 56 days earlier are excluded.
        /// </summary>
        public void CalculateAverageWeeklyEarnings()
        {
            var windowEndDate = QualifyingWeek.AddDays(6);
            // A lifted comparison with a null PayDate is false, so the chosen payslip has a pay
            // date and PayDate.Value returns it.
            var payslip = Employee.Payslips.Where(e => !e.IsOpen && e.PayDate <= windowEndDate).OrderByDescending(e => e.PayDate).FirstOrDefault();
            if (payslip != null) {
                windowEndDate = payslip.PayDate.Value;
            }
            else {
                var pastPayslip = Employee.PastPayslips.Where(e => e.PayDate <= windowEndDate).OrderByDescending(e => e.PayDate).FirstOrDefault();
                if (pastPayslip != null)
                    windowEndDate = pastPayslip.PayDate;
            }

            var windowStartDate = windowEndDate.AddDays(-56);
            // NicablePay from closed payslips and from past payslips in the same 8-week window is
            // merged into one list before summing.
            var records = Employee.Payslips.Where(e => !e.IsOpen && e.PayDate > windowStartDate && e.PayDate <= windowEndDate).Select(e => new { e.NicablePay, PayDate = e.PayDate.Value })
                .Concat(Employee.PastPayslips.Where(e => e.PayDate > windowStartDate && e.PayDate <= windowEndDate).Select(e => new { e.NicablePay, e.PayDate }))
                .ToList();

            var earnings = records.Sum(e => e.NicablePay);
            // A zero total, including an empty window, stores 0 and skips the period-type check.
            if (earnings == 0) {
                AverageWeeklyEarnings = 0;
                return;
            }

            // Monthly earnings are halved to a month's pay, then scaled by 12/52 to a week: two
            // payslips of 2,000 give 4,000, then 2,000, then about 461.54. Other bases divide by
            // 8: eight payslips of 400 give 400. With no employee PeriodType and no closed
            // payslips in the window, All is true on the empty set, so earnings from past payslips
            // alone take the monthly formula.
            if ((Employee.PeriodType == null && Employee.Payslips.Where(e => !e.IsOpen && e.PayDate > windowStartDate && e.PayDate <= windowEndDate).All(e => e.Period.Type.PeriodTypeBasisId == (long)PeriodTypeBasis.Monthly)) || (Employee.PeriodType != null && Employee.PeriodType.PeriodTypeBasisId == (long)PeriodTypeBasis.Monthly))
                AverageWeeklyEarnings = (earnings / 2) * (12m / 52m);
            else
                AverageWeeklyEarnings = earnings / 8;
        }

        /// <summary>
        /// Subtracts DayOfWeek plus one days from StartDate: a Wednesday (3) steps back 4 days, a
        /// Sunday (0) steps back 1, and a Saturday (6) steps back 7, so the result is always a
        /// Saturday strictly before StartDate.
        /// </summary>
        public DateTime GetSaturdayBeforeStatutoryPayPeriod()
        {
            var dt = StartDate;
            return dt.AddDays(-(int)StartDate.DayOfWeek - 1);
        }

        /// <summary>
        /// Chooses between the calculated and the overriding figure according to
        /// IsUsingCalculatedAverageWeeklyEarnings.
        /// </summary>
        internal decimal GetUsedAverageWeeklyEarnings()
        {
            return IsUsingCalculatedAverageWeeklyEarnings ? AverageWeeklyEarnings : OverridingAverageWeeklyEarnings;
        }

        /// <summary>
        /// The first entry, in the collection's enumeration order, whose key is on or after
        /// birthDate decides by comparing its value with the earnings; a birth date later than
        /// every key returns false.
        /// </summary>
        internal static bool IsQualifyingAverageWeeklyEarnings(decimal averageWeeklyEarnings, DateTime birthDate) {
            foreach (var kv in Constants.Aspp.ApplicableLowerEarningsLimits) {
                if (birthDate <= kv.Key)
                    return averageWeeklyEarnings >= kv.Value;
            }
            return false;
        }

        /// <summary>
        /// Counts keep-in-touch days of this leave up to and including weekEndDate; ten such days
        /// still return false and an eleventh returns true.
        /// </summary>
        internal bool IsOverKeepInTouchAllowance(DateTime weekEndDate) {
            var periods = Days.Where(e => e.Date <= weekEndDate && e.IsKeepInTouchDay);
            return periods.Count() > 10;
        }

        /// <summary>
        /// Checks the seven days ending on weekEndDate, from the day after weekEndDate minus 7
        /// through weekEndDate, for any statutory sick pay day inside this leave.
        /// </summary>
        internal bool IsClashingWithSspPayDays(DateTime weekEndDate) {
            return Days.Any(e => e.Date > weekEndDate.AddDays(-7) && e.Date <= weekEndDate && e.IsSspPayDay);
        }
        
        /// <summary>
        /// Each day of the leave keeps its parenting-leave flag only if another leave of the
        /// employee still covers it. Payments lose their payslip link, but are not removed here,
        /// and only then is the entity marked for deletion, while Days and the payment list can
        /// still be read through the employee.
        /// </summary>
        public void Delete() {
            foreach (var day in Days) {
                day.IsParentingLeave = Employee.IParentingLeaves.Any(e => e != this && e.EndDate >= day.Date && e.StartDate <= day.Date);
            }

            foreach (var payment in AdditionalStatutoryPaternityPayPayments.ToList())
                payment.Payslip = null;
            Employee.Context.DeleteObject(this);
        }

        /// <summary>
        /// Fixed display label returned for this kind of parenting leave.
        /// </summary>
        public string Type => "Additional Paternity Leave";

        /// <summary>
        /// Explicit interface implementation that passes through the EntityState maintained by
        /// EntityObject.
        /// </summary>
        System.Data.Entity.EntityState IEntity.EntityState => EntityState;
    }
}
