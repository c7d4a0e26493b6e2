/*
 * Part of the Payslip entity class. It exposes Entity Framework navigation properties that reach
 * related collections and single references through the relationship manager, each keyed by a
 * relationship name and target role from the BrightPayModel model. It also declares the payslip's
 * change events. Two methods hold logic. One moves this payslip's RPN and AEPN statuses between
 * Pending and a fresh check, based on the virtual current time relative to the day after the
 * previous pay date. The other picks the employee's Rpn record that applies to this payslip's
 * period.
 */
namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using Belvovan.IE.Workings;
    using System.Linq;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Entity;
    using Belvovan.Utilities;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// Object representation of EntityType 'Payslip'.
    /// </summary>
    public partial class Payslip : EntityObject, Belvovan.IE.Workings.IPayslip, Belvovan.IE.Workings.IPayslipOrEmployee, IPayslipOrEmployee, IEntityWithContext, IEntityWithDepartmentAssociations, IEntity, IEntityWithHourlyRate, IEntityWithDailyRate, IReportRecordSource, IOnSaving, IHasCollectionTracking, Belvovan.BrightPay.Cloud.Data.ICloudPayslip, IBankPayment
    {
        #region Events
        /// <summary>
        /// An event raised when the payslip has been calculated.
        /// </summary>
        public event EventHandler Calculated;
        
        /// <summary>
        /// An event raised when the settings of the payslip have changed.
        /// </summary>
        public event EventHandler SettingsChanged;
        
        /// <summary>
        /// An event raised when an item has been added to the payslip.
        /// </summary>
        public event EventHandler<ItemEventArgs<IPayslipItem>> ItemAdded;
        
        /// <summary>
        /// An event raised when an item has been removed from the payslip.
        /// </summary>
        public event EventHandler<ItemEventArgs<IPayslipItem>> ItemRemoved;
        
        /// <summary>
        /// An event raised when a department has been associated with the payslip.
        /// </summary>
        public event EventHandler<ItemEventArgs<PayslipDepartmentAssociation>> DepartmentAssociationAdded;
        
        /// <summary>
        /// An event raised when a department has been disassociated from the payslip.
        /// </summary>
        public event EventHandler<ItemEventArgs<PayslipDepartmentAssociation>> DepartmentAssociationRemoved;
        #endregion

        #region Navigation Properties

        /// <summary>
        /// Gets or sets a reference to the 'LoanBenefit' relationship.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipLoanBenefit", "LoanBenefit")]
        public EntityCollection<LoanBenefit> LoanBenefits
        {
            // Each read asks the relationship manager for the collection, so callers get the
            // tracked collection for this relationship rather than a copy held by the payslip.
            get
            {
                // The relationship name and role string must match the model exactly, because a
                // mismatch fails at run time rather than at compile time; every collection
                // property below follows the same pattern.
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<LoanBenefit>("BrightPayModel.PayslipLoanBenefit", "LoanBenefit");
            }
            // A null assignment is silently ignored, so setting this property to null never clears
            // or detaches the existing related loans.
            set
            {
                // A non-null value goes to InitializeRelatedCollection, which binds a collection
                // created on its own to this entity's relationship instead of copying its items
                // into the current collection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<LoanBenefit>("BrightPayModel.PayslipLoanBenefit", "LoanBenefit", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a reference to the 'MaternityLeavePayment' relationship.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipMaternityLeavePayment", "MaternityLeavePayment")]
        public EntityCollection<MaternityLeavePayment> MaternityLeavePayments
        {
            get
            {
                // Reads the maternity leave payments linked to this payslip; like the other
                // collections, it is empty rather than null when nothing is related or loaded.
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<MaternityLeavePayment>("BrightPayModel.PayslipMaternityLeavePayment", "MaternityLeavePayment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<MaternityLeavePayment>("BrightPayModel.PayslipMaternityLeavePayment", "MaternityLeavePayment", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a reference to the 'PaternityLeavePayment' relationship.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipPaternityLeavePayment", "PaternityLeavePayment")]
        public EntityCollection<PaternityLeavePayment> PaternityLeavePayments
        {
            get
            {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<PaternityLeavePayment>("BrightPayModel.PayslipPaternityLeavePayment", "PaternityLeavePayment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<PaternityLeavePayment>("BrightPayModel.PayslipPaternityLeavePayment", "PaternityLeavePayment", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a reference to the 'NeciDeduction' relationship.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipNeciDeduction", "NeciDeduction")]
        public EntityCollection<NeciDeduction> NeciDeductions
        {
            get
            {
                // The NECI deductions collection uses its own relationship name, so deductions
                // added here are tracked separately from pension scheme deductions.
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<NeciDeduction>("BrightPayModel.PayslipNeciDeduction", "NeciDeduction");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<NeciDeduction>("BrightPayModel.PayslipNeciDeduction", "NeciDeduction", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a reference to the 'OneOffBenefit' relationship.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipOneOffBenefit", "OneOffBenefit")]
        public EntityCollection<OneOffBenefit> OneOffBenefits
        {
            get
            {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<OneOffBenefit>("BrightPayModel.PayslipOneOffBenefit", "OneOffBenefit");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<OneOffBenefit>("BrightPayModel.PayslipOneOffBenefit", "OneOffBenefit", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a reference to the 'P30Week' relationship.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "P30WeekPayslip", "P30Week")]
        public P30Week P30Week
        {
            get
            {
                // Returns Value from the related reference, which is null when no P30 week is
                // related or the reference has not been loaded.
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<P30Week>("BrightPayModel.P30WeekPayslip", "P30Week").Value;
            }
            // Assigning Value on the reference changes the relationship; assigning null removes
            // the link to the P30 week rather than being ignored as in the collection setters.
            set
            {
                ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<P30Week>("BrightPayModel.P30WeekPayslip", "P30Week").Value = value;
            }
        }

        /// <summary>
        /// Gets or sets a reference to the 'P30Week' relationship.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<P30Week> P30WeekReference
        {
            // Exposes the EntityReference itself so callers can check whether the P30 week is
            // loaded, or load it, without reading Value.
            get
            {
                // Uses the same relationship name and role as P30Week, so both properties always
                // see the same underlying reference.
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<P30Week>("BrightPayModel.P30WeekPayslip", "P30Week");
            }
            set
            {
                // As with the collections, a null reference object is ignored here, unlike a null
                // assigned through P30Week, which clears the link.
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<P30Week>("BrightPayModel.P30WeekPayslip", "P30Week", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a reference to the 'PensionSchemeDeduction' relationship.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipPensionSchemeDeduction", "PensionSchemeDeduction")]
        public EntityCollection<PensionSchemeDeduction> PensionSchemeDeductions
        {
            get
            {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<PensionSchemeDeduction>("BrightPayModel.PayslipPensionSchemeDeduction", "PensionSchemeDeduction");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<PensionSchemeDeduction>("BrightPayModel.PayslipPensionSchemeDeduction", "PensionSchemeDeduction", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a reference to the 'Period' relationship.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PeriodsPayslips", "Periods")]
        public Period Period
        {
            get
            {
                // The payslip's period is reached through relationship PeriodsPayslips with role
                // Periods. The role name is plural even though a single Period is returned, and
                // the string must stay exactly as the model declares it.
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Period>("BrightPayModel.PeriodsPayslips", "Periods").Value;
            }
            // Setting the period to null removes the link. GetRpn reads Period.StartDate,
            // Period.EndDate and the estimated pay date, so it needs a related period.
            set
            {
                ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Period>("BrightPayModel.PeriodsPayslips", "Periods").Value = value;
            }
        }

        /// <summary>
        /// Gets or sets a reference to the 'Period' relationship.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Period> PeriodReference
        {
            get
            {
                // Must use the same name and role strings as Period above, or the two properties
                // would address different relationships.
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Period>("BrightPayModel.PeriodsPayslips", "Periods");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<Period>("BrightPayModel.PeriodsPayslips", "Periods", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a reference to the 'PeriodPayment' relationship.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipPeriodPayment", "PeriodPayment")]
        public EntityCollection<PeriodPayment> PeriodPayments
        {
            get
            {
                // Period payments are a separate collection from piece payments and leave
                // payments, each under its own relationship name.
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<PeriodPayment>("BrightPayModel.PayslipPeriodPayment", "PeriodPayment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<PeriodPayment>("BrightPayModel.PayslipPeriodPayment", "PeriodPayment", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a reference to the 'SavingsSchemeTransaction' relationship.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipSavingsSchemeTransaction", "SavingsSchemeTransaction")]
        public EntityCollection<SavingsSchemeTransaction> SavingsSchemeTransactions
        {
            get
            {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<SavingsSchemeTransaction>("BrightPayModel.PayslipSavingsSchemeTransaction", "SavingsSchemeTransaction");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<SavingsSchemeTransaction>("BrightPayModel.PayslipSavingsSchemeTransaction", "SavingsSchemeTransaction", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a reference to the 'VehicleBenefit' relationship.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipVehicleBenefit", "VehicleBenefit")]
        public EntityCollection<VehicleBenefit> VehicleBenefits
        {
            get
            {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<VehicleBenefit>("BrightPayModel.PayslipVehicleBenefit", "VehicleBenefit");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<VehicleBenefit>("BrightPayModel.PayslipVehicleBenefit", "VehicleBenefit", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a reference to the 'Note' relationship.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipNote", "Note")]
        public EntityCollection<Note> Notes
        {
            get
            {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<Note>("BrightPayModel.PayslipNote", "Note");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<Note>("BrightPayModel.PayslipNote", "Note", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a reference to the 'PiecePayment' relationship.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipPiecePayment", "PiecePayment")]
        public EntityCollection<PiecePayment> PiecePayments
        {
            get
            {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<PiecePayment>("BrightPayModel.PayslipPiecePayment", "PiecePayment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<PiecePayment>("BrightPayModel.PayslipPiecePayment", "PiecePayment", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a reference to the 'PsrPayslipAssociation' relationship.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipPsrPayslipAssociation", "PsrPayslipAssociation")]
        public EntityCollection<PsrPayslipAssociation> PsrAssociations
        {
            get
            {
                // PSR associations are kept as link entities in a collection rather than as a
                // direct reference.
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<PsrPayslipAssociation>("BrightPayModel.PayslipPsrPayslipAssociation", "PsrPayslipAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<PsrPayslipAssociation>("BrightPayModel.PayslipPsrPayslipAssociation", "PsrPayslipAssociation", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a reference to the 'AecsPayslipAssociation' relationship.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipAecsPayslipAssociation", "AecsPayslipAssociation")]
        public EntityCollection<AecsPayslipAssociation> AecsAssociations
        {
            get
            {
                // AECS associations follow the same link-entity pattern as the PSR associations
                // above, under their own relationship.
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<AecsPayslipAssociation>("BrightPayModel.PayslipAecsPayslipAssociation", "AecsPayslipAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<AecsPayslipAssociation>("BrightPayModel.PayslipAecsPayslipAssociation", "AecsPayslipAssociation", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a reference to the 'RemoteWorkingAllowanceBenefit' relationship.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipRemoteWorkingAllowanceBenefit", "RemoteWorkingAllowanceBenefit")]
        public EntityCollection<RemoteWorkingAllowanceBenefit> RemoteWorkingAllowanceBenefits
        {
            get
            {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<RemoteWorkingAllowanceBenefit>("BrightPayModel.PayslipRemoteWorkingAllowanceBenefit", "RemoteWorkingAllowanceBenefit");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<RemoteWorkingAllowanceBenefit>("BrightPayModel.PayslipRemoteWorkingAllowanceBenefit", "RemoteWorkingAllowanceBenefit", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a reference to the 'TravelAndSubsistenceExpenseBenefit' relationship.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipTravelAndSubsistenceExpenseBenefit", "TravelAndSubsistenceExpenseBenefit")]
        public EntityCollection<TravelAndSubsistenceExpenseBenefit> TravelAndSubsistenceExpenseBenefits
        {
            get
            {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<TravelAndSubsistenceExpenseBenefit>("BrightPayModel.PayslipTravelAndSubsistenceExpenseBenefit", "TravelAndSubsistenceExpenseBenefit");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<TravelAndSubsistenceExpenseBenefit>("BrightPayModel.PayslipTravelAndSubsistenceExpenseBenefit", "TravelAndSubsistenceExpenseBenefit", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a reference to the 'ParentsLeavePayment' relationship.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipParentsLeavePayment", "ParentsLeavePayment")]
        public EntityCollection<ParentsLeavePayment> ParentsLeavePayments
        {
            get
            {
                // Last navigation collection, for parent's leave payments; its setter follows the
                // same null-ignoring rule as every other collection setter here.
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<ParentsLeavePayment>("BrightPayModel.PayslipParentsLeavePayment", "ParentsLeavePayment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<ParentsLeavePayment>("BrightPayModel.PayslipParentsLeavePayment", "ParentsLeavePayment", value);
                }
            }
        }
        #endregion

        /// <summary>
        /// Reconciles the RPN and AEPN statuses against a cut-off, which is the day after the
        /// previous pay date. Before the cut-off, unresolved statuses are set to Pending. At or
        /// after it, Pending and Ignored statuses trigger a recheck.
        /// </summary>
        internal void CheckPayrollNotificationsPendingStatus()
        {
            // Only open payslips are touched, so closed payslips keep whatever statuses they
            // already hold.
            if (!IsOpen)
                return;

            // When this payslip is paid ahead through a prepaying period, the reference point is
            // the payslip before the prepaying payslip rather than this one's own predecessor. The
            // null-conditional yields null if there is no prepaying payslip.
            var previousPayslip = PrePayingPeriodNumber.HasValue ? GetPrePayingPayslip()?.PreviousPayslip : PreviousPayslip;
            // Cut-off example: a previous pay date of 7 March gives 8 March. The value is null
            // when there is no previous payslip or it has no pay date, and null is treated as the
            // cut-off already being reached.
            var nextPayDate = previousPayslip?.PayDate?.AddDays(1);
            // Uses the context's virtual current time rather than the system clock, so any date
            // the context reports is what decides the comparison.
            var currentTime = Context.GetVirtualCurrentDateTime();
            // The inner else pairs with the inner if, so both branches are skipped once RPN is
            // Matched. Ignored appears in both conditions: before the cut-off it falls to the else
            // branch and becomes Pending, and at or after it, it is rechecked. Example: Pending at
            // 8 March 00:00 with a cut-off of 8 March is rechecked, because the comparison is
            // greater than or equal.
            if (RpnStatus != RpnStatus.Matched)
                if ((RpnStatus == RpnStatus.Pending || RpnStatus == RpnStatus.Ignored) && (nextPayDate == null || currentTime >= nextPayDate))
                    CheckRpnRetrievedOrMatchedStatus(true);
                else if (RpnStatus == RpnStatus.NotRetrieved || RpnStatus == RpnStatus.NotMatched || RpnStatus == RpnStatus.Ignored) {
                    // Repeats the cut-off test, so a null cut-off leaves NotRetrieved or
                    // NotMatched unchanged. A status is only changed to Pending when there is a
                    // previous pay date still in the future.
                    if (nextPayDate != null && currentTime < nextPayDate)
                        RpnStatus = RpnStatus.Pending;
                }

            // Matched and Excluded are final for AEPN, and since this is the last check in the
            // method, returning early skips only the AEPN handling.
            if (AepnStatus == AepnStatus.Matched || AepnStatus == AepnStatus.Excluded)
                return;
            // Same rule as the RPN branch, except the recheck is called with a second argument of
            // false.
            if ((AepnStatus == AepnStatus.Pending || AepnStatus == AepnStatus.Ignored) && (nextPayDate == null || currentTime >= nextPayDate))
                CheckAepnRetrievedOrMatchedStatus(true, false);
            else if (AepnStatus == AepnStatus.NotRetrieved || AepnStatus == AepnStatus.NotMatched || AepnStatus == AepnStatus.Ignored) {
                // Mirrors the RPN branch: before the cut-off, NotRetrieved, NotMatched and Ignored
                // all become Pending, and nothing changes when the cut-off is null.
                if (nextPayDate != null && currentTime < nextPayDate)
                    AepnStatus = AepnStatus.Pending;
            }
        }
        
        /// <summary>
        /// Returns null straight away when the employee has no RPNs or no PPS number. This also
        /// guarantees that the comparisons below never compare against an empty PPS number.
        /// </summary>
        public Rpn GetRpn() {
            if (Employee.Rpns.Count == 0 || string.IsNullOrEmpty(Employee.PpsNumber))
                return null;

            // Keeps RPNs with a result whose PPS number matches the employee's current PPS number,
            // or whose non-empty previous PPS number matches it, ignoring case. The employment id
            // must be blank or equal, and there must be no cessation date, or one on or after the
            // period start. Example: a cessation date one day before the period starts excludes
            // that RPN.
            List<Rpn> list = (from e in Employee.Rpns
                where e.RpnResult != null && (string.Equals(e.RpnResult.EmployeeId.PpsNumber, Employee.PpsNumber, StringComparison.OrdinalIgnoreCase) || 
                                              !string.IsNullOrEmpty(e.RpnResult.PreviousPpsNumber) && string.Equals(e.RpnResult.PreviousPpsNumber, Employee.PpsNumber, StringComparison.OrdinalIgnoreCase)) 
                                              && (string.IsNullOrEmpty(e.RpnResult.EmployeeId.EmploymentId) || string.Equals(e.RpnResult.EmployeeId.EmploymentId, Employee.EmploymentId, StringComparison.OrdinalIgnoreCase))
                                              && (!e.RpnResult.EmploymentCessationDate.HasValue || e.RpnResult.EmploymentCessationDate.Value >= Period.StartDate)
                select e).ToList();
            // The reference date is the later of the estimated pay date and the period end. For an
            // estimated pay date of 28 March and a period end of 31 March it is 31 March, so an
            // RPN issued on 30 March still qualifies.
            var payDate = DateTimeUtilities.Max(Period.GetEstimatedPayDate(), Period.EndDate);
            // Among RPNs issued on or before the reference date, the one with the highest Order
            // wins. Example: Orders 3 and 5 both issued in time gives Order 5.
            var rpn = (from e in list
                where e.IssueDate <= payDate
                orderby e.Order descending
                select e).FirstOrDefault();
            // If every matching RPN was issued after the reference date, it falls back to the one
            // with the lowest Order. Example: Orders 6 and 7 both issued after the date gives
            // Order 6.
            if (rpn == null)
                rpn = list.OrderBy(e => e.Order).FirstOrDefault();

            // The result is null when no RPN passed the filter.
            return rpn;
        }
    }
}
