/*
 * Holds one CWPS deduction on a payslip as an Entity Framework entity: twelve weekly rate
 * components, six for the employee and six for the employer, from which it derives a weekly total
 * and a period amount for each side. On an attached entity, changing any component recomputes that
 * side's totals and asks the owning Payslip to recalculate. A detached entity skips that step and
 * relies on explicit calls instead. Standard rates are a week-weighted average of the rate sets in
 * Cwps.Rates over the payment dates in the pay period, taken from a seven-day grid that starts 42
 * days before Cwps.FirstPaymentDate; NumberOfWeeks counts dates on the same grid. Department
 * associations can be replaced by a copy of the payslip's own, and Clone copies the rates and
 * repetition settings into a new detached item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.IE.Workings;
using static Belvovan.IE.Workings.Constants;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Entity mapped to BrightPayModel.CwpsDeduction. The six Employee* and six Employer*
    /// components are weekly rates. EmployeeWeeklyRate, EmployerWeeklyRate, EmployeeAmount and
    /// EmployerAmount are stored results, and CalculateEmployeeAmount and CalculateEmployerAmount
    /// overwrite them whenever they run.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "BrightPayModel", Name = "CwpsDeduction")]
    public class CwpsDeduction : EntityObject, IRepeatablePayslipItem, ISchedulablePayslipItem, IPayslipItem, IEntity, IPayslipItemWithDepartmentAssociations, IEntityWithDepartmentAssociations
    {
        #region Primitive Properties
    
        /// <summary>
        /// Entity key. Like every scalar setter here, it reports changing and changed only when the
        /// new value differs, so assigning an equal value leaves the entity state untouched.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
    
        /// <summary>
        /// Nullable foreign key value for the owning payslip, stored separately from the Payslip
        /// navigation property below.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<long> PayslipId
        {
            get
            {
                return _PayslipId;
            }
            set
            {
                if (_PayslipId != value)
                {
                    ReportPropertyChanging("PayslipId");
                    _PayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipId");
                }
            }
        }
        private Nullable<long> _PayslipId;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public bool IsUsingStandardRates
        {
            get
            {
                return _IsUsingStandardRates;
            }
            set
            {
                if (_IsUsingStandardRates != value)
                {
                    ReportPropertyChanging("IsUsingStandardRates");
                    _IsUsingStandardRates = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUsingStandardRates");
                }
            }
        }
        /// <summary>
        /// Starts as true, so even the parameterless constructor reports standard rates before any
        /// have been computed; UseCustomRates and Zeroise set it to false.
        /// </summary>
        private bool _IsUsingStandardRates = true;
    
        /// <summary>
        /// Employee weekly component. Its change handler also raises notifications for both
        /// Deduct*PayeWeeklyRate properties, because both read this value.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public decimal EmployeePensionBenefit
        {
            get
            {
                return _EmployeePensionBenefit;
            }
            set
            {
                if (_EmployeePensionBenefit != value)
                {
                    ReportPropertyChanging("EmployeePensionBenefit");
                    _EmployeePensionBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeePensionBenefit");
    				OnEmployeePensionBenefitChanged();
                }
            }
        }
        private decimal _EmployeePensionBenefit;

        /// <summary>
        /// Runs after the new value is stored. A detached entity returns at once, so objects built
        /// by the constructors or Clone neither recalculate nor touch a payslip. Otherwise the
        /// employee totals are recomputed and the payslip is asked to recalculate.
        /// </summary>
        private void OnEmployeePensionBenefitChanged()
        {
            if (EntityState == EntityState.Detached)
            {
                return;
            }
            OnPropertyChanged("DeductBeforePayeWeeklyRate");
            OnPropertyChanged("DeductAfterPayeWeeklyRate");
            CalculateEmployeeAmount(false);
        }
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public decimal EmployeeDeathInServiceBenefit
        {
            get
            {
                return _EmployeeDeathInServiceBenefit;
            }
            set
            {
                if (_EmployeeDeathInServiceBenefit != value)
                {
                    ReportPropertyChanging("EmployeeDeathInServiceBenefit");
                    _EmployeeDeathInServiceBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeDeathInServiceBenefit");
    				OnEmployeeDeathInServiceBenefitChanged();
                }
            }
        }
        private decimal _EmployeeDeathInServiceBenefit;

        /// <summary>
        /// Death in service is part of DeductBeforePayeWeeklyRate, so, as with pension, both
        /// Deduct*PayeWeeklyRate notifications are raised before the employee totals are
        /// recomputed.
        /// </summary>
        private void OnEmployeeDeathInServiceBenefitChanged()
        {
            if (EntityState == EntityState.Detached)
            {
                return;
            }
            OnPropertyChanged("DeductBeforePayeWeeklyRate");
            OnPropertyChanged("DeductAfterPayeWeeklyRate");
            CalculateEmployeeAmount(false);
        }
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public decimal EmployeeSickPayBenefit
        {
            get
            {
                return _EmployeeSickPayBenefit;
            }
            set
            {
                if (_EmployeeSickPayBenefit != value)
                {
                    ReportPropertyChanging("EmployeeSickPayBenefit");
                    _EmployeeSickPayBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeSickPayBenefit");
    				OnEmployeeSickPayBenefitChanged();
                }
            }
        }
        private decimal _EmployeeSickPayBenefit;

        /// <summary>
        /// Unlike the pension and death-in-service handlers, this raises no extra notifications and
        /// only recomputes the employee totals when attached.
        /// </summary>
        private void OnEmployeeSickPayBenefitChanged()
        {
            if (EntityState == EntityState.Detached)
            {
                return;
            }
            CalculateEmployeeAmount(false);
        }
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public decimal EmployeeWorkersHealthTrust
        {
            get
            {
                return _EmployeeWorkersHealthTrust;
            }
            set
            {
                if (_EmployeeWorkersHealthTrust != value)
                {
                    ReportPropertyChanging("EmployeeWorkersHealthTrust");
                    _EmployeeWorkersHealthTrust = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeWorkersHealthTrust");
    				OnEmployeeWorkersHealthTrustChanged();
                }
            }
        }
        private decimal _EmployeeWorkersHealthTrust;

        /// <summary>
        /// Same pattern as the sick pay handler: skipped while detached, otherwise employee totals
        /// and payslip recalculation.
        /// </summary>
        private void OnEmployeeWorkersHealthTrustChanged()
        {
            if (EntityState == EntityState.Detached)
            {
                return;
            }
            CalculateEmployeeAmount(false);
        }
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public decimal EmployeeEmployerBenevolentFund
        {
            get
            {
                return _EmployeeEmployerBenevolentFund;
            }
            set
            {
                if (_EmployeeEmployerBenevolentFund != value)
                {
                    ReportPropertyChanging("EmployeeEmployerBenevolentFund");
                    _EmployeeEmployerBenevolentFund = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeEmployerBenevolentFund");
    				OnEmployeeEmployerBenevolentFundChanged();
                }
            }
        }
        private decimal _EmployeeEmployerBenevolentFund;

        private void OnEmployeeEmployerBenevolentFundChanged()
        {
            if (EntityState == EntityState.Detached)
            {
                return;
            }
            CalculateEmployeeAmount(false);
        }
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public decimal EmployeeEmployeeBenevolentFund
        {
            get
            {
                return _EmployeeEmployeeBenevolentFund;
            }
            set
            {
                if (_EmployeeEmployeeBenevolentFund != value)
                {
                    ReportPropertyChanging("EmployeeEmployeeBenevolentFund");
                    _EmployeeEmployeeBenevolentFund = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeEmployeeBenevolentFund");
    				OnEmployeeEmployeeBenevolentFundChanged();
                }
            }
        }
        private decimal _EmployeeEmployeeBenevolentFund;

        private void OnEmployeeEmployeeBenevolentFundChanged()
        {
            if (EntityState == EntityState.Detached)
            {
                return;
            }
            CalculateEmployeeAmount(false);
        }
    
        /// <summary>
        /// Sum of the six employee components, written by CalculateEmployeeAmount. Its setter has
        /// no change handler, so writing it cannot start another recalculation.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public decimal EmployeeWeeklyRate
        {
            get
            {
                return _EmployeeWeeklyRate;
            }
            set
            {
                if (_EmployeeWeeklyRate != value)
                {
                    ReportPropertyChanging("EmployeeWeeklyRate");
                    _EmployeeWeeklyRate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeWeeklyRate");
                }
            }
        }
        private decimal _EmployeeWeeklyRate;
    
        /// <summary>
        /// Employee weekly total multiplied by NumberOfWeeks, for example 25.40 a week over 5 weeks
        /// gives 127.00.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public decimal EmployeeAmount
        {
            get
            {
                return _EmployeeAmount;
            }
            set
            {
                if (_EmployeeAmount != value)
                {
                    ReportPropertyChanging("EmployeeAmount");
                    _EmployeeAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeAmount");
                }
            }
        }
        private decimal _EmployeeAmount;
    
        /// <summary>
        /// Employer weekly component. Employer components feed only the employer totals and raise
        /// no Deduct*PayeWeeklyRate notifications.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public decimal EmployerPensionBenefit
        {
            get
            {
                return _EmployerPensionBenefit;
            }
            set
            {
                if (_EmployerPensionBenefit != value)
                {
                    ReportPropertyChanging("EmployerPensionBenefit");
                    _EmployerPensionBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerPensionBenefit");
    				OnEmployerPensionBenefitChanged();
                }
            }
        }
        private decimal _EmployerPensionBenefit;

        /// <summary>
        /// Mirrors the employee handlers for the employer side: skipped when detached, otherwise
        /// CalculateEmployerAmount runs with payslip notification.
        /// </summary>
        private void OnEmployerPensionBenefitChanged()
        {
            if (EntityState == EntityState.Detached)
            {
                return;
            }
            CalculateEmployerAmount(false);
        }
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public decimal EmployerDeathInServiceBenefit
        {
            get
            {
                return _EmployerDeathInServiceBenefit;
            }
            set
            {
                if (_EmployerDeathInServiceBenefit != value)
                {
                    ReportPropertyChanging("EmployerDeathInServiceBenefit");
                    _EmployerDeathInServiceBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerDeathInServiceBenefit");
    				OnEmployerDeathInServiceBenefitChanged();
                }
            }
        }
        private decimal _EmployerDeathInServiceBenefit;

        private void OnEmployerDeathInServiceBenefitChanged()
        {
            if (EntityState == EntityState.Detached)
            {
                return;
            }
            CalculateEmployerAmount(false);
        }
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public decimal EmployerSickPayBenefit
        {
            get
            {
                return _EmployerSickPayBenefit;
            }
            set
            {
                if (_EmployerSickPayBenefit != value)
                {
                    ReportPropertyChanging("EmployerSickPayBenefit");
                    _EmployerSickPayBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerSickPayBenefit");
    				OnEmployerSickPayBenefitChanged();
                }
            }
        }
        private decimal _EmployerSickPayBenefit;

        private void OnEmployerSickPayBenefitChanged()
        {
            if (EntityState == EntityState.Detached)
            {
                return;
            }
            CalculateEmployerAmount(false);
        }
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public decimal EmployerWorkersHealthTrust
        {
            get
            {
                return _EmployerWorkersHealthTrust;
            }
            set
            {
                if (_EmployerWorkersHealthTrust != value)
                {
                    ReportPropertyChanging("EmployerWorkersHealthTrust");
                    _EmployerWorkersHealthTrust = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerWorkersHealthTrust");
    				OnEmployerWorkersHealthTrustChanged();
                }
            }
        }
        private decimal _EmployerWorkersHealthTrust;

        private void OnEmployerWorkersHealthTrustChanged()
        {
            if (EntityState == EntityState.Detached)
            {
                return;
            }
            CalculateEmployerAmount(false);
        }
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public decimal EmployerEmployerBenevolentFund
        {
            get
            {
                return _EmployerEmployerBenevolentFund;
            }
            set
            {
                if (_EmployerEmployerBenevolentFund != value)
                {
                    ReportPropertyChanging("EmployerEmployerBenevolentFund");
                    _EmployerEmployerBenevolentFund = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerEmployerBenevolentFund");
    				OnEmployerEmployerBenevolentFundChanged();
                }
            }
        }
        private decimal _EmployerEmployerBenevolentFund;

        private void OnEmployerEmployerBenevolentFundChanged()
        {
            if (EntityState == EntityState.Detached)
            {
                return;
            }
            CalculateEmployerAmount(false);
        }
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public decimal EmployerEmployeeBenevolentFund
        {
            get
            {
                return _EmployerEmployeeBenevolentFund;
            }
            set
            {
                if (_EmployerEmployeeBenevolentFund != value)
                {
                    ReportPropertyChanging("EmployerEmployeeBenevolentFund");
                    _EmployerEmployeeBenevolentFund = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerEmployeeBenevolentFund");
    				OnEmployerEmployeeBenevolentFundChanged();
                }
            }
        }
        private decimal _EmployerEmployeeBenevolentFund;

        private void OnEmployerEmployeeBenevolentFundChanged()
        {
            if (EntityState == EntityState.Detached)
            {
                return;
            }
            CalculateEmployerAmount(false);
        }
    
        /// <summary>
        /// Sum of the six employer components, written by CalculateEmployerAmount; like
        /// EmployeeWeeklyRate it has no change handler.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public decimal EmployerWeeklyRate
        {
            get
            {
                return _EmployerWeeklyRate;
            }
            set
            {
                if (_EmployerWeeklyRate != value)
                {
                    ReportPropertyChanging("EmployerWeeklyRate");
                    _EmployerWeeklyRate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerWeeklyRate");
                }
            }
        }
        private decimal _EmployerWeeklyRate;
    
        /// <summary>
        /// Employer weekly total multiplied by NumberOfWeeks.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public decimal EmployerAmount
        {
            get
            {
                return _EmployerAmount;
            }
            set
            {
                if (_EmployerAmount != value)
                {
                    ReportPropertyChanging("EmployerAmount");
                    _EmployerAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerAmount");
                }
            }
        }
        private decimal _EmployerAmount;
    
        /// <summary>
        /// Number of grid payment dates in the period, set by CalculateNumberOfWeeks, and the
        /// multiplier for both amounts. Assigning it directly does not refresh the amounts.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public int NumberOfWeeks
        {
            get
            {
                return _NumberOfWeeks;
            }
            set
            {
                if (_NumberOfWeeks != value)
                {
                    ReportPropertyChanging("NumberOfWeeks");
                    _NumberOfWeeks = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfWeeks");
                }
            }
        }
        private int _NumberOfWeeks;
    
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<RepetitionMethod> RepetitionMethod
        {
            get
            {
                return _RepetitionMethod;
            }
            set
            {
                if (_RepetitionMethod != value)
                {
                    ReportPropertyChanging("RepetitionMethod");
                    // The enum value is validated as a nullable int and cast back to the enum.
                    _RepetitionMethod = (Nullable<RepetitionMethod>)StructuralObject.SetValidValue((Nullable<int>)value);
                    ReportPropertyChanged("RepetitionMethod");
                }
            }
        }
        private Nullable<RepetitionMethod> _RepetitionMethod;
    
        /// <summary>
        /// Nullable end date for repetition; this class only stores and clones it.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<System.DateTime> RepeatToDate
        {
            get
            {
                return _RepeatToDate;
            }
            set
            {
                if (_RepeatToDate != value)
                {
                    ReportPropertyChanging("RepeatToDate");
                    _RepeatToDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("RepeatToDate");
                }
            }
        }
        private Nullable<System.DateTime> _RepeatToDate;
    
        /// <summary>
        /// Position among payslip items; Clone carries it over.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public int Order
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
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                }
            }
        }
        private int _Order;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Read from the relationship manager on each access. Assigning null is ignored, and a
        /// non-null collection initializes the relationship.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "CwpsDeductionCwpsDeductionDepartmentAssociation", "CwpsDeductionDepartmentAssociation")]
        public EntityCollection<CwpsDeductionDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<CwpsDeductionDepartmentAssociation>("BrightPayModel.CwpsDeductionCwpsDeductionDepartmentAssociation", "CwpsDeductionDepartmentAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<CwpsDeductionDepartmentAssociation>("BrightPayModel.CwpsDeductionCwpsDeductionDepartmentAssociation", "CwpsDeductionDepartmentAssociation", value);
                }
            }
        }
        /// <summary>
        /// Raised by CopyPayslipDepartmentAssociations after the new associations are added;
        /// DeleteDepartmentAssociations on its own does not raise it.
        /// </summary>
        public event EventHandler DepartmentsChanged;
        /// <summary>
        /// Exposes the same collection to IEntityWithDepartmentAssociations as a sequence of
        /// IDepartmentAssociation.
        /// </summary>
        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations { get { return DepartmentAssociations; } }
    
        /// <summary>
        /// Value of the PayslipReference relationship. OnChanged tolerates null here, whereas
        /// UseStandardRates() and CopyPayslipDepartmentAssociations need a related payslip.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "PayslipCwpsDeduction", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipCwpsDeduction", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipCwpsDeduction", "Payslip").Value = value;
            }
        }
        /// <summary>
        /// Assigning null is ignored; a non-null reference initializes the relationship.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipCwpsDeduction", "Payslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipCwpsDeduction", "Payslip", value);
                }
            }
        }

        #endregion
        #region Calculated Properties

        /// <summary>
        /// Employee pension plus death in service per week, for example 12.00 + 3.00 = 15.00.
        /// </summary>
        public decimal DeductBeforePayeWeeklyRate
        {
            get
            {
                return EmployeePensionBenefit + EmployeeDeathInServiceBenefit;
            }
        }

        /// <summary>
        /// The rest of the employee weekly total. For example, with EmployeeWeeklyRate 30.00 and
        /// the 15.00 above, this is 15.00: sick pay, workers health trust and both benevolent
        /// funds, provided EmployeeWeeklyRate is up to date.
        /// </summary>
        public decimal DeductAfterPayeWeeklyRate
        {
            get
            {
                return EmployeeWeeklyRate - DeductBeforePayeWeeklyRate;
            }
        }

        #endregion

        /// <summary>
        /// Leaves every rate, total and NumberOfWeeks at zero and RepetitionMethod null; Clone
        /// builds on it.
        /// </summary>
        public CwpsDeduction()
        { }

        /// <summary>
        /// Builds a detached item for a period. NumberOfWeeks is set first so the amount
        /// calculation at the end of UseStandardRates multiplies by the right week count. The
        /// amounts computed inside CalculateNumberOfWeeks still see zero rates and are replaced
        /// afterwards.
        /// </summary>
        public CwpsDeduction(DateTime startDate, DateTime endDate)
        {
            RepetitionMethod = Data.RepetitionMethod.RepeatUntilManuallyRemoved;
            CalculateNumberOfWeeks(startDate, endDate);
            UseStandardRates(startDate, endDate);
        }

        /// <summary>
        /// Recomputes standard rates for the related payslip's period, so Payslip and its Period
        /// must be set.
        /// </summary>
        public void UseStandardRates()
        {
            UseStandardRates(Payslip.Period.StartDate, Payslip.Period.EndDate);
        }

        /// <summary>
        /// Sets each component to its average weekly rate across the grid payment dates inside the
        /// period. The grid steps in 7-day increments from 42 days before Cwps.FirstPaymentDate,
        /// and the first grid date on or after periodStartDate starts the count.
        /// </summary>
        void UseStandardRates(DateTime periodStartDate, DateTime periodEndDate)
        {
            IsUsingStandardRates = true;
            var periods = new Dictionary<CwpsRates, int>();

            // Walks the same grid as CalculateNumberOfWeeks, so both methods count the same dates
            // for the same period.
            var date = Cwps.FirstPaymentDate.AddDays(-42);
            while (date < periodStartDate)
            {
                date = date.AddDays(7);
            }

            // The do-while counts at least one date even when the first grid date lies after
            // periodEndDate. That keeps totalWeeks at 1 or more for the divisions below.
            do
            {
                // Takes the rate set with the latest key not after the date. This depends on
                // Cwps.Rates being in ascending key order, and Last throws if no key is on or
                // before the date.
                var period = Cwps.Rates.TakeWhile(r => r.Key <= date).Last().Value;
                // Counting weeks per rate set lets a period that crosses a rate change be weighted
                // by the weeks on each side.
                if (!periods.ContainsKey(period))
                {
                    periods[period] = 0;
                }
                periods[period]++;

                date = date.AddDays(7);
            } while (date <= periodEndDate);

            decimal totalEmployerPensionBenefit = 0,
                totalEmployerDeathInServiceBenefit = 0,
                totalEmployerSickPayBenefit = 0,
                totalEmployerWorkersHealthTrust = 0,
                totalEmployerEmployerBenevolentFund = 0,
                totalEmployerEmployeeBenevolentFund = 0,
                totalEmployeePensionBenefit = 0,
                totalEmployeeDeathInServiceBenefit = 0,
                totalEmployeeSickPayBenefit = 0,
                totalEmployeeWorkersHealthTrust = 0,
                totalEmployeeEmployerBenevolentFund = 0,
                totalEmployeeEmployeeBenevolentFund = 0;
            // Each rate set's per-week rates are multiplied by the number of weeks it covers.
            foreach (var period in periods)
            {
                var periodWeeks = period.Key;
                var periodCount = period.Value;

                totalEmployerPensionBenefit += periodWeeks.PensionBenefitEmployerRate * periodCount;
                totalEmployerDeathInServiceBenefit += periodWeeks.DeathInServiceBenefitEmployerRate * periodCount;
                totalEmployerSickPayBenefit += periodWeeks.SickPayBenefitEmployerRate * periodCount;
                totalEmployerWorkersHealthTrust += periodWeeks.WorkersHealthTrustEmployerRate * periodCount;
                totalEmployerEmployerBenevolentFund += periodWeeks.EmployerBenevolentFundEmployerRate * periodCount;
                totalEmployerEmployeeBenevolentFund += periodWeeks.EmployeeBenevolentFundEmployerRate * periodCount;

                totalEmployeePensionBenefit += periodWeeks.PensionBenefitEmployeeRate * periodCount;
                totalEmployeeDeathInServiceBenefit += periodWeeks.DeathInServiceBenefitEmployeeRate * periodCount;
                totalEmployeeSickPayBenefit += periodWeeks.SickPayBenefitEmployeeRate * periodCount;
                totalEmployeeWorkersHealthTrust += periodWeeks.WorkersHealthTrustEmployeeRate * periodCount;
                totalEmployeeEmployerBenevolentFund += periodWeeks.EmployerBenevolentFundEmployeeRate * periodCount;
                totalEmployeeEmployeeBenevolentFund += periodWeeks.EmployeeBenevolentFundEmployeeRate * periodCount;
            }

            // Equals the number of grid dates visited, so it matches what CalculateNumberOfWeeks
            // would count for the same period.
            var totalWeeks = periods.Sum(p => p.Value);

            // Weighted average rounded to the penny. For example, 3 weeks at 10.00 and 1 week at
            // 12.00 give (30.00 + 12.00) / 4 = 10.50. On an attached entity, each assignment that
            // changes a value fires its handler, which refreshes the totals and the payslip.
            EmployerPensionBenefit = (totalEmployerPensionBenefit / totalWeeks).RoundToNearestPenny();
            EmployerDeathInServiceBenefit = (totalEmployerDeathInServiceBenefit / totalWeeks).RoundToNearestPenny();
            EmployerSickPayBenefit = (totalEmployerSickPayBenefit / totalWeeks).RoundToNearestPenny();
            EmployerWorkersHealthTrust = (totalEmployerWorkersHealthTrust / totalWeeks).RoundToNearestPenny();
            EmployerEmployerBenevolentFund = (totalEmployerEmployerBenevolentFund / totalWeeks).RoundToNearestPenny();
            EmployerEmployeeBenevolentFund = (totalEmployerEmployeeBenevolentFund / totalWeeks).RoundToNearestPenny();
            EmployeePensionBenefit = (totalEmployeePensionBenefit / totalWeeks).RoundToNearestPenny();
            EmployeeDeathInServiceBenefit = (totalEmployeeDeathInServiceBenefit / totalWeeks).RoundToNearestPenny();
            EmployeeSickPayBenefit = (totalEmployeeSickPayBenefit / totalWeeks).RoundToNearestPenny();
            EmployeeWorkersHealthTrust = (totalEmployeeWorkersHealthTrust / totalWeeks).RoundToNearestPenny();
            EmployeeEmployerBenevolentFund = (totalEmployeeEmployerBenevolentFund / totalWeeks).RoundToNearestPenny();
            EmployeeEmployeeBenevolentFund = (totalEmployeeEmployeeBenevolentFund / totalWeeks).RoundToNearestPenny();

            // Detached entities skip the handlers, so both totals are computed here once, without
            // notifying a payslip.
            if (EntityState == System.Data.Entity.EntityState.Detached)
            {
                CalculateEmployeeAmount(true);
                CalculateEmployerAmount(true);
            }
        }

        /// <summary>
        /// Only clears the flag. The current component values are kept and serve as the custom
        /// rates.
        /// </summary>
        public void UseCustomRates()
        {
            IsUsingStandardRates = false;
        }

        /// <summary>
        /// Counts grid dates from the first one on or after startDate through endDate inclusive,
        /// never fewer than 1. For example, if a grid date falls on startDate and endDate is 13
        /// days later, startDate and startDate+7 are counted, giving 2.
        /// </summary>
        public void CalculateNumberOfWeeks(DateTime startDate, DateTime endDate)
        {
            var date = Cwps.FirstPaymentDate.AddDays(-42);
            while (date < startDate)
            {
                date = date.AddDays(7);
            }

            var weeks = 0;
            do
            {
                weeks++;
                date = date.AddDays(7);
            } while (date <= endDate);
            NumberOfWeeks = weeks;
            // Both totals are refreshed with the new week count, but the payslip is not asked to
            // recalculate from here.
            CalculateEmployeeAmount(true);
            CalculateEmployerAmount(true);
        }

        /// <summary>
        /// Writes the employee weekly total and the period amount, then calls OnChanged unless
        /// preventOnChanged is true. Neither written property has a change handler, so this does
        /// not recurse.
        /// </summary>
        void CalculateEmployeeAmount(bool preventOnChanged = false)
        {
            EmployeeWeeklyRate = EmployeePensionBenefit
                + EmployeeDeathInServiceBenefit
                + EmployeeSickPayBenefit
                + EmployeeWorkersHealthTrust
                + EmployeeEmployerBenevolentFund
                + EmployeeEmployeeBenevolentFund;
            EmployeeAmount = (EmployeePensionBenefit
                + EmployeeDeathInServiceBenefit
                + EmployeeSickPayBenefit
                + EmployeeWorkersHealthTrust
                + EmployeeEmployerBenevolentFund
                + EmployeeEmployeeBenevolentFund) * NumberOfWeeks;
            if (!preventOnChanged)
            {
                OnChanged();
            }
        }

        /// <summary>
        /// Employer counterpart of CalculateEmployeeAmount, with the same sums, the same week
        /// multiplier and the same optional payslip notification.
        /// </summary>
        void CalculateEmployerAmount(bool preventOnChanged = false)
        {
            EmployerWeeklyRate = EmployerPensionBenefit
                + EmployerDeathInServiceBenefit
                + EmployerSickPayBenefit
                + EmployerWorkersHealthTrust
                + EmployerEmployerBenevolentFund
                + EmployerEmployeeBenevolentFund;
            EmployerAmount = (EmployerPensionBenefit
                + EmployerDeathInServiceBenefit
                + EmployerSickPayBenefit
                + EmployerWorkersHealthTrust
                + EmployerEmployerBenevolentFund
                + EmployerEmployeeBenevolentFund) * NumberOfWeeks;
            if (!preventOnChanged)
            {
                OnChanged();
            }
        }

        /// <summary>
        /// Switches to custom rates and sets every component to 0. On an attached entity, each
        /// component that was nonzero fires its handler, so the totals end at 0 and the payslip may
        /// be recalculated once per changed component. Components already at 0 fire nothing.
        /// </summary>
        public void Zeroise()
        {
            IsUsingStandardRates = false;

            EmployerPensionBenefit = 0;
            EmployerDeathInServiceBenefit = 0;
            EmployerSickPayBenefit = 0;
            EmployerWorkersHealthTrust = 0;
            EmployerEmployerBenevolentFund = 0;
            EmployerEmployeeBenevolentFund = 0;

            EmployeePensionBenefit = 0;
            EmployeeDeathInServiceBenefit = 0;
            EmployeeSickPayBenefit = 0;
            EmployeeWorkersHealthTrust = 0;
            EmployeeEmployerBenevolentFund = 0;
            EmployeeEmployeeBenevolentFund = 0;
        }

        /// <summary>
        /// Asks the related payslip to recalculate and does nothing when there is none.
        /// </summary>
        public void OnChanged()
        {
            Payslip?.Calculate(false, false, false);
        }

        /// <summary>
        /// True for any state other than Unchanged, which includes Added, Modified, Deleted and
        /// Detached.
        /// </summary>
        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }

        /// <summary>
        /// Replaces this item's department split with a copy of the payslip's. Existing
        /// associations are deleted through the payslip's context, then one new association is
        /// added for each payslip association with the same Department and Weighting, and finally
        /// DepartmentsChanged is raised.
        /// </summary>
        public void CopyPayslipDepartmentAssociations()
        {
            DeleteDepartmentAssociations(Payslip.Context);
            foreach (var oda in Payslip.DepartmentAssociations)
            {
                DepartmentAssociations.Add(new CwpsDeductionDepartmentAssociation
                {
                    Department = oda.Department,
                    Weighting = oda.Weighting
                });
            }
            DepartmentsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Iterates over a list copy, because deleting an association can remove it from
        /// DepartmentAssociations while the loop runs.
        /// </summary>
        public void DeleteDepartmentAssociations(Entities context)
        {
            foreach (var da in DepartmentAssociations.ToList())
            {
                context.DeleteObject(da);
            }
        }

        /// <summary>
        /// Copies the rate components, IsUsingStandardRates, RepetitionMethod, RepeatToDate and
        /// Order into a new detached item. Id, PayslipId, the payslip link, NumberOfWeeks, the
        /// weekly totals, the amounts and the department associations are not copied. Because the
        /// clone is detached its handlers do not run, so its totals stay 0 until a calculation such
        /// as CalculateNumberOfWeeks runs.
        /// </summary>
        IRepeatablePayslipItem IRepeatablePayslipItem.Clone()
        {
            return new CwpsDeduction()
            {
                IsUsingStandardRates = IsUsingStandardRates,

                EmployeePensionBenefit = EmployeePensionBenefit,
                EmployeeDeathInServiceBenefit = EmployeeDeathInServiceBenefit,
                EmployeeSickPayBenefit = EmployeeSickPayBenefit,
                EmployeeWorkersHealthTrust = EmployeeWorkersHealthTrust,
                EmployeeEmployerBenevolentFund = EmployeeEmployerBenevolentFund,
                EmployeeEmployeeBenevolentFund = EmployeeEmployeeBenevolentFund,

                EmployerPensionBenefit = EmployerPensionBenefit,
                EmployerDeathInServiceBenefit = EmployerDeathInServiceBenefit,
                EmployerSickPayBenefit = EmployerSickPayBenefit,
                EmployerWorkersHealthTrust = EmployerWorkersHealthTrust,
                EmployerEmployerBenevolentFund = EmployerEmployerBenevolentFund,
                EmployerEmployeeBenevolentFund = EmployerEmployeeBenevolentFund,

                RepetitionMethod = RepetitionMethod,
                RepeatToDate = RepeatToDate,
                Order = Order
            };
        }

        /// <summary>
        /// Exposes the Entity Framework state through IEntity.
        /// </summary>
        EntityState IEntity.EntityState => EntityState;
    }
}
