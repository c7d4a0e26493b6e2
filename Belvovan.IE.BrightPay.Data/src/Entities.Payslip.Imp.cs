/*
 * Holds the tracked columns and relationships of a payslip entity under Entity Framework's
 * ObjectContext model. Each scalar property keeps its value in a private field, and its setter
 * reports the change to the EntityObject base so the state manager sees the edit. Three setters go
 * further: a new PayDate looks up the P30Week whose period contains it, and a new PsrStatus or
 * AecsStatus is copied onto the payslips returned by GetPrePaidPayslips. Those follow-up hooks do
 * nothing while the payslip is Added or Detached. Navigation properties resolve their collections
 * and references through the RelationshipManager by relationship and role name strings from the
 * BrightPayModel model.
 */
using System;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Xml.Serialization;
using Belvovan.BrightPay.Cloud.Common;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Payslip : EntityObject, IPayslip, ICloudPayslip, IBankPayment
    {
        /// <summary>
        /// A non-null bool column: EntityKeyProperty = false keeps it out of the entity key, and
        /// DataMember keeps it in data-contract serialization, as for every scalar below.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMember]
        public bool UseWeeklyPrsiCalculationForMonthlyPay
        {
            get
            {
                return _UseWeeklyPrsiCalculationForMonthlyPay;
            }
            set
            {
                // Only a real change goes further, so assigning the value already held raises no
                // notifications and does not mark the entity Modified.
                if (_UseWeeklyPrsiCalculationForMonthlyPay != value)
                {
                    // ReportPropertyChanging must come before the field is written and
                    // ReportPropertyChanged after it. EntityObject uses this pair to record the
                    // property as changed, so a write outside the pair would go untracked and not
                    // be saved.
                    ReportPropertyChanging("UseWeeklyPrsiCalculationForMonthlyPay");
                    // For a non-nullable bool, SetValidValue hands the value straight back. The
                    // call keeps the same shape as the nullable and enum setters.
                    _UseWeeklyPrsiCalculationForMonthlyPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UseWeeklyPrsiCalculationForMonthlyPay");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMember]
        public RpnStatus RpnStatus
        {
            get
            {
                return _RpnStatus;
            }
            set
            {
                // Compares the two enum values directly, so moving between any two distinct
                // members counts as a change.
                if (_RpnStatus != value)
                {
                    ReportPropertyChanging("RpnStatus");
                    // The enum goes through SetValidValue as its int and is cast back on the way
                    // out. An int with no named member is stored as it stands.
                    _RpnStatus = (RpnStatus)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("RpnStatus");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMember]
        public AepnStatus AepnStatus
        {
            get
            {
                return _AepnStatus;
            }
            set
            {
                if (_AepnStatus != value)
                {
                    ReportPropertyChanging("AepnStatus");
                    // Uses the same int round trip as RpnStatus. This setter runs no hook, so
                    // pre-paid payslips are not updated when AepnStatus changes.
                    _AepnStatus = (AepnStatus)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("AepnStatus");
                }
            }
        }

        /// <summary>
        /// A tracked bool with no follow-up hook, so setting it changes nothing but this payslip's
        /// own state.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMember]
        public bool IsOpen
        {
            get
            {
                return _IsOpen;
            }
            set
            {
                if (_IsOpen != value)
                {
                    ReportPropertyChanging("IsOpen");
                    _IsOpen = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsOpen");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMember]
        public bool IsScheduled
        {
            get
            {
                return _IsScheduled;
            }
            set
            {
                // Uses the same change check as IsOpen. Only an actual flip of the flag is
                // reported.
                if (_IsScheduled != value)
                {
                    ReportPropertyChanging("IsScheduled");
                    _IsScheduled = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsScheduled");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMember]
        public bool IsAfterLeaving
        {
            get
            {
                return _IsAfterLeaving;
            }
            set
            {
                // The flag is only stored and reported; no related payslip or entity is touched
                // when it changes.
                if (_IsAfterLeaving != value)
                {
                    ReportPropertyChanging("IsAfterLeaving");
                    _IsAfterLeaving = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAfterLeaving");
                }
            }
        }

        /// <summary>
        /// A nullable int column; IsNullable = true on the attribute allows null to be stored.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [System.Runtime.Serialization.DataMember]
        public Nullable<int> PrePayingPeriodNumber
        {
            get
            {
                return _PrePayingPeriodNumber;
            }
            set
            {
                // Nullable comparison is lifted. Null against null counts as equal and skips the
                // notifications, while null against 3, or 3 against null, counts as a change and
                // is reported.
                if (_PrePayingPeriodNumber != value)
                {
                    ReportPropertyChanging("PrePayingPeriodNumber");
                    // The nullable overload of SetValidValue passes null through unchanged.
                    _PrePayingPeriodNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PrePayingPeriodNumber");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [System.Runtime.Serialization.DataMember]
        public Nullable<DateTime> PreviouslyFinalisedToDate
        {
            get
            {
                return _PreviouslyFinalisedToDate;
            }
            set
            {
                // DateTime equality compares ticks, so the same calendar day with a different time
                // of day still counts as a change.
                if (_PreviouslyFinalisedToDate != value)
                {
                    ReportPropertyChanging("PreviouslyFinalisedToDate");
                    _PreviouslyFinalisedToDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreviouslyFinalisedToDate");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [System.Runtime.Serialization.DataMember]
        public Nullable<DateTime> LastUsedPayDate
        {
            get
            {
                return _LastUsedPayDate;
            }
            set
            {
                // Like the other dates here, it is only stored and reported and runs no hook.
                if (_LastUsedPayDate != value)
                {
                    ReportPropertyChanging("LastUsedPayDate");
                    _LastUsedPayDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LastUsedPayDate");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [System.Runtime.Serialization.DataMember]
        public Nullable<DateTime> PayDate
        {
            get
            {
                return _PayDate;
            }
            set
            {
                // Only when the date actually changes does the setter go on to OnPayDateChanged,
                // so assigning the same date again does not re-query the P30 weeks.
                if (_PayDate != value)
                {
                    ReportPropertyChanging("PayDate");
                    _PayDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayDate");
                    // The hook runs after ReportPropertyChanged, so it reads the new PayDate
                    // rather than the old one.
                    OnPayDateChanged();
                }
            }
        }

        /// <summary>
        /// Keeps P30Week matched to the pay date, using the weeks reachable through Context.
        /// </summary>
        private void OnPayDateChanged()
        {
            // An entity in the Added state is skipped, so a new payslip keeps whatever P30Week it
            // was given until it has been saved and its pay date is set again. Skipping it (and a
            // detached one, such as a payslip being read from the file) also avoids a query
            // through Context while the entity is still being built.
            if (EntityState == EntityState.Added || EntityState == EntityState.Detached)
                return;

            // Both ends of the period are inclusive, so a PayDate equal to a week's PeriodEndDate
            // still matches that week. If no week contains the date, FirstOrDefault yields null
            // and P30Week is cleared, the same result as a null PayDate. If periods overlap,
            // whichever matching week the query yields first wins.
            if (PayDate != null)
                P30Week = Context.P30Weeks.FirstOrDefault(e => PayDate.Value >= e.PeriodStartDate && PayDate.Value <= e.PeriodEndDate);
            else
                P30Week = null;
        }

        /// <summary>
        /// A nullable int set on its own. Nothing in this class derives it from PayDate or from the
        /// matched P30 week.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [System.Runtime.Serialization.DataMember]
        public Nullable<int> TaxWeekNumber
        {
            get
            {
                return _TaxWeekNumber;
            }
            set
            {
                if (_TaxWeekNumber != value)
                {
                    ReportPropertyChanging("TaxWeekNumber");
                    _TaxWeekNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TaxWeekNumber");
                }
            }
        }

        /// <summary>
        /// Like TaxWeekNumber, it is independent here: setting one does not touch the other.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [System.Runtime.Serialization.DataMember]
        public Nullable<int> TaxMonthNumber
        {
            get
            {
                return _TaxMonthNumber;
            }
            set
            {
                if (_TaxMonthNumber != value)
                {
                    ReportPropertyChanging("TaxMonthNumber");
                    _TaxMonthNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TaxMonthNumber");
                }
            }
        }

        /// <summary>
        /// A plain nullable key column. Its setter neither queries Context nor assigns P30Week,
        /// unlike the PayDate setter.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [System.Runtime.Serialization.DataMember]
        public Nullable<long> P30WeekId
        {
            get
            {
                return _P30WeekId;
            }
            set
            {
                if (_P30WeekId != value)
                {
                    ReportPropertyChanging("P30WeekId");
                    _P30WeekId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("P30WeekId");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMember]
        public PsrStatus PsrStatus
        {
            get
            {
                return _PsrStatus;
            }
            set
            {
                // Compares the old and new status as enum values before doing anything.
                if (_PsrStatus != value)
                {
                    ReportPropertyChanging("PsrStatus");
                    _PsrStatus = (PsrStatus)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("PsrStatus");
                    // Runs only on a real change, and after the change has been reported, so the
                    // hook copies the new status.
                    OnPsrStatusChanged();
                }
            }
        }

        /// <summary>
        /// Pushes this payslip's PSR status onto its pre-paid payslips.
        /// </summary>
        private void OnPsrStatusChanged()
        {
            // New and detached payslips are skipped, as in OnPayDateChanged. Their status is not
            // pushed to pre-paid payslips while the payslip is in the Added or Detached state.
            if (EntityState == EntityState.Added || EntityState == EntityState.Detached)
                return;

            // Each assignment goes through the pre-paid payslip's own PsrStatus setter. That
            // raises its change notifications and runs its own OnPsrStatusChanged in turn, and the
            // setter's equality check stops the chain at any payslip that already holds the
            // status.
            foreach (var payslip in GetPrePaidPayslips())
                payslip.PsrStatus = PsrStatus;
        }

        /// <summary>
        /// The getter and setter use the lowercase field _isForceUniqueLineItemIdOnPsr. No hook
        /// runs, so unlike PsrStatus the flag is not copied to pre-paid payslips.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMember]
        public bool IsForceUniqueLineItemIdOnPsr
        {
            get
            {
                return _isForceUniqueLineItemIdOnPsr;
            }
            set
            {
                if (_isForceUniqueLineItemIdOnPsr != value)
                {
                    ReportPropertyChanging("IsForceUniqueLineItemIdOnPsr");
                    _isForceUniqueLineItemIdOnPsr = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsForceUniqueLineItemIdOnPsr");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMember]
        public AecsStatus AecsStatus
        {
            get
            {
                return _AecsStatus;
            }
            set
            {
                if (_AecsStatus != value)
                {
                    ReportPropertyChanging("AecsStatus");
                    _AecsStatus = (AecsStatus)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("AecsStatus");
                    // Like PsrStatus, the hook runs only after a reported, real change.
                    OnAecsStatusChanged();
                }
            }
        }

        /// <summary>
        /// Copies this payslip's AECS status onto the payslips returned by GetPrePaidPayslips.
        /// </summary>
        private void OnAecsStatusChanged()
        {
            // New and detached payslips are skipped, so the status is copied to pre-paid payslips
            // only once this payslip is tracked in a state other than Added.
            if (EntityState == EntityState.Added || EntityState == EntityState.Detached)
                return;

            // Each copy runs through the target's AecsStatus setter, which reports the change
            // there and repeats this hook for that payslip. The chain ends where the status
            // already matches.
            foreach (var payslip in GetPrePaidPayslips())
                payslip.AecsStatus = AecsStatus;
        }

        /// <summary>
        /// Pairs with AecsStatus the way IsForceUniqueLineItemIdOnPsr pairs with PsrStatus, and is
        /// kept in a lowercase backing field.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [System.Runtime.Serialization.DataMember]
        public bool IsForceUniqueLineItemIdOnAecs
        {
            get
            {
                return _isForceUniqueLineItemIdOnAecs;
            }
            set
            {
                if (_isForceUniqueLineItemIdOnAecs != value)
                {
                    ReportPropertyChanging("IsForceUniqueLineItemIdOnAecs");
                    _isForceUniqueLineItemIdOnAecs = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsForceUniqueLineItemIdOnAecs");
                }
            }
        }

        /// <summary>
        /// LastPrintedDate, LastEmailedDate and LastExportedDate are plain tracked nullable dates,
        /// each compared and reported on its own.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [System.Runtime.Serialization.DataMember]
        public Nullable<DateTime> LastPrintedDate
        {
            get
            {
                return _LastPrintedDate;
            }
            set
            {
                if (_LastPrintedDate != value)
                {
                    ReportPropertyChanging("LastPrintedDate");
                    _LastPrintedDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LastPrintedDate");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [System.Runtime.Serialization.DataMember]
        public Nullable<DateTime> LastEmailedDate
        {
            get
            {
                return _LastEmailedDate;
            }
            set
            {
                if (_LastEmailedDate != value)
                {
                    ReportPropertyChanging("LastEmailedDate");
                    _LastEmailedDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LastEmailedDate");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [System.Runtime.Serialization.DataMember]
        public Nullable<DateTime> LastExportedDate
        {
            get
            {
                return _LastExportedDate;
            }
            set
            {
                if (_LastExportedDate != value)
                {
                    ReportPropertyChanging("LastExportedDate");
                    _LastExportedDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LastExportedDate");
                }
            }
        }

        /// <summary>
        /// A tracked nullable date like the three above, with no follow-up hook.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [System.Runtime.Serialization.DataMember]
        public Nullable<DateTime> CloudAvailabilityDate
        {
            get
            {
                return _CloudAvailabilityDate;
            }
            set
            {
                if (_CloudAvailabilityDate != value)
                {
                    ReportPropertyChanging("CloudAvailabilityDate");
                    _CloudAvailabilityDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CloudAvailabilityDate");
                }
            }
        }


        #region Navigation Properties

        /// <summary>
        /// XmlIgnore and SoapIgnore leave the collection out of XML and SOAP serialization, while
        /// DataMember still includes it in data-contract serialization.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [System.Runtime.Serialization.DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "PayslipAccommodationBenefit", "AccommodationBenefit")]
        public EntityCollection<AccommodationBenefit> AccommodationBenefits
        {
            get
            {
                // Asks the RelationshipManager for the collection named by the qualified
                // relationship "BrightPayModel.PayslipAccommodationBenefit" and the target role.
                // Both strings must match the model exactly, or the lookup fails at run time.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AccommodationBenefit>("BrightPayModel.PayslipAccommodationBenefit", "AccommodationBenefit");
            }
            set
            {
                // A null assignment is ignored and the current collection stays. A non-null one is
                // handed to InitializeRelatedCollection to become this payslip's collection for
                // the relationship.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AccommodationBenefit>("BrightPayModel.PayslipAccommodationBenefit", "AccommodationBenefit", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [System.Runtime.Serialization.DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "PayslipAddition", "Addition")]
        public EntityCollection<Addition> Additions
        {
            get
            {
                // Follows the same pattern with the PayslipAddition relationship; only the names
                // and the element type differ.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Addition>("BrightPayModel.PayslipAddition", "Addition");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Addition>("BrightPayModel.PayslipAddition", "Addition", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [System.Runtime.Serialization.DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "PayslipAdoptionLeavePayment", "AdoptionLeavePayment")]
        public EntityCollection<AdoptionLeavePayment> AdoptionLeavePayments
        {
            get
            {
                // Resolves adoption leave payments through the PayslipAdoptionLeavePayment
                // relationship and its AdoptionLeavePayment role.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdoptionLeavePayment>("BrightPayModel.PayslipAdoptionLeavePayment", "AdoptionLeavePayment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AdoptionLeavePayment>("BrightPayModel.PayslipAdoptionLeavePayment", "AdoptionLeavePayment", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [System.Runtime.Serialization.DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "PayslipAnnualBenefit", "AnnualBenefit")]
        public EntityCollection<AnnualBenefit> AnnualBenefits
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AnnualBenefit>("BrightPayModel.PayslipAnnualBenefit", "AnnualBenefit");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AnnualBenefit>("BrightPayModel.PayslipAnnualBenefit", "AnnualBenefit", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [System.Runtime.Serialization.DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "PayslipCwpsDeduction", "CwpsDeduction")]
        public EntityCollection<CwpsDeduction> CwpsDeductions
        {
            get
            {
                // Resolves CWPS deductions through the PayslipCwpsDeduction relationship in the
                // same way.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<CwpsDeduction>("BrightPayModel.PayslipCwpsDeduction", "CwpsDeduction");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<CwpsDeduction>("BrightPayModel.PayslipCwpsDeduction", "CwpsDeduction", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [System.Runtime.Serialization.DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "PayslipDailyPayment", "DailyPayment")]
        public EntityCollection<DailyPayment> DailyPayments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DailyPayment>("BrightPayModel.PayslipDailyPayment", "DailyPayment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DailyPayment>("BrightPayModel.PayslipDailyPayment", "DailyPayment", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [System.Runtime.Serialization.DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "PayslipDeduction", "Deduction")]
        public EntityCollection<Deduction> Deductions
        {
            get
            {
                // Kept separate from CwpsDeductions: it uses its own PayslipDeduction relationship
                // and element type.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Deduction>("BrightPayModel.PayslipDeduction", "Deduction");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Deduction>("BrightPayModel.PayslipDeduction", "Deduction", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [System.Runtime.Serialization.DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "PayslipPayslipDepartmentAssociations", "PayslipDepartmentAssociations")]
        public EntityCollection<PayslipDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                // Here the role name is the plural "PayslipDepartmentAssociations", not the
                // property name, so renaming the property must leave this string as it is.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PayslipDepartmentAssociation>("BrightPayModel.PayslipPayslipDepartmentAssociations", "PayslipDepartmentAssociations");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PayslipDepartmentAssociation>("BrightPayModel.PayslipPayslipDepartmentAssociations", "PayslipDepartmentAssociations", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [System.Runtime.Serialization.DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeesPayslips", "Employees")]
        public Employee Employee
        {
            get
            {
                // Returns the single employee at the far end of EmployeesPayslips, or null when
                // none is related.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeesPayslips", "Employees").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeesPayslips", "Employees").Value = value;
            }
        }

        /// <summary>
        /// Exposes the same EntityReference the Employee property reads, for callers that need the
        /// reference object itself rather than its Value. Browsable(false) hides it from property
        /// grids.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.Runtime.Serialization.DataMember]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeesPayslips", "Employees");
            }
            set
            {
                // Null is ignored here too, so the current reference is kept; a non-null one is
                // attached through InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeesPayslips", "Employees", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [System.Runtime.Serialization.DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "PayslipHourlyPayment", "HourlyPayment")]
        public EntityCollection<HourlyPayment> HourlyPayments
        {
            get
            {
                // Resolves hourly payments through PayslipHourlyPayment and returns the same live
                // collection on each call, so items added to it join this payslip's relationship.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<HourlyPayment>("BrightPayModel.PayslipHourlyPayment", "HourlyPayment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<HourlyPayment>("BrightPayModel.PayslipHourlyPayment", "HourlyPayment", value);
                }
            }
        }

        #endregion
    }
}
