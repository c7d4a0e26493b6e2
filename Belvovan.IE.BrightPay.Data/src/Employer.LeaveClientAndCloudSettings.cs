#pragma warning disable 1591

namespace Belvovan.IE.BrightPay.Data {
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
	public partial class Employer : EntityObject, Belvovan.BrightPay.Cloud.Data.IEmployerIE
    {
        #region Properties
        /// <summary>
        /// IsNullable=false marks this as a required, non-key scalar in the entity model.
        /// DataMember includes the property when the entity goes through a data contract
        /// serializer. Each property below carries the same two attributes, and IsNullable is the
        /// only part that varies.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
        public bool IsSundayWorked
        {
            // The getter returns the backing field directly, with no lazy loading or computation,
            // so reading a property never triggers tracking calls.
            get
            {
                return this._IsSundayWorked;
            }
            set
            {
                // This equality guard means that assigning the value already held raises no hooks
                // and no tracker notifications. Only a real difference can mark this property as
                // modified.
                if (this._IsSundayWorked != value)
                {
                    // The Changing hook runs first, so a hook that throws stops the assignment
                    // before the tracker or the field is touched.
                    this.OnIsSundayWorkedChanging(value);
                    // ReportPropertyChanging and ReportPropertyChanged bracket the field write so
                    // the tracker sees the old value before it is replaced. Keep the write between
                    // them, and keep the property name string identical to the model name, or
                    // tracking will not match the property.
                    this.ReportPropertyChanging("IsSundayWorked");
                    // For bool, SetValidValue returns the value unchanged; the call keeps every
                    // setter in the same shape.
                    this._IsSundayWorked = StructuralObject.SetValidValue(value);
                    // The change is reported before the Changed hook runs, so any logic in the
                    // hook sees the entity already holding and reporting the new value.
                    this.ReportPropertyChanged("IsSundayWorked");
                    // The Changed hook is the last step, which is where dependent updates belong;
                    // OnAeLetterEmployerNameDisplayChanged further down uses this position.
                    this.OnIsSundayWorkedChanged();
                }
            }
        }
        /// <summary>
        /// These are partial methods. If no part of the class supplies a body, the compiler drops
        /// both the declarations and the calls to them, so the setter costs only the tracking
        /// calls.
        /// </summary>
        partial void OnIsSundayWorkedChanging(bool value);
        partial void OnIsSundayWorkedChanged();
    
        /// <summary>
        /// Enum-typed properties such as this one are stored as their underlying int in the entity
        /// model.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
        public AnnualLeaveEntitlementCalculationMethod AnnualLeaveEntitlementCalculationMethod
        {
            get
            {
                return this._AnnualLeaveEntitlementCalculationMethod;
            }
            set
            {
                if (this._AnnualLeaveEntitlementCalculationMethod != value)
                {
                    this.OnAnnualLeaveEntitlementCalculationMethodChanging(value);
                    this.ReportPropertyChanging("AnnualLeaveEntitlementCalculationMethod");
                    // The enum goes through the int overload of SetValidValue and is cast back.
                    // Casting an int to an enum does not check that it names a defined member, so
                    // an undefined number assigned here is stored as it is.
                    this._AnnualLeaveEntitlementCalculationMethod = (AnnualLeaveEntitlementCalculationMethod)StructuralObject.SetValidValue((int)value);
                    this.ReportPropertyChanged("AnnualLeaveEntitlementCalculationMethod");
                    this.OnAnnualLeaveEntitlementCalculationMethodChanged();
                }
            }
        }
        /// <summary>
        /// The Changing hook receives the proposed enum value while the field still holds the old
        /// one, so both can be compared inside it.
        /// </summary>
        partial void OnAnnualLeaveEntitlementCalculationMethodChanging(AnnualLeaveEntitlementCalculationMethod value);
        partial void OnAnnualLeaveEntitlementCalculationMethodChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
        public decimal NumberOfAnnualLeaveDaysInYear
        {
            get
            {
                return this._NumberOfAnnualLeaveDaysInYear;
            }
            set
            {
                // Decimal equality ignores trailing zeros. If 20.0 is stored and 20.00 is
                // assigned, the guard sees them as equal, nothing is reported, and the stored
                // scale stays 20.0.
                if (this._NumberOfAnnualLeaveDaysInYear != value)
                {
                    this.OnNumberOfAnnualLeaveDaysInYearChanging(value);
                    this.ReportPropertyChanging("NumberOfAnnualLeaveDaysInYear");
                    // SetValidValue for decimal does no range check, so zero, negative or
                    // fractional day counts are stored as given.
                    this._NumberOfAnnualLeaveDaysInYear = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NumberOfAnnualLeaveDaysInYear");
                    this.OnNumberOfAnnualLeaveDaysInYearChanged();
                }
            }
        }
        partial void OnNumberOfAnnualLeaveDaysInYearChanging(decimal value);
        partial void OnNumberOfAnnualLeaveDaysInYearChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
        public decimal NumberOfAnnualLeaveDaysInMonth
        {
            get
            {
                return this._NumberOfAnnualLeaveDaysInMonth;
            }
            set
            {
                if (this._NumberOfAnnualLeaveDaysInMonth != value)
                {
                    this.OnNumberOfAnnualLeaveDaysInMonthChanging(value);
                    this.ReportPropertyChanging("NumberOfAnnualLeaveDaysInMonth");
                    // This per-month figure is set independently of the yearly figure above; this
                    // setter does not derive one from the other or check that they agree.
                    this._NumberOfAnnualLeaveDaysInMonth = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NumberOfAnnualLeaveDaysInMonth");
                    this.OnNumberOfAnnualLeaveDaysInMonthChanged();
                }
            }
        }
        partial void OnNumberOfAnnualLeaveDaysInMonthChanging(decimal value);
        partial void OnNumberOfAnnualLeaveDaysInMonthChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
        public decimal NumberOfHoursInDay
        {
            get
            {
                return this._NumberOfHoursInDay;
            }
            set
            {
                if (this._NumberOfHoursInDay != value)
                {
                    this.OnNumberOfHoursInDayChanging(value);
                    this.ReportPropertyChanging("NumberOfHoursInDay");
                    // Zero and negative hours are accepted here as well, so this property alone
                    // does not guarantee a positive divisor to any code that converts days to
                    // hours.
                    this._NumberOfHoursInDay = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NumberOfHoursInDay");
                    this.OnNumberOfHoursInDayChanged();
                }
            }
        }
        partial void OnNumberOfHoursInDayChanging(decimal value);
        partial void OnNumberOfHoursInDayChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
        public bool IsAnnualLeaveCarriedOver
        {
            get
            {
                return this._IsAnnualLeaveCarriedOver;
            }
            set
            {
                if (this._IsAnnualLeaveCarriedOver != value)
                {
                    this.OnIsAnnualLeaveCarriedOverChanging(value);
                    this.ReportPropertyChanging("IsAnnualLeaveCarriedOver");
                    // The carry-over flag is stored on its own and touches no other property when
                    // it changes.
                    this._IsAnnualLeaveCarriedOver = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsAnnualLeaveCarriedOver");
                    this.OnIsAnnualLeaveCarriedOverChanged();
                }
            }
        }
        partial void OnIsAnnualLeaveCarriedOverChanging(bool value);
        partial void OnIsAnnualLeaveCarriedOverChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
        public bool IsWorksNumbersGenerated
        {
            get
            {
                return this._IsWorksNumbersGenerated;
            }
            set
            {
                // Turning works-number generation on or off does not clear or validate the prefix,
                // method, minimum number, minimum length or suffix settings; those keep their
                // stored values either way.
                if (this._IsWorksNumbersGenerated != value)
                {
                    this.OnIsWorksNumbersGeneratedChanging(value);
                    this.ReportPropertyChanging("IsWorksNumbersGenerated");
                    // A bool passes through SetValidValue unchanged; only the guard above decides
                    // whether anything is reported.
                    this._IsWorksNumbersGenerated = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsWorksNumbersGenerated");
                    this.OnIsWorksNumbersGeneratedChanged();
                }
            }
        }
        partial void OnIsWorksNumbersGeneratedChanging(bool value);
        partial void OnIsWorksNumbersGeneratedChanged();
    
        /// <summary>
        /// IsNullable=true here matches the true argument passed to SetValidValue below, so a null
        /// prefix is a valid stored state.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
        public string WorksNumberGenerationPrefix
        {
            get
            {
                return this._WorksNumberGenerationPrefix;
            }
            set
            {
                if (this._WorksNumberGenerationPrefix != value)
                {
                    this.OnWorksNumberGenerationPrefixChanging(value);
                    this.ReportPropertyChanging("WorksNumberGenerationPrefix");
                    // Passing true lets null through, and an empty string is also stored as it is.
                    // Null and "" compare unequal, so switching between them counts as a change
                    // and is reported.
                    this._WorksNumberGenerationPrefix = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("WorksNumberGenerationPrefix");
                    this.OnWorksNumberGenerationPrefixChanged();
                }
            }
        }
        partial void OnWorksNumberGenerationPrefixChanging(string value);
        partial void OnWorksNumberGenerationPrefixChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
        public WorksNumberGenerationMethod WorksNumberGenerationMethod
        {
            get
            {
                return this._WorksNumberGenerationMethod;
            }
            set
            {
                if (this._WorksNumberGenerationMethod != value)
                {
                    this.OnWorksNumberGenerationMethodChanging(value);
                    this.ReportPropertyChanging("WorksNumberGenerationMethod");
                    // The generation method follows the same enum-to-int round trip as the leave
                    // calculation method, with no check for defined members.
                    this._WorksNumberGenerationMethod = (WorksNumberGenerationMethod)StructuralObject.SetValidValue((int)value);
                    this.ReportPropertyChanged("WorksNumberGenerationMethod");
                    this.OnWorksNumberGenerationMethodChanged();
                }
            }
        }
        partial void OnWorksNumberGenerationMethodChanging(WorksNumberGenerationMethod value);
        partial void OnWorksNumberGenerationMethodChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
        public int WorksNumberGenerationMinNumber
        {
            get
            {
                return this._WorksNumberGenerationMinNumber;
            }
            set
            {
                if (this._WorksNumberGenerationMinNumber != value)
                {
                    this.OnWorksNumberGenerationMinNumberChanging(value);
                    this.ReportPropertyChanging("WorksNumberGenerationMinNumber");
                    // Any int is accepted, including zero and negative numbers; this setter does
                    // not relate the minimum number to the minimum length.
                    this._WorksNumberGenerationMinNumber = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("WorksNumberGenerationMinNumber");
                    this.OnWorksNumberGenerationMinNumberChanged();
                }
            }
        }
        partial void OnWorksNumberGenerationMinNumberChanging(int value);
        partial void OnWorksNumberGenerationMinNumberChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
        public int WorksNumberGenerationMinLength
        {
            get
            {
                return this._WorksNumberGenerationMinLength;
            }
            set
            {
                if (this._WorksNumberGenerationMinLength != value)
                {
                    this.OnWorksNumberGenerationMinLengthChanging(value);
                    this.ReportPropertyChanging("WorksNumberGenerationMinLength");
                    // A minimum length of zero or less is stored as given; the setter applies no
                    // lower bound.
                    this._WorksNumberGenerationMinLength = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("WorksNumberGenerationMinLength");
                    this.OnWorksNumberGenerationMinLengthChanged();
                }
            }
        }
        partial void OnWorksNumberGenerationMinLengthChanging(int value);
        partial void OnWorksNumberGenerationMinLengthChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
        public string WorksNumberGenerationSuffix
        {
            get
            {
                return this._WorksNumberGenerationSuffix;
            }
            set
            {
                if (this._WorksNumberGenerationSuffix != value)
                {
                    this.OnWorksNumberGenerationSuffixChanging(value);
                    this.ReportPropertyChanging("WorksNumberGenerationSuffix");
                    // The suffix accepts null, like the prefix, and string inequality here is
                    // ordinal, so a change in letter case alone counts as a change.
                    this._WorksNumberGenerationSuffix = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("WorksNumberGenerationSuffix");
                    this.OnWorksNumberGenerationSuffixChanged();
                }
            }
        }
        partial void OnWorksNumberGenerationSuffixChanging(string value);
        partial void OnWorksNumberGenerationSuffixChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
        public EmployerProfile Profile
        {
            get
            {
                return this._Profile;
            }
            set
            {
                if (this._Profile != value)
                {
                    this.OnProfileChanging(value);
                    this.ReportPropertyChanging("Profile");
                    // Profile is an enum and so a value type, which is why IsNullable=false always
                    // holds for it. Its value still goes through the int overload and back.
                    this._Profile = (EmployerProfile)StructuralObject.SetValidValue((int)value);
                    this.ReportPropertyChanged("Profile");
                    this.OnProfileChanged();
                }
            }
        }
        partial void OnProfileChanging(EmployerProfile value);
        partial void OnProfileChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
        public string AeLetterSalutation
        {
            get
            {
                return this._AeLetterSalutation;
            }
            set
            {
                if (this._AeLetterSalutation != value)
                {
                    this.OnAeLetterSalutationChanging(value);
                    this.ReportPropertyChanging("AeLetterSalutation");
                    // The salutation text is stored as given, with null allowed and no trimming or
                    // length check in this setter.
                    this._AeLetterSalutation = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AeLetterSalutation");
                    this.OnAeLetterSalutationChanged();
                }
            }
        }
        partial void OnAeLetterSalutationChanging(string value);
        partial void OnAeLetterSalutationChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
        public string AeLetterSignatory
        {
            get
            {
                return this._AeLetterSignatory;
            }
            set
            {
                if (this._AeLetterSignatory != value)
                {
                    this.OnAeLetterSignatoryChanging(value);
                    this.ReportPropertyChanging("AeLetterSignatory");
                    // The signatory follows the same nullable-string path as the salutation, and a
                    // change to one never affects the other.
                    this._AeLetterSignatory = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AeLetterSignatory");
                    this.OnAeLetterSignatoryChanged();
                }
            }
        }
        partial void OnAeLetterSignatoryChanging(string value);
        partial void OnAeLetterSignatoryChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
        public Nullable<int> AeLetterEmployerLogoDisplay
        {
            get
            {
                return this._AeLetterEmployerLogoDisplay;
            }
            set
            {
                // Nullable<int> inequality is lifted. Null versus null counts as equal and reports
                // nothing, while null versus 0 counts as different. Moving from unset to an
                // explicit 0 is therefore reported as a change.
                if (this._AeLetterEmployerLogoDisplay != value)
                {
                    this.OnAeLetterEmployerLogoDisplayChanging(value);
                    this.ReportPropertyChanging("AeLetterEmployerLogoDisplay");
                    // The Nullable<int> overload of SetValidValue passes null through, matching
                    // IsNullable=true on this property.
                    this._AeLetterEmployerLogoDisplay = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AeLetterEmployerLogoDisplay");
                    this.OnAeLetterEmployerLogoDisplayChanged();
                }
            }
        }
        partial void OnAeLetterEmployerLogoDisplayChanging(Nullable<int> value);
        partial void OnAeLetterEmployerLogoDisplayChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
        public Nullable<int> AeLetterEmployerNameDisplay
        {
            get
            {
                return this._AeLetterEmployerNameDisplay;
            }
            set
            {
                // The guard also stops the name-to-date syncing below from running when the same
                // name display value is assigned again.
                if (this._AeLetterEmployerNameDisplay != value)
                {
                    this.OnAeLetterEmployerNameDisplayChanging(value);
                    this.ReportPropertyChanging("AeLetterEmployerNameDisplay");
                    this._AeLetterEmployerNameDisplay = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AeLetterEmployerNameDisplay");
                    // The Changed call here reaches the private method below rather than an empty
                    // partial hook, so every real change to the name display can also change
                    // AeLetterDateDisplay.
                    this.OnAeLetterEmployerNameDisplayChanged();
                }
            }
        }
        /// <summary>
        /// Only the Changing side stays a partial hook for this property.
        /// </summary>
        partial void OnAeLetterEmployerNameDisplayChanging(Nullable<int> value);
        /// <summary>
        /// Keeps the letter date display in step with the employer name display. It runs after the
        /// name change has been stored and reported, and it changes the date only for the two
        /// display choices it recognises.
        /// </summary>
        private void OnAeLetterEmployerNameDisplayChanged()
        {
            // The sync is skipped while the entity is not attached to an object context. For
            // example, an Employer that has been constructed but not yet added can have its name
            // display set without the date display being changed.
            if (EntityState == EntityState.Detached)
            {
                return;
            }

            // Worked case: if the name display is set to (int)AeLetterDisplay.Display, the date
            // display is set to the same value. If it is set to DisplayAlt, the date display
            // becomes DisplayAlt. For null or any other value, both comparisons are false and the
            // date display keeps its current value.
            if (AeLetterEmployerNameDisplay == (int)AeLetterDisplay.Display) AeLetterDateDisplay = (int)AeLetterDisplay.Display; else
            if (AeLetterEmployerNameDisplay == (int)AeLetterDisplay.DisplayAlt) AeLetterDateDisplay = (int)AeLetterDisplay.DisplayAlt;
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
        public int AeLetterDateDisplay
        {
            get
            {
                return this._AeLetterDateDisplay;
            }
            set
            {
                // When the sync above assigns a value the date display already holds, this guard
                // stops it, so only a real difference produces a second change report.
                if (this._AeLetterDateDisplay != value)
                {
                    this.OnAeLetterDateDisplayChanging(value);
                    this.ReportPropertyChanging("AeLetterDateDisplay");
                    // The date display is a plain non-nullable int, so it cannot copy a null name
                    // display; the sync above never assigns null.
                    this._AeLetterDateDisplay = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AeLetterDateDisplay");
                    this.OnAeLetterDateDisplayChanged();
                }
            }
        }
        partial void OnAeLetterDateDisplayChanging(int value);
        partial void OnAeLetterDateDisplayChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
        public int AeLetterPaddingLines
        {
            get
            {
                return this._AeLetterPaddingLines;
            }
            set
            {
                if (this._AeLetterPaddingLines != value)
                {
                    this.OnAeLetterPaddingLinesChanging(value);
                    this.ReportPropertyChanging("AeLetterPaddingLines");
                    // Padding lines accept any int, including zero and negative counts, with no
                    // bound enforced here.
                    this._AeLetterPaddingLines = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AeLetterPaddingLines");
                    this.OnAeLetterPaddingLinesChanged();
                }
            }
        }
        partial void OnAeLetterPaddingLinesChanging(int value);
        partial void OnAeLetterPaddingLinesChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
        public string ClientContactName
        {
            get
            {
                return this._ClientContactName;
            }
            set
            {
                if (this._ClientContactName != value)
                {
                    this.OnClientContactNameChanging(value);
                    this.ReportPropertyChanging("ClientContactName");
                    // The contact name is a nullable string and is stored as assigned; no trimming
                    // or format check happens in this setter.
                    this._ClientContactName = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("ClientContactName");
                    this.OnClientContactNameChanged();
                }
            }
        }
        partial void OnClientContactNameChanging(string value);
        partial void OnClientContactNameChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
        public string ClientContactPhone
        {
            get
            {
                return this._ClientContactPhone;
            }
            set
            {
                if (this._ClientContactPhone != value)
                {
                    this.OnClientContactPhoneChanging(value);
                    this.ReportPropertyChanging("ClientContactPhone");
                    // The phone number is kept as free text, so any character sequence, or null,
                    // is accepted.
                    this._ClientContactPhone = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("ClientContactPhone");
                    this.OnClientContactPhoneChanged();
                }
            }
        }
        partial void OnClientContactPhoneChanging(string value);
        partial void OnClientContactPhoneChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
        public string ClientContactEmail
        {
            get
            {
                return this._ClientContactEmail;
            }
            set
            {
                if (this._ClientContactEmail != value)
                {
                    this.OnClientContactEmailChanging(value);
                    this.ReportPropertyChanging("ClientContactEmail");
                    this._ClientContactEmail = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("ClientContactEmail");
                    this.OnClientContactEmailChanged();
                }
            }
        }
        partial void OnClientContactEmailChanging(string value);
        partial void OnClientContactEmailChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
        public string ClientContactNameAlt
        {
            get
            {
                return this._ClientContactNameAlt;
            }
            set
            {
                if (this._ClientContactNameAlt != value)
                {
                    this.OnClientContactNameAltChanging(value);
                    this.ReportPropertyChanging("ClientContactNameAlt");
                    // The alternate contact fields work separately from the primary ones; setting
                    // one never copies into or clears the other.
                    this._ClientContactNameAlt = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("ClientContactNameAlt");
                    this.OnClientContactNameAltChanged();
                }
            }
        }
        partial void OnClientContactNameAltChanging(string value);
        partial void OnClientContactNameAltChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
        public string ClientContactPhoneAlt
        {
            get
            {
                return this._ClientContactPhoneAlt;
            }
            set
            {
                if (this._ClientContactPhoneAlt != value)
                {
                    this.OnClientContactPhoneAltChanging(value);
                    this.ReportPropertyChanging("ClientContactPhoneAlt");
                    this._ClientContactPhoneAlt = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("ClientContactPhoneAlt");
                    this.OnClientContactPhoneAltChanged();
                }
            }
        }
        partial void OnClientContactPhoneAltChanging(string value);
        partial void OnClientContactPhoneAltChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
        public string ClientContactEmailAlt
        {
            get
            {
                return this._ClientContactEmailAlt;
            }
            set
            {
                if (this._ClientContactEmailAlt != value)
                {
                    this.OnClientContactEmailAltChanging(value);
                    this.ReportPropertyChanging("ClientContactEmailAlt");
                    this._ClientContactEmailAlt = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("ClientContactEmailAlt");
                    this.OnClientContactEmailAltChanged();
                }
            }
        }
        partial void OnClientContactEmailAltChanging(string value);
        partial void OnClientContactEmailAltChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
        public string ClientLabelColour
        {
            get
            {
                return this._ClientLabelColour;
            }
            set
            {
                if (this._ClientLabelColour != value)
                {
                    this.OnClientLabelColourChanging(value);
                    this.ReportPropertyChanging("ClientLabelColour");
                    // The label colour is stored as free text; this setter does not parse or check
                    // it as a colour.
                    this._ClientLabelColour = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("ClientLabelColour");
                    this.OnClientLabelColourChanged();
                }
            }
        }
        partial void OnClientLabelColourChanging(string value);
        partial void OnClientLabelColourChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
        public string ClientManager
        {
            get
            {
                return this._ClientManager;
            }
            set
            {
                if (this._ClientManager != value)
                {
                    this.OnClientManagerChanging(value);
                    this.ReportPropertyChanging("ClientManager");
                    // The manager value is stored as free text, with no link to any other entity
                    // enforced here.
                    this._ClientManager = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("ClientManager");
                    this.OnClientManagerChanged();
                }
            }
        }
        partial void OnClientManagerChanging(string value);
        partial void OnClientManagerChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
        public string ClientStatus
        {
            get
            {
                return this._ClientStatus;
            }
            set
            {
                if (this._ClientStatus != value)
                {
                    this.OnClientStatusChanging(value);
                    this.ReportPropertyChanging("ClientStatus");
                    // The status is free text rather than an enum, so the setter does not limit
                    // which values it accepts.
                    this._ClientStatus = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("ClientStatus");
                    this.OnClientStatusChanged();
                }
            }
        }
        partial void OnClientStatusChanging(string value);
        partial void OnClientStatusChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
        public Nullable<DateTime> ClientDueDate
        {
            get
            {
                return this._ClientDueDate;
            }
            set
            {
                if (this._ClientDueDate != value)
                {
                    this.OnClientDueDateChanging(value);
                    this.ReportPropertyChanging("ClientDueDate");
                    // DateTime equality compares ticks only and ignores Kind. If a value with the
                    // same ticks but a different Kind is assigned, the guard sees no change, and
                    // the stored Kind stays as it was.
                    this._ClientDueDate = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ClientDueDate");
                    this.OnClientDueDateChanged();
                }
            }
        }
        partial void OnClientDueDateChanging(Nullable<DateTime> value);
        partial void OnClientDueDateChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
        public bool ClientIsFinalSubmissionDone
        {
            get
            {
                return this._ClientIsFinalSubmissionDone;
            }
            set
            {
                if (this._ClientIsFinalSubmissionDone != value)
                {
                    this.OnClientIsFinalSubmissionDoneChanging(value);
                    this.ReportPropertyChanging("ClientIsFinalSubmissionDone");
                    // The final-submission flag is independent of the due date; the setter does
                    // not clear or set either one based on the other.
                    this._ClientIsFinalSubmissionDone = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ClientIsFinalSubmissionDone");
                    this.OnClientIsFinalSubmissionDoneChanged();
                }
            }
        }
        partial void OnClientIsFinalSubmissionDoneChanging(bool value);
        partial void OnClientIsFinalSubmissionDoneChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
        public string EncryptedClientPassword
        {
            get
            {
                return this._EncryptedClientPassword;
            }
            set
            {
                if (this._EncryptedClientPassword != value)
                {
                    this.OnEncryptedClientPasswordChanging(value);
                    this.ReportPropertyChanging("EncryptedClientPassword");
                    // The value is stored and compared exactly as the caller passes it; this
                    // setter does no encryption, decryption or reformatting.
                    this._EncryptedClientPassword = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("EncryptedClientPassword");
                    this.OnEncryptedClientPasswordChanged();
                }
            }
        }
        partial void OnEncryptedClientPasswordChanging(string value);
        partial void OnEncryptedClientPasswordChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
        public string ClientNotes
        {
            get
            {
                return this._ClientNotes;
            }
            set
            {
                if (this._ClientNotes != value)
                {
                    this.OnClientNotesChanging(value);
                    this.ReportPropertyChanging("ClientNotes");
                    // Notes accept null and any length at this level; any column limit would only
                    // be enforced when the change is saved.
                    this._ClientNotes = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("ClientNotes");
                    this.OnClientNotesChanged();
                }
            }
        }
        partial void OnClientNotesChanging(string value);
        partial void OnClientNotesChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMember()]
        public string CloudId
        {
            get
            {
                return this._CloudId;
            }
            set
            {
                if (this._CloudId != value)
                {
                    this.OnCloudIdChanging(value);
                    this.ReportPropertyChanging("CloudId");
                    // The cloud identifier accepts null, and changing it does not reset the
                    // request sequence or any other cloud setting.
                    this._CloudId = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("CloudId");
                    this.OnCloudIdChanged();
                }
            }
        }
        partial void OnCloudIdChanging(string value);
        partial void OnCloudIdChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
        public long CloudRequestSequence
        {
            get
            {
                return this._CloudRequestSequence;
            }
            set
            {
                if (this._CloudRequestSequence != value)
                {
                    this.OnCloudRequestSequenceChanging(value);
                    this.ReportPropertyChanging("CloudRequestSequence");
                    // Any long is accepted, including a value lower than the current one, so this
                    // setter does not enforce an ever-increasing sequence.
                    this._CloudRequestSequence = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("CloudRequestSequence");
                    this.OnCloudRequestSequenceChanged();
                }
            }
        }
        partial void OnCloudRequestSequenceChanging(long value);
        partial void OnCloudRequestSequenceChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
        public CloudDocumentAvailability CloudPayslipAvailability
        {
            get
            {
                return this._CloudPayslipAvailability;
            }
            set
            {
                if (this._CloudPayslipAvailability != value)
                {
                    this.OnCloudPayslipAvailabilityChanging(value);
                    this.ReportPropertyChanging("CloudPayslipAvailability");
                    // The payslip availability choice follows the same unchecked enum-to-int round
                    // trip as the other enum properties.
                    this._CloudPayslipAvailability = (CloudDocumentAvailability)StructuralObject.SetValidValue((int)value);
                    this.ReportPropertyChanged("CloudPayslipAvailability");
                    this.OnCloudPayslipAvailabilityChanged();
                }
            }
        }
        partial void OnCloudPayslipAvailabilityChanging(CloudDocumentAvailability value);
        partial void OnCloudPayslipAvailabilityChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
        public int CloudPayslipAvailabilityDay
        {
            get
            {
                return this._CloudPayslipAvailabilityDay;
            }
            set
            {
                if (this._CloudPayslipAvailabilityDay != value)
                {
                    this.OnCloudPayslipAvailabilityDayChanging(value);
                    this.ReportPropertyChanging("CloudPayslipAvailabilityDay");
                    // The availability day is stored with no range check, so values outside a
                    // calendar range are accepted here.
                    this._CloudPayslipAvailabilityDay = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("CloudPayslipAvailabilityDay");
                    this.OnCloudPayslipAvailabilityDayChanged();
                }
            }
        }
        partial void OnCloudPayslipAvailabilityDayChanging(int value);
        partial void OnCloudPayslipAvailabilityDayChanged();
    
        /// <summary>
        /// This is the only string in this set marked IsNullable=false, and the false argument
        /// passed to SetValidValue below matches it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMember()]
        public string CloudPayslipAvailabilityTime
        {
            get
            {
                return this._CloudPayslipAvailabilityTime;
            }
            set
            {
                if (this._CloudPayslipAvailabilityTime != value)
                {
                    // If null is assigned while a non-null value is stored, the Changing hook and
                    // ReportPropertyChanging have already run by the time SetValidValue rejects
                    // the null.
                    this.OnCloudPayslipAvailabilityTimeChanging(value);
                    this.ReportPropertyChanging("CloudPayslipAvailabilityTime");
                    // With false as the second argument, SetValidValue throws a
                    // ConstraintException for null instead of returning it, so neither the field
                    // write nor ReportPropertyChanged is reached. If the field already holds null,
                    // assigning null again is stopped by the guard and does not throw.
                    this._CloudPayslipAvailabilityTime = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("CloudPayslipAvailabilityTime");
                    // The time is kept as a string; this setter does not parse it or check that it
                    // is a valid time of day.
                    this.OnCloudPayslipAvailabilityTimeChanged();
                }
            }
        }
        partial void OnCloudPayslipAvailabilityTimeChanging(string value);
        partial void OnCloudPayslipAvailabilityTimeChanged();

        #endregion
    }
}

#pragma warning restore 1591
