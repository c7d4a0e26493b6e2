/*
 * Holds a UK employer's settings as Entity Framework change-tracked scalar properties on an
 * EntityObject, each also exposed as a data contract member. Every setter follows one pattern. If
 * the new value equals the stored one, it does nothing. Otherwise it calls ReportPropertyChanging,
 * stores the value through StructuralObject.SetValidValue, then calls ReportPropertyChanged, so
 * change tracking sees each real change and only real changes. Two setters go further and run a
 * handler once the change has been reported: the annual leave days value is converted into
 * AnnualLeaveWeeksAllowance, and the letter employer-name display choice is copied to the date
 * display. Both handlers skip their work while the entity is detached, except that the leave
 * handler still runs for a detached new employer.
 */
namespace Belvovan.UK.BrightPay.Data
{
    using System;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using Belvovan.BrightPay.Cloud.Data;
    using static Belvovan.UK.Workings.Constants;

    /// <summary>
    ///     <para>UK-specific</para>
    ///     An Employer in the entity data store.
    /// </summary>
    public partial class Employer : EntityObject, IEmployerUK
    {
        #region Primitive Properties

        /// <summary>
        /// Annual leave days entitlement for a year, stored as a non-nullable decimal. Unlike most
        /// setters in this class, a real change also runs a handler that keeps the weeks allowance
        /// in step with the days value.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal NumberOfAnnualLeaveDaysInYear
        {
            get { return this._NumberOfAnnualLeaveDaysInYear; }
            set
            {
                // Assigning the value already held is a no-op. No change events fire, the entity
                // is not marked modified and the weeks allowance is not recalculated. The same
                // guard opens every setter below.
                if (this._NumberOfAnnualLeaveDaysInYear != value)
                {
                    // Changing is reported before the field is overwritten so change tracking can
                    // capture the old value. Changed is reported once the new value is stored.
                    // Every setter in this class keeps this order.
                    this.ReportPropertyChanging("NumberOfAnnualLeaveDaysInYear");
                    this._NumberOfAnnualLeaveDaysInYear = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NumberOfAnnualLeaveDaysInYear");
                    // The handler runs last, after the change has been reported, so the days value
                    // it reads back through the property is already the stored new value.
                    this.OnNumberOfAnnualLeaveDaysInYearChanged();
                }
            }
        }
        /// <summary>
        /// Derives AnnualLeaveWeeksAllowance from the days value through the shared conversion in
        /// the AnnualLeave constants. It returns early in two cases: while the entity is detached
        /// and not a new employer, and while a conversion started by an outer call is still
        /// running.
        /// </summary>
        private void OnNumberOfAnnualLeaveDaysInYearChanged()
        {
            // Only a detached entity with IsDetachedNewEmployer false is skipped. A new employer
            // that has not been attached yet still gets a matching weeks allowance, but an
            // existing one being filled in while detached does not.
            if (this.EntityState == System.Data.Entity.EntityState.Detached && !this.IsDetachedNewEmployer)
            {
                // Ignore changes while the entity is detached and being populated.
                return;
            }

            // Re-entry guard. While this flag is true, a nested call into this handler returns at
            // once. For example, if the weeks setter in turn changes the days value, the two
            // properties do not keep converting into each other.
            if (this._isConvertingAnnualLeaveAllowance)
            {
                return;
            }

            // Changing an annual leave days allowance will ensure an according value is set on the weeks allowance 
            // property.
            this._isConvertingAnnualLeaveAllowance = true;
            // The assignment goes through the AnnualLeaveWeeksAllowance setter rather than a
            // field, so whatever that setter does on a change runs while the guard flag is still
            // true.
            this.AnnualLeaveWeeksAllowance =
                Belvovan.UK.Workings.Constants.AnnualLeave.ConvertDaysAllowanceToWeeksAllowance(
                    this.NumberOfAnnualLeaveDaysInYear);
            // Clearing the flag lets the next genuine days change convert again.
            this._isConvertingAnnualLeaveAllowance = false;
        }

        /// <summary>
        /// Hours in a working day, as a non-nullable decimal. Unlike the days value, changing it
        /// triggers no dependent update here, so the weeks allowance is not recalculated from it.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal NumberOfHoursInDay
        {
            get { return this._NumberOfHoursInDay; }
            set
            {
                if (this._NumberOfHoursInDay != value)
                {
                    this.ReportPropertyChanging("NumberOfHoursInDay");
                    this._NumberOfHoursInDay = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NumberOfHoursInDay");
                }
            }
        }

        /// <summary>
        /// Enum-typed column mapped as a non-nullable scalar.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public MinimumWageProfile MinimumWageProfile
        {
            get { return this._MinimumWageProfile; }
            set
            {
                if (this._MinimumWageProfile != value)
                {
                    this.ReportPropertyChanging("MinimumWageProfile");
                    // SetValidValue is given the enum's underlying int, and the result is cast
                    // back. Every enum property in this class uses the same int round trip.
                    this._MinimumWageProfile = (MinimumWageProfile)StructuralObject.SetValidValue((int)value);
                    this.ReportPropertyChanged("MinimumWageProfile");
                }
            }
        }

        /// <summary>
        /// Bool flags such as this one are non-nullable columns with no side effects: only the
        /// shared equality check and change reporting apply.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsMinimumWageFlagEnabled
        {
            get { return this._IsMinimumWageFlagEnabled; }
            set
            {
                if (this._IsMinimumWageFlagEnabled != value)
                {
                    this.ReportPropertyChanging("IsMinimumWageFlagEnabled");
                    this._IsMinimumWageFlagEnabled = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsMinimumWageFlagEnabled");
                }
            }
        }

        /// <summary>
        /// Independent flag; its setter changes no other property.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsZeroPayTaxRefundWithheld
        {
            get { return this._IsZeroPayTaxRefundWithheld; }
            set
            {
                if (this._IsZeroPayTaxRefundWithheld != value)
                {
                    this.ReportPropertyChanging("IsZeroPayTaxRefundWithheld");
                    this._IsZeroPayTaxRefundWithheld = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsZeroPayTaxRefundWithheld");
                }
            }
        }

        /// <summary>
        /// Independent flag; its setter changes no other property.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsUsingAlternateSickPayScheme
        {
            get { return this._IsUsingAlternateSickPayScheme; }
            set
            {
                if (this._IsUsingAlternateSickPayScheme != value)
                {
                    this.ReportPropertyChanging("IsUsingAlternateSickPayScheme");
                    this._IsUsingAlternateSickPayScheme = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsUsingAlternateSickPayScheme");
                }
            }
        }

        /// <summary>
        /// Independent flag; its setter changes no other property.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsExcludeZeroAmountsInCis300
        {
            get { return this._IsExcludeZeroAmountsInCis300; }
            set
            {
                if (this._IsExcludeZeroAmountsInCis300 != value)
                {
                    this.ReportPropertyChanging("IsExcludeZeroAmountsInCis300");
                    this._IsExcludeZeroAmountsInCis300 = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsExcludeZeroAmountsInCis300");
                }
            }
        }

        /// <summary>
        /// Works number generation settings. This flag and the prefix, method, minimum number,
        /// minimum length and suffix that follow are stored independently, and none of their
        /// setters checks them against one another.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsWorksNumbersGenerated
        {
            get { return this._IsWorksNumbersGenerated; }
            set
            {
                if (this._IsWorksNumbersGenerated != value)
                {
                    this.ReportPropertyChanging("IsWorksNumbersGenerated");
                    this._IsWorksNumbersGenerated = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsWorksNumbersGenerated");
                }
            }
        }

        /// <summary>
        /// Nullable string column; null can be stored.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string WorksNumberGenerationPrefix
        {
            get { return this._WorksNumberGenerationPrefix; }
            set
            {
                // String inequality compares by value, so assigning an equal string held in a
                // different instance raises no change events.
                if (this._WorksNumberGenerationPrefix != value)
                {
                    this.ReportPropertyChanging("WorksNumberGenerationPrefix");
                    // Passing true as the second argument tells SetValidValue the column is
                    // nullable, so null is accepted rather than rejected. Every string property in
                    // this class passes true.
                    this._WorksNumberGenerationPrefix = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("WorksNumberGenerationPrefix");
                }
            }
        }

        /// <summary>
        /// Enum column using the same int round trip in its setter as the other enum properties.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public WorksNumberGenerationMethod WorksNumberGenerationMethod
        {
            get { return this._WorksNumberGenerationMethod; }
            set
            {
                if (this._WorksNumberGenerationMethod != value)
                {
                    this.ReportPropertyChanging("WorksNumberGenerationMethod");
                    this._WorksNumberGenerationMethod = (WorksNumberGenerationMethod)StructuralObject.SetValidValue((int)value);
                    this.ReportPropertyChanged("WorksNumberGenerationMethod");
                }
            }
        }

        /// <summary>
        /// Plain int setting. The setter stores any int, including zero or a negative number,
        /// without a range check.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int WorksNumberGenerationMinNumber
        {
            get { return this._WorksNumberGenerationMinNumber; }
            set
            {
                if (this._WorksNumberGenerationMinNumber != value)
                {
                    this.ReportPropertyChanging("WorksNumberGenerationMinNumber");
                    this._WorksNumberGenerationMinNumber = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("WorksNumberGenerationMinNumber");
                }
            }
        }

        /// <summary>
        /// Stored with the same unchecked int handling as the minimum number, so the two values are
        /// not compared with each other.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int WorksNumberGenerationMinLength
        {
            get { return this._WorksNumberGenerationMinLength; }
            set
            {
                if (this._WorksNumberGenerationMinLength != value)
                {
                    this.ReportPropertyChanging("WorksNumberGenerationMinLength");
                    this._WorksNumberGenerationMinLength = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("WorksNumberGenerationMinLength");
                }
            }
        }

        /// <summary>
        /// Nullable string like the prefix; null is accepted through the nullable SetValidValue
        /// overload.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string WorksNumberGenerationSuffix
        {
            get { return this._WorksNumberGenerationSuffix; }
            set
            {
                if (this._WorksNumberGenerationSuffix != value)
                {
                    this.ReportPropertyChanging("WorksNumberGenerationSuffix");
                    this._WorksNumberGenerationSuffix = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("WorksNumberGenerationSuffix");
                }
            }
        }

        /// <summary>
        /// Nullable date column; null is a storable value.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> AeStagingDate
        {
            get { return this._AeStagingDate; }
            set
            {
                // The comparison is lifted over nullable values. Null against null counts as
                // equal, and null against a date counts as a change, so clearing a set date is
                // reported as a modification.
                if (this._AeStagingDate != value)
                {
                    this.ReportPropertyChanging("AeStagingDate");
                    this._AeStagingDate = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AeStagingDate");
                }
            }
        }

        /// <summary>
        /// Nullable date with the same lifted comparison as the staging date. The setter does not
        /// check it against any other date.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> AeReenrolmentDate
        {
            get { return this._AeReenrolmentDate; }
            set
            {
                if (this._AeReenrolmentDate != value)
                {
                    this.ReportPropertyChanging("AeReenrolmentDate");
                    this._AeReenrolmentDate = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AeReenrolmentDate");
                }
            }
        }

        /// <summary>
        /// Non-nullable enum column stored through the int round trip.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public AeDuty AeDuty
        {
            get { return this._AeDuty; }
            set
            {
                if (this._AeDuty != value)
                {
                    this.ReportPropertyChanging("AeDuty");
                    this._AeDuty = (AeDuty)StructuralObject.SetValidValue((int)value);
                    this.ReportPropertyChanged("AeDuty");
                }
            }
        }

        /// <summary>
        /// Nullable date, compared and reported like the other dates in this class.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<DateTime> AeMostRecentRegistrationDate
        {
            get { return this._AeMostRecentRegistrationDate; }
            set
            {
                if (this._AeMostRecentRegistrationDate != value)
                {
                    this.ReportPropertyChanging("AeMostRecentRegistrationDate");
                    this._AeMostRecentRegistrationDate = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AeMostRecentRegistrationDate");
                }
            }
        }

        /// <summary>
        /// Nullable string; null is accepted.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string AeLetterSalutation
        {
            get { return this._AeLetterSalutation; }
            set
            {
                if (this._AeLetterSalutation != value)
                {
                    this.ReportPropertyChanging("AeLetterSalutation");
                    // The nullable overload means clearing the salutation to null is stored and
                    // reported like any other change.
                    this._AeLetterSalutation = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AeLetterSalutation");
                }
            }
        }

        /// <summary>
        /// Nullable string with the same handling as the salutation.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string AeLetterSignatory
        {
            get { return this._AeLetterSignatory; }
            set
            {
                if (this._AeLetterSignatory != value)
                {
                    this.ReportPropertyChanging("AeLetterSignatory");
                    this._AeLetterSignatory = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AeLetterSignatory");
                }
            }
        }

        /// <summary>
        /// Nullable int display setting. Unlike the name display below, changing it has no side
        /// effect on any other property.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<int> AeLetterEmployerLogoDisplay
        {
            get { return this._AeLetterEmployerLogoDisplay; }
            set
            {
                // Lifted comparison: moving from null to a value, or from a value back to null,
                // counts as a change and is reported.
                if (this._AeLetterEmployerLogoDisplay != value)
                {
                    this.ReportPropertyChanging("AeLetterEmployerLogoDisplay");
                    this._AeLetterEmployerLogoDisplay = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AeLetterEmployerLogoDisplay");
                }
            }
        }

        /// <summary>
        /// Nullable int display setting. A real change also drives AeLetterDateDisplay through the
        /// handler below.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<int> AeLetterEmployerNameDisplay
        {
            get { return this._AeLetterEmployerNameDisplay; }
            set
            {
                if (this._AeLetterEmployerNameDisplay != value)
                {
                    this.ReportPropertyChanging("AeLetterEmployerNameDisplay");
                    this._AeLetterEmployerNameDisplay = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AeLetterEmployerNameDisplay");
                    // Called after ReportPropertyChanged, so the handler reads the new value
                    // through the property getter.
                    this.OnAeLetterEmployerNameDisplayChanged();
                }
            }
        }
        /// <summary>
        /// Copies the employer-name display choice onto AeLetterDateDisplay. The link is one way:
        /// setting the date display directly leaves this value alone. A null name display leaves
        /// the date display at whatever it already held.
        /// </summary>
        private void OnAeLetterEmployerNameDisplayChanged()
        {
            // Unlike the annual leave handler, this one has no exception for new employers. Any
            // detached entity skips the copy, so a value set before attaching does not reach the
            // date display until the name display changes again while attached.
            if (this.EntityState == System.Data.Entity.EntityState.Detached)
            {
                // Ignore changes while the entity is detached and being populated.
                return;
            }

            // The employer name display choice is also applied to the date line.
            if (this.AeLetterEmployerNameDisplay.HasValue)
            {
                // For example, an attached employer with date display 0 whose name display is set
                // to 2 ends with date display 2. If the date display was already 2, its own
                // equality check raises no further events.
                this.AeLetterDateDisplay = this.AeLetterEmployerNameDisplay.Value;
            }
        }

        /// <summary>
        /// Non-nullable int, so it can follow the name display only when that has a value. It can
        /// also be set on its own.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int AeLetterDateDisplay
        {
            get { return this._AeLetterDateDisplay; }
            set
            {
                if (this._AeLetterDateDisplay != value)
                {
                    this.ReportPropertyChanging("AeLetterDateDisplay");
                    this._AeLetterDateDisplay = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AeLetterDateDisplay");
                }
            }
        }

        /// <summary>
        /// Non-nullable int stored without a range check; zero and negative values are kept as
        /// given.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int AeLetterPaddingLines
        {
            get { return this._AeLetterPaddingLines; }
            set
            {
                if (this._AeLetterPaddingLines != value)
                {
                    this.ReportPropertyChanging("AeLetterPaddingLines");
                    this._AeLetterPaddingLines = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AeLetterPaddingLines");
                }
            }
        }

        /// <summary>
        /// Each letter flag is a separate column. None of these three setters touches the others.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool AeIsPostponementLetterFlagEnabled
        {
            get { return this._AeIsPostponementLetterFlagEnabled; }
            set
            {
                if (this._AeIsPostponementLetterFlagEnabled != value)
                {
                    this.ReportPropertyChanging("AeIsPostponementLetterFlagEnabled");
                    this._AeIsPostponementLetterFlagEnabled = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AeIsPostponementLetterFlagEnabled");
                }
            }
        }

        /// <summary>
        /// Independent letter flag, reported like the other bool columns.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool AeIsEnrolmentLetterFlagEnabled
        {
            get { return this._AeIsEnrolmentLetterFlagEnabled; }
            set
            {
                if (this._AeIsEnrolmentLetterFlagEnabled != value)
                {
                    this.ReportPropertyChanging("AeIsEnrolmentLetterFlagEnabled");
                    this._AeIsEnrolmentLetterFlagEnabled = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AeIsEnrolmentLetterFlagEnabled");
                }
            }
        }

        /// <summary>
        /// Independent letter flag, reported like the other bool columns.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool AeIsCanOptInLetterFlagEnabled
        {
            get { return this._AeIsCanOptInLetterFlagEnabled; }
            set
            {
                if (this._AeIsCanOptInLetterFlagEnabled != value)
                {
                    this.ReportPropertyChanging("AeIsCanOptInLetterFlagEnabled");
                    this._AeIsCanOptInLetterFlagEnabled = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AeIsCanOptInLetterFlagEnabled");
                }
            }
        }

        /// <summary>
        /// Enum setting stored through the same int round trip as the other enum columns.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public TaxPeriodTypeId SubcontractorTaxPeriodTypeId
        {
            get { return this._SubcontractorTaxPeriodTypeId; }
            set
            {
                if (this._SubcontractorTaxPeriodTypeId != value)
                {
                    this.ReportPropertyChanging("SubcontractorTaxPeriodTypeId");
                    this._SubcontractorTaxPeriodTypeId = (TaxPeriodTypeId)StructuralObject.SetValidValue((int)value);
                    this.ReportPropertyChanged("SubcontractorTaxPeriodTypeId");
                }
            }
        }

        /// <summary>
        /// Enum setting with the same int round trip. It is set independently of the tax period
        /// type above.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public PaymentMethod SubcontractorPaymentMethod
        {
            get { return this._SubcontractorPaymentMethod; }
            set
            {
                if (this._SubcontractorPaymentMethod != value)
                {
                    this.ReportPropertyChanging("SubcontractorPaymentMethod");
                    this._SubcontractorPaymentMethod = (PaymentMethod)StructuralObject.SetValidValue((int)value);
                    this.ReportPropertyChanged("SubcontractorPaymentMethod");
                }
            }
        }

        /// <summary>
        /// The claim flag and the prompt flag after it are separate columns. Changing one does not
        /// change the other or EmploymentAllowanceLimit.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsClaimingEmploymentAllowance
        {
            get { return this._IsClaimingEmploymentAllowance; }
            set
            {
                if (this._IsClaimingEmploymentAllowance != value)
                {
                    this.ReportPropertyChanging("IsClaimingEmploymentAllowance");
                    this._IsClaimingEmploymentAllowance = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsClaimingEmploymentAllowance");
                }
            }
        }

        /// <summary>
        /// Independent flag. Its setter does not look at the claim flag.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsEmploymentAllowancePromptEnabled
        {
            get { return this._IsEmploymentAllowancePromptEnabled; }
            set
            {
                if (this._IsEmploymentAllowancePromptEnabled != value)
                {
                    this.ReportPropertyChanging("IsEmploymentAllowancePromptEnabled");
                    this._IsEmploymentAllowancePromptEnabled = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsEmploymentAllowancePromptEnabled");
                }
            }
        }

        /// <summary>
        /// Decimal limit stored without a range check. The claim flag is not consulted when it is
        /// set.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal EmploymentAllowanceLimit
        {
            get { return this._EmploymentAllowanceLimit; }
            set
            {
                if (this._EmploymentAllowanceLimit != value)
                {
                    this.ReportPropertyChanging("EmploymentAllowanceLimit");
                    this._EmploymentAllowanceLimit = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmploymentAllowanceLimit");
                }
            }
        }

        /// <summary>
        /// The client contact fields are nullable strings with no format checks in their setters;
        /// any text, or null, is stored as given.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ClientContactName
        {
            get { return this._ClientContactName; }
            set
            {
                if (this._ClientContactName != value)
                {
                    this.ReportPropertyChanging("ClientContactName");
                    // Nullable overload, so null clears the stored name and is reported as a
                    // change if a name was set.
                    this._ClientContactName = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("ClientContactName");
                }
            }
        }

        /// <summary>
        /// Nullable string stored as given, with the same null handling as the contact name.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ClientContactPhone
        {
            get { return this._ClientContactPhone; }
            set
            {
                if (this._ClientContactPhone != value)
                {
                    this.ReportPropertyChanging("ClientContactPhone");
                    this._ClientContactPhone = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("ClientContactPhone");
                }
            }
        }

        /// <summary>
        /// Nullable string stored as given. Like the other contact fields, it raises change events
        /// only when the text actually differs.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string ClientContactEmail
        {
            get { return this._ClientContactEmail; }
            set
            {
                if (this._ClientContactEmail != value)
                {
                    this.ReportPropertyChanging("ClientContactEmail");
                    this._ClientContactEmail = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("ClientContactEmail");
                }
            }
        }

        #endregion
    }
}
