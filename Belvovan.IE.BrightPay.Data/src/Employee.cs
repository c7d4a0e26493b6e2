/*
 * Defines the stored employee entity: many private backing fields, plus scalar properties whose
 * setters all follow one pattern. Each setter returns early on an equal value, reports the change
 * to the base EntityObject, stores the value through StructuralObject, reports again, and for some
 * properties calls an On…Changed handler. Every handler returns at once while the entity is
 * Detached. When the entity is attached, the handlers either raise notifications for dependent
 * display properties or change related data. A date-of-birth change can reset PrsiType for a newly
 * added employee, clearing HasPpsNumber forces the Emergency calculation basis, and
 * EmploymentStatus assigns EmploymentId by comparing PPS numbers across the employees that
 * Context.Local returns.
 */
using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using Belvovan.Utilities.Importing;
using static System.Data.Entity.EntityState;
using static System.StringComparison;
using static Belvovan.IE.BrightPay.Data.CalculationBasis;
using static Belvovan.IE.BrightPay.Data.EmploymentStatus;
using static Belvovan.IE.Workings.Constants;
// ReSharper disable PartialTypeWithSinglePart
// ReSharper disable StringLiteralTypo
// ReSharper disable ArrangeRedundantParentheses
// ReSharper disable RedundantAssignment
// ReSharper disable InconsistentNaming
// ReSharper disable UseObjectOrCollectionInitializer
// ReSharper disable IdentifierTypo
// ReSharper disable UseNameofExpression
// ReSharper disable JoinDeclarationAndInitializer
// ReSharper disable VirtualMemberCallInConstructor
// ReSharper disable UseIndexedProperty
// ReSharper disable ArrangeThisQualifier
// ReSharper disable ConvertIfStatementToConditionalTernaryExpression
namespace Belvovan.IE.BrightPay.Data
{
    public partial class Employee : EntityObject, INotifyAfterAdded, INotifyAfterDeleted, Belvovan.BrightPay.Cloud.Data.IEmployee, INotifyPropertyChanging, INotifyPropertyChanged, IPayslipOrEmployee, Belvovan.IE.Workings.IPayslipOrEmployee, IEntityWithContext, IEntityWithDepartmentAssociations, IEntity, IEntityWithHourlyRate, IEntityWithDailyRate, IEntityWithHourlyRates, IEntityWithDailyRates, IOnAdding, IOnSaving, IOnReverting, IHasCollectionTracking, IUpdateableImportable, IImportable, IBankPayee
    {
        string                                              _Nationality,
                                                            _EncryptedPassportNumber;
        Nullable<DateTime>                                  _StartDate,
                                                            _LeaveDate;
        bool                                                _IsDeceased;
        Directorship                                        _Directorship;
        bool                                                _IsEarlyStatePension,
                                                            _IsShadowPayroll;
        CalculationBasis                                    _CalculationBasis;
        PayeStatus                                          _PayeStatus;
        bool                                                _HasPayeMarginalRateRelief;
        decimal                                             _PeriodPayeCredit,
                                                            _AnnualPayeCredit,
                                                            _PeriodPayeCutOffPoint,
                                                            _AnnualPayeCutOffPoint;
        UscStatus                                           _UscStatus;
        /// <summary>
        /// Only the first USC cut-off point is non-nullable; the second and third may be null, so
        /// code reading them must handle a missing value.
        /// </summary>
        decimal                                             _PeriodUscCutOffPoint1;
        Nullable<decimal>                                   _PeriodUscCutOffPoint2,
                                                            _PeriodUscCutOffPoint3;
        /// <summary>
        /// The annual USC cut-off points follow the same shape as the period ones: the first is
        /// required and the second and third are nullable.
        /// </summary>
        decimal                                             _AnnualUscCutOffPoint1;
        Nullable<decimal>                                   _AnnualUscCutOffPoint2,
                                                            _AnnualUscCutOffPoint3;
        bool                                                _IsExcludedFromUscConcessionInWeek53;
        PrsiStatus                                          _PrsiStatus;
        PrsiType                                            _PrsiType;
        decimal                                             _AnnualLpt;
        AscCalculationMethod                                _AscCalculationMethod;
        string                                              _Reference;
        bool                                                _IsMondayWorked,
                                                            _IsTuesdayWorked,
                                                            _IsWednesdayWorked,
                                                            _IsThursdayWorked,
                                                            _IsFridayWorked,
                                                            _IsSaturdayWorked,
                                                            _IsSundayWorked;
        decimal                                             _PreviousEmploymentPayeablePay,
                                                            _PreviousEmploymentPaye,
                                                            _PreviousEmploymentUscablePay,
                                                            _PreviousEmploymentUsc,
                                                            _PreviousEmploymentAscablePay,
                                                            _PreviousEmploymentAsc,
                                                            _PreviousEmploymentSspAllowedDays;
        int                                                 _PreviousEmploymentEmergencyWeeks;
        decimal                                             _StartingCumulativeMaternityBenefit,
                                                            _StartingCumulativeMaternityBenefitTopUp,
                                                            _StartingCumulativePaternityBenefit,
                                                            _StartingCumulativePaternityBenefitTopUp,
                                                            _StartingCumulativeAdoptionBenefit,
                                                            _StartingCumulativeAdoptionBenefitTopUp,
                                                            _StartingCumulativeParentsBenefit,
                                                            _StartingCumulativeParentsBenefitTopUp,
                                                            _StartingCumulativeNotionalPay,
                                                            _StartingCumulativeMedicalInsurance,
                                                            _StartingCumulativeShareBasedRemuneration,
                                                            _StartingCumulativeGrossPay,
                                                            _StartingCumulativePayeablePay,
                                                            _StartingCumulativePaye,
                                                            _StartingCumulativeUscablePay,
                                                            _StartingCumulativeUsc,
                                                            _StartingCumulativeEmployeePrsiablePay,
                                                            _StartingCumulativeEmployeePrsi,
                                                            _StartingCumulativeEmployerPrsiablePay,
                                                            _StartingCumulativeEmployerPrsi,
                                                            _StartingCumulativeAscablePay,
                                                            _StartingCumulativeAsc,
                                                            _StartingCumulativeSspAllowedDays,
                                                            _StartingCumulativeSsp,
                                                            _StartingCumulativeAeEmployeeContribution,
                                                            _StartingCumulativeAeEmployerContribution,
                                                            _StartingCumulativePensionablePay;
        PensionSchemeType                                   _StartingCumulativePensionSchemeType;
        decimal                                             _StartingCumulativeEmployeePension,
                                                            _StartingCumulativeEmployeeAdditionalVoluntaryPension,
                                                            _StartingCumulativeEmployerPension,
                                                            _StartingCumulativeEmployeeCwps,
                                                            _StartingCumulativeEmployerCwps,
                                                            _StartingCumulativeEmployeeNeci,
                                                            _StartingCumulativeEmployerNeci,
                                                            _StartingCumulativeNetPay,
                                                            _StartingCumulativeLpt,
                                                            _StartingCumulativePay,
                                                            _StartingCumulativeCostToEmployer;
        int                                                 _StartingCumulativeInsurableWeeks;
        /// <summary>
        /// CsoRole and CsoJobType are nullable enums, so an employee may carry neither value.
        /// </summary>
        Nullable<CsoRole>                                   _CsoRole;
        Nullable<CsoJobType>                                _CsoJobType;
        decimal                                             _CsoHoursPerWeek;
        bool                                                _CsoIsMinimumWage,
                                                            _CsoIsExcluded,
                                                            _IsStarter,
                                                            _IsLeaver,
                                                            _HasPayslips,
                                                            _HasClosedPayslips,
                                                            _HasOnlyClosedPayslips;
        int                                                 _NumberOfUnsentExpenses;

        byte[]                                              _CompressedImportedPayslipData;
        int                                                 _padOrder;
        string                                              _name,
                                                            _middleName,
                                                            _surname,
                                                            _ppsNumber,
                                                            _worksNumber,
                                                            _passportNumber,
                                                            _lastSetPrsiSubClassName,
                                                            _lineItemIdSuffix,
                                                            _importedPayslipData;

        /// <summary>
        /// Entity key column (EntityKeyProperty = true). The setter still uses the same guard and
        /// change-report pattern as the other properties.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember()]
        public long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                // The inequality guard keeps an assignment of the same value from raising
                // notifications or marking the property as modified.
                if (this._Id != value)
                {
                    // ReportPropertyChanging must run before the store and ReportPropertyChanged
                    // after it, with the same property name. EntityObject expects them as a pair,
                    // so dropping or reordering either call breaks change tracking.
                    this.ReportPropertyChanging("Id");
                    // For a long, SetValidValue applies no null rule because the type cannot be
                    // null.
                    this._Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;

        /// <summary>
        /// Guid is a string column, not System.Guid, and is declared non-nullable.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string Guid
        {
            get
            {
                return this._Guid;
            }
            set
            {
                if (this._Guid != value)
                {
                    this.ReportPropertyChanging("Guid");
                    // Passing false for isNullable makes SetValidValue throw a ConstraintException
                    // on null, so Guid can never be cleared through this setter.
                    this._Guid = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Guid");
                }
            }
        }
        private string _Guid;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public byte[] Image
        {
            get
            {
                return StructuralObject.GetValidValue(this._Image);
            }
            set
            {
                // BinaryEquals compares the arrays byte by byte, not by reference. Assigning a
                // different array with the same bytes therefore counts as no change and raises
                // nothing.
                if (!StructuralObject.BinaryEquals(this._Image, value))
                {
                    this.ReportPropertyChanging("Image");
                    // Image is nullable, so assigning null clears it without an exception.
                    this._Image = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Image");
                }
            }
        }
        private byte[] _Image;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string Title
        {
            get
            {
                return this._Title;
            }
            set
            {
                if (this._Title != value)
                {
                    this.ReportPropertyChanging("Title");
                    // Title accepts null (isNullable true) and runs no follow-up handler.
                    this._Title = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Title");
                }
            }
        }
        private string _Title;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public string EncryptedName
        {
            get
            {
                return this._EncryptedName;
            }
            set
            {
                if (this._EncryptedName != value)
                {
                    this.ReportPropertyChanging("EncryptedName");
                    // EncryptedName is the only one of the three encrypted name parts that
                    // SetValidValue refuses to set to null.
                    this._EncryptedName = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("EncryptedName");
                    // The handler runs after ReportPropertyChanged, so anything it notifies reads
                    // the value that has just been stored.
                    this.OnEncryptedNameChanged();
                }
            }
        }
        private string _EncryptedName;

        /// <summary>
        /// Tells listeners that Name and FullName have changed together with EncryptedName.
        /// </summary>
        private void OnEncryptedNameChanged()
        {
            // While the entity is Detached this handler returns at once, so no dependent
            // notifications are raised.
            if (EntityState == Detached)
            {
                return;
            }

            OnPropertyChanged( nameof(Name    ));
            OnPropertyChanged(nameof(FullName));
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string EncryptedMiddleName
        {
            get
            {
                return this._EncryptedMiddleName;
            }
            set
            {
                if (this._EncryptedMiddleName != value)
                {
                    this.ReportPropertyChanging("EncryptedMiddleName");
                    // The middle name accepts null, unlike EncryptedName.
                    this._EncryptedMiddleName = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("EncryptedMiddleName");
                    this.OnEncryptedMiddleNameChanged();
                }
            }
        }
        private string _EncryptedMiddleName;

        /// <summary>
        /// Unlike the name and surname handlers, this one raises only MiddleName and not FullName.
        /// </summary>
        private void OnEncryptedMiddleNameChanged()
        {
            if (EntityState == Detached)
            {
                return;
            }

            
            OnPropertyChanged(nameof(MiddleName));
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string EncryptedSurname
        {
            get
            {
                return this._EncryptedSurname;
            }
            set
            {
                if (this._EncryptedSurname != value)
                {
                    this.ReportPropertyChanging("EncryptedSurname");
                    this._EncryptedSurname = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("EncryptedSurname");
                    this.OnEncryptedSurnameChanged();
                }
            }
        }
        private string _EncryptedSurname;

        /// <summary>
        /// Raises Surname and FullName, matching the first-name handler.
        /// </summary>
        private void OnEncryptedSurnameChanged()
        {
            if (EntityState == Detached)
            {
                return;
            }

            OnPropertyChanged(nameof(Surname));
            OnPropertyChanged(nameof(FullName));
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string AddressLine1
        {
            get
            {
                return this._AddressLine1;
            }
            set
            {
                if (this._AddressLine1 != value)
                {
                    this.ReportPropertyChanging("AddressLine1");
                    // Address lines accept null and raise no notifications beyond their own
                    // property.
                    this._AddressLine1 = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AddressLine1");
                }
            }
        }
        private string _AddressLine1;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string AddressLine2
        {
            get
            {
                return this._AddressLine2;
            }
            set
            {
                if (this._AddressLine2 != value)
                {
                    this.ReportPropertyChanging("AddressLine2");
                    this._AddressLine2 = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AddressLine2");
                }
            }
        }
        private string _AddressLine2;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string AddressLine3
        {
            get
            {
                return this._AddressLine3;
            }
            set
            {
                if (this._AddressLine3 != value)
                {
                    this.ReportPropertyChanging("AddressLine3");
                    this._AddressLine3 = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AddressLine3");
                }
            }
        }
        private string _AddressLine3;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string AddressLine4
        {
            get
            {
                return this._AddressLine4;
            }
            set
            {
                if (this._AddressLine4 != value)
                {
                    this.ReportPropertyChanging("AddressLine4");
                    this._AddressLine4 = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AddressLine4");
                }
            }
        }
        private string _AddressLine4;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<County> County
        {
            get
            {
                return this._County;
            }
            set
            {
                if (this._County != value)
                {
                    this.ReportPropertyChanging("County");
                    // SetValidValue has overloads for primitive types but not for enums, so the
                    // value passes through Nullable<int> and back; a null County stays null.
                    this._County = (Nullable<County>)StructuralObject.SetValidValue((Nullable<int>)value);
                    this.ReportPropertyChanged("County");
                }
            }
        }
        private Nullable<County> _County;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string Eircode
        {
            get
            {
                return this._Eircode;
            }
            set
            {
                if (this._Eircode != value)
                {
                    this.ReportPropertyChanging("Eircode");
                    // Eircode is nullable and has no follow-up handler.
                    this._Eircode = StructuralObject.SetValidValue(value,true);
                    this.ReportPropertyChanged("Eircode");
                }
            }
        }
        private string _Eircode;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public Country Country
        {
            get
            {
                return this._Country;
            }
            set
            {
                if (this._Country != value)
                {
                    this.ReportPropertyChanging("Country");
                    // Country is non-nullable, so it goes through the plain int overload rather
                    // than Nullable<int>.
                    this._Country = (Country)StructuralObject.SetValidValue((int)value);
                    this.ReportPropertyChanged("Country");
                }
            }
        }
        private Country _Country;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public Gender Gender
        {
            get
            {
                return this._Gender;
            }
            set
            {
                if (this._Gender != value)
                {
                    this.ReportPropertyChanging("Gender");
                    // Gender goes through int in the same way as Country, then triggers the
                    // pronoun notifications.
                    this._Gender = (Gender)StructuralObject.SetValidValue((int)value);
                    this.ReportPropertyChanged("Gender");
                    this.OnGenderChanged();
                }
            }
        }
        private Gender _Gender;

        /// <summary>
        /// Gender drives HeOrShe, HimOrHer and HisOrHer. These names are string literals rather
        /// than nameof, so renaming those properties also requires changing these strings.
        /// </summary>
        private void OnGenderChanged()
        {
            if (EntityState == Detached)
            {
                return;
            }

            OnPropertyChanged("HeOrShe" );
            OnPropertyChanged("HimOrHer");
            OnPropertyChanged("HisOrHer");
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<DateTime> DateOfBirth
        {
            get
            {
                return this._DateOfBirth;
            }
            set
            {
                if (this._DateOfBirth != value)
                {
                    this.ReportPropertyChanging("DateOfBirth");
                    // A null date of birth is accepted here; the handler below then skips the PRSI
                    // adjustment.
                    this._DateOfBirth = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DateOfBirth");
                    this.OnDateOfBirthChanged();
                }
            }
        }
        private Nullable<DateTime> _DateOfBirth;

        /// <summary>
        /// Adjusts PrsiType from the new date of birth for employees not yet saved. It then raises
        /// StatePensionStatusChanged for any attached employee.
        /// </summary>
        private void OnDateOfBirthChanged()
        {
            if (EntityState == Detached)
            { 
                return;
            }
            
            // Only the Added state allows PrsiType to change. For an employee that is already
            // saved, a date-of-birth change only raises the event.
            var isAdded = EntityState == Added;
            
            if (isAdded)
            {
                // When the date of birth is cleared, PrsiType is left as it is.
                if (DateOfBirth != null)
                {
                    // Both age tests use StartOfPayrollCalendar, and the first two branches only
                    // move an employee whose PrsiType is Employee. The taxpayer-age test comes
                    // first, so an employee below that age becomes EmployerUnder16 before the
                    // pension-age test is tried.
                    if (!IsAtTaxPayerAge(StartOfPayrollCalendar) &&  PrsiType == PrsiType.Employee)
                    {
                        PrsiType = PrsiType.EmployerUnder16;
                    }
                    else if (IsAtStatePensionAge(StartOfPayrollCalendar) && PrsiType == PrsiType.Employee)
                    {
                        PrsiType = PrsiType.EmployeeAtStatePensionAge;
                    }
                    else if (PrsiType == PrsiType.EmployerUnder16 || PrsiType == PrsiType.EmployeeAtStatePensionAge)
                    {
                        PrsiType = PrsiType.Employee;
                    }
                }
            }

            // Raised after any PrsiType adjustment, whether or not the entity is Added. The
            // null-conditional call skips it when there are no subscribers.
            StatePensionStatusChanged?.Invoke(this, EventArgs.Empty);
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public bool HasPpsNumber
        {
            get
            {
                return this._HasPpsNumber;
            }
            set
            {
                if (this._HasPpsNumber != value)
                {
                    this.ReportPropertyChanging("HasPpsNumber");
                    // For a bool, SetValidValue simply returns the value.
                    this._HasPpsNumber = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("HasPpsNumber");
                    this.OnHasPpsNumberChanged();
                }
            }
        }

        /// <summary>
        /// Reacts only to HasPpsNumber becoming false on an attached entity: it clears the PPS
        /// number and moves the relevant record to the Emergency calculation basis.
        /// </summary>
        private void OnHasPpsNumberChanged()
        {
            if (EntityState == Detached)
            {
                return;
            }

            // Setting HasPpsNumber to true does nothing here; PpsNumber and the calculation basis
            // keep their current values.
            if (HasPpsNumber == false)
            {
                // The number is cleared before the basis is changed.
                PpsNumber = null;
                // The most recently closed payslip takes the basis change when one exists.
                // Otherwise the employee itself does, through the shared IPayslipOrEmployee
                // interface.
                var payslipOrEmployee = GetMostRecentlyClosedPayslip() ?? (IPayslipOrEmployee) this;
                // The guard skips a record already on Emergency, so OnSettingsChanged runs only
                // when the basis really changes.
                if (payslipOrEmployee.CalculationBasis != Emergency)
                {
                    payslipOrEmployee.CalculationBasis = Emergency;
                    // Only a payslip is told that its settings changed. When the employee itself
                    // was chosen, assigning CalculationBasis is the whole update.
                    if (payslipOrEmployee is Payslip payslip)
                    {
                        payslip.OnSettingsChanged();
                    }
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string EncryptedPpsNumber
        {
            get
            {
                return this._EncryptedPpsNumber;
            }
            set
            {
                if (this._EncryptedPpsNumber != value)
                {
                    this.ReportPropertyChanging("EncryptedPpsNumber");
                    // The encrypted PPS number accepts null, which is what clearing HasPpsNumber
                    // can lead to.
                    this._EncryptedPpsNumber = StructuralObject.SetValidValue(value,true);
                    this.ReportPropertyChanged("EncryptedPpsNumber");
                    this.OnEncryptedPpsNumberChanged();
                }
            }
        }
        private string _EncryptedPpsNumber;

        /// <summary>
        /// Raises PpsNumber so that listeners reading the number see the new encrypted value.
        /// </summary>
        private void OnEncryptedPpsNumberChanged()
        {
            if (EntityState == Detached)
            {
                return;
            }

            OnPropertyChanged( nameof(PpsNumber));
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public EmploymentStatus EmploymentStatus
        {
            get
            {
                return this._EmploymentStatus;
            }
            set
            {
                if (this._EmploymentStatus != value)
                {
                    this.ReportPropertyChanging("EmploymentStatus");
                    // EmploymentStatus is stored as an int through SetValidValue, like the other
                    // enums.
                    this._EmploymentStatus = (EmploymentStatus)StructuralObject.SetValidValue((int)value);
                    this.ReportPropertyChanged("EmploymentStatus");
                    this.OnEmploymentStatusChanged();
                }
            }
        }
        private EmploymentStatus _EmploymentStatus;

        /// <summary>
        /// Derives EmploymentId from the new status. OnlyEmploymentInYear gives "1",
        /// AdditionalEmploymentInYear gives the next free number among employees with the same PPS
        /// number, Other gives null, and any other value leaves EmploymentId unchanged.
        /// </summary>
        private void OnEmploymentStatusChanged()
        {
            if (EntityState == Detached)
            {
                return;
            }

            if (EmploymentStatus == OnlyEmploymentInYear)
            {
                // Sole employment always gets "1", whatever numbers other employees with the same
                // PPS number hold.
                EmploymentId = "1";
                return;
            }
            // Additional employment chooses a number among employees whose PPS number matches this
            // one.
            if (EmploymentStatus == AdditionalEmploymentInYear)
            {
                int employmentId;

                // A new employee counts the other matching employees and takes the next number:
                // two matches give 3.
                if (EntityState == Added)
                {
                    // string.Equals with Ordinal treats two null values as equal, so employees
                    // without a PPS number are all grouped together here.
                    employmentId = Context.Local<Employee>().Count(e => e != this && string.Equals(e.PpsNumber , PpsNumber, Ordinal)) + 1;
                }
                else
                {
                    // A saved employee takes its 1-based position among matching employees ordered
                    // by Id, so the lowest Id gets 1. This employee is in the list because its PPS
                    // number matches itself.
                    var employees = Context.Local<Employee>().Where(e =>  string.Equals(e.PpsNumber, PpsNumber, Ordinal)).OrderBy(e => e.Id).ToList();
                    employmentId = employees.IndexOf(this) + 1;
                }

                while (Context.Local<Employee>().Any(e => e != this && string.Equals(e.PpsNumber , PpsNumber, Ordinal) && string.Equals(e.EmploymentId , employmentId.ToString(), Ordinal))) employmentId++;

                // The preceding while loop has already moved employmentId past every number that
                // another matching employee holds, comparing the numbers as strings. Example:
                // others hold "1" and "3" and the count gives 3, so 3 is taken and the result is
                // 4.
                EmploymentId = employmentId.ToString();
                return;
            }
            // Other clears EmploymentId; any status not tested above leaves it as it was.
            if (EmploymentStatus == Data.EmploymentStatus.Other)
            {
                EmploymentId = null;
                return;
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string EmploymentId
        {
            get
            {
                return this._EmploymentId;
            }
            set
            {
                if (this._EmploymentId != value)
                {
                    this.ReportPropertyChanging("EmploymentId");
                    // EmploymentId is nullable and has no handler, so the status handler's
                    // assignments raise only its own change notifications.
                    this._EmploymentId = StructuralObject.SetValidValue(value,true);
                    this.ReportPropertyChanged("EmploymentId");
                }
            }
        }
        private string _EmploymentId;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public string EncryptedWorksNumber
        {
            get
            {
                return this._EncryptedWorksNumber;
            }
            set
            {
                if (this._EncryptedWorksNumber != value)
                {
                    this.ReportPropertyChanging("EncryptedWorksNumber");
                    // The encrypted works number accepts null.
                    this._EncryptedWorksNumber = StructuralObject.SetValidValue(value,true);
                    this.ReportPropertyChanged("EncryptedWorksNumber");
                    this.OnEncryptedWorksNumberChanged();
                }
            }
        }
        private string _EncryptedWorksNumber;

        /// <summary>
        /// Raises WorksNumber using a string literal rather than nameof, so this string must match
        /// the property name if that property is renamed.
        /// </summary>
        private void OnEncryptedWorksNumberChanged()
        {
            if (EntityState == Detached)
            {
                return;
            }

            OnPropertyChanged("WorksNumber");
        }
    }
}
