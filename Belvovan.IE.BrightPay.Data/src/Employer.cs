/*
 * Defines the Employer entity for an Entity Framework object context. Each mapped scalar is a
 * private backing field exposed through a property: the getter returns the field, and the setter
 * acts only when the new value differs. When it does, the setter calls ReportPropertyChanging,
 * stores the value through a StructuralObject helper, and then calls ReportPropertyChanged. The
 * change tracker uses that bracketing pair to record the original value and mark the entity
 * modified, so the order of the three steps matters in every setter. The EdmScalarProperty
 * attributes tell the mapping which property is the key and which may hold null. DataMember lets
 * the same properties take part in data-contract serialization, with IsReference keeping a shared
 * instance as one object.
 */
namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using Belvovan.BrightPay.Cloud.Common;
    using Belvovan.BrightPay.Cloud.Data;
    using Belvovan.Utilities;

    /// <summary>
    /// Models an Employer.
    /// </summary>
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "Employer")]
    [DataContract(IsReference = true)]
    public partial class Employer : EntityObject, IEmployerIE, IEmployer, IEntity, IOnSaving, IOnReverting, IClientDetails, IWithAttributes
    {
        /// <summary>
        /// Backing fields for the mapped scalar properties. They should be written only through
        /// their property setters, because a direct assignment skips ReportPropertyChanging and
        /// ReportPropertyChanged, and the tracker would then not see the entity as modified or know
        /// the original value.
        /// </summary>
        private long _Id;
        private int _DatabaseVersion;
        private int _PreviousDatabaseVersion;
        private string _MaxOpenedInAssemblyVersion;
        private string _Guid;
        /// <summary>
        /// Holds whatever text the EncryptedPassword property is given; the setter stores it as-is
        /// and accepts null, because the property is mapped as nullable.
        /// </summary>
        private string _EncryptedPassword;
        private bool _IsRandomlyGenerated;
        private bool _IsImportFromPreviousYear;
        private string _FinalisedTo;
        private Nullable<DateTime> _NextEstimatedPayDate;
        private string _Name;
        private string _AddressLine1;
        private string _AddressLine2;
        private string _AddressLine3;
        private string _AddressLine4;
        private string _Eircode;
        /// <summary>
        /// Holds the logo bytes. The Logo setter compares the arrays by content rather than by
        /// reference before reporting a change.
        /// </summary>
        private byte[] _Logo;
        private Nullable<int> _LogoWidth;
        private Nullable<int> _LogoHeight;
        private string _LogoMimeType;
        private string _EmployerRegistrationNumber;
        private bool _IsNotionalPayExludedFromCostToEmployer;
        /// <summary>
        /// Enum-typed backing fields keep the enum type in memory, but their setters pass the value
        /// through the int overload of SetValidValue and cast the result back.
        /// </summary>
        private PaymentCalculationMethod _PaymentCalculationMethod;
        private PaymentMethod _PaymentMethod;
        private bool _IsSaturdayWorked;
        private bool _IsSundayWorked;
        private AnnualLeaveEntitlementCalculationMethod _AnnualLeaveEntitlementCalculationMethod;
        private decimal _NumberOfAnnualLeaveDaysInYear;
        private decimal _NumberOfAnnualLeaveDaysInMonth;
        private decimal _NumberOfHoursInDay;
        private bool _IsAnnualLeaveCarriedOver;
        private bool _IsWorksNumbersGenerated;
        private string _WorksNumberGenerationPrefix;
        private WorksNumberGenerationMethod _WorksNumberGenerationMethod;
        private string _WorksNumberGenerationSuffix;
        private EmployerProfile _Profile;
        private string _AeLetterSignatory;
        private Nullable<int> _AeLetterEmployerLogoDisplay;
        private Nullable<int> _AeLetterEmployerNameDisplay;
        private string _ClientContactName;
        private string _ClientContactPhone;
        private string _ClientContactEmail;
        private string _ClientContactNameAlt;
        private string _ClientContactPhoneAlt;
        private string _ClientContactEmailAlt;
        private string _ClientLabelColour;
        private string _ClientManager;
        private string _ClientStatus;
        private Nullable<DateTime> _ClientDueDate;
        private bool _ClientIsFinalSubmissionDone;
        private string _EncryptedClientPassword;
        private string _ClientNotes;
        private string _CloudId;
        private long _CloudRequestSequence;
        private CloudDocumentAvailability _CloudPayslipAvailability;
        private int _CloudPayslipAvailabilityDay;
        private string _CloudPayslipAvailabilityTime;
        private bool _CloudIsLinkReminderDisabled;
        private bool _PayslipIsPeriodNumberIncluded;
        private bool _PayslipIsTaxWeekEndDateIncluded;
        private bool _PayslipIsTaxWeekNumberIncluded;
        private bool _PayslipIsTaxMonthEndDateIncluded;
        private bool _PayslipIsTaxMonthNumberIncluded;
        private bool _PayslipIsEmployerAddressIncluded;
        private bool _PayslipIsEmployeeMiddleNameIncluded;
        private bool _PayslipIsEmployeeDateOfBirthIncluded;
        private bool _PayslipIsEmployeeGenderIncluded;
        private bool _PayslipIsEmployeeAddressIncluded;
        private bool _PayslipIsEmployeeStartDateIncluded;
        private bool _PayslipIsEmployeeLeaveDateIncluded;
        private bool _PayslipIsAnnualLeaveTakenIncluded;
        private bool _PayslipIsAnnualLeaveBookedIncluded;
        private bool _PayslipIsEmployerPensionIncluded;
        private bool _PayslipIsIgnoringZeroAmounts;
        private bool _PayslipIsIgnoringZeroPayslips;
        private string _PayslipEmailReplyTo;
        private string _PayslipEmailCc;
        private string _PayslipEmailSubject;
        private string _PayslipEmailBody;
        private string _UserDefinedLeave1Description;
        private string _UserDefinedLeave2Description;
        private string _UserDefinedLeave3Description;
        private string _UserDefinedLeave4Description;
        private string _UserDefinedLeave5Description;
        private string _UserDefinedLeave6Description;
        private string _UserDefinedLeave7Description;
        private string _UserDefinedLeave8Description;
        private string _UserDefinedLeave9Description;
        private bool _IsBelvovanImport;
        private string _PreferredCertificateThumbprint;
        private string _PayrollRunReferenceSuffix;
        private string _RevenueContactName;
        private string _RevenueContactPhoneNumber;
        private string _CsoEnterpriseNumber;
        private string _CsoContactName;
        private string _CsoContactPosition;
        private string _CsoContactPhoneNumber;
        private string _CsoContactEmailAddress;
        private bool _IsRevenueDotMatrix;
        private string _TradeName;
        private int _NumberOfUnsentSubmissions;
        private int _NumberOfUnsentExpenses;
        private int _LeaveYearStartDay;
        private bool _UseOneHundredEuroNotes;
        private bool _UseFiftyEuroNotes;
        private string _ClientSyncID;
        private string _Attributes;
        private bool _IsUpgradeToVersion4;

        /// <summary>
        /// These lower-case fields sit apart from the mapped backing fields. No property in this
        /// part of the class reads or writes them, so none of the setters here report changes to
        /// them.
        /// </summary>
        private string _clientPassword;
        private Random _worksNumberRandom;
        private List<DateTime> _invalidDates;
        private int _onReverting_NumberOfUnsentSubmissions;
        private int _onReverting_NumberOfUnsentExpenses;

        /// <summary>
        /// Gets or sets the ids.
        /// </summary>
        /// <value>
        /// The ids.
        /// </value>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long Id
        {
            // Id is marked with EntityKeyProperty = true, so it is the value the context uses to
            // identify this employer; every other property shown is marked as a non-key column.
            get
            {
                return this._Id;
            }
            set
            {
                // Skipping equal values means assigning the current Id again raises no
                // notifications and does not mark the entity modified; for example, setting 42
                // when the field is already 42 does nothing.
                if (this._Id != value)
                {
                    // ReportPropertyChanging must run before the field is overwritten so the
                    // tracker can capture the old value. The string passed must match the property
                    // name in the model, or the tracker cannot pair this call with
                    // ReportPropertyChanged.
                    this.ReportPropertyChanging("Id");
                    // For a plain long the value is stored after passing through the same
                    // validation helper the model uses for every scalar property.
                    this._Id = StructuralObject.SetValidValue(value);
                    // Raised only after the new value is in the field, so anything reacting to the
                    // notification reads the updated Id.
                    this.ReportPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Gets or sets the database version.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int DatabaseVersion
        {
            // A plain int mapped as non-nullable; it follows the same compare, report-changing,
            // store, report-changed sequence as every other setter in the class.
            get
            {
                return this._DatabaseVersion;
            }
            set
            {
                // For example, with DatabaseVersion at 5, assigning 5 returns at once, while
                // assigning 6 raises ReportPropertyChanging("DatabaseVersion"), stores 6, then
                // raises ReportPropertyChanged.
                if (this._DatabaseVersion != value)
                {
                    this.ReportPropertyChanging("DatabaseVersion");
                    this._DatabaseVersion = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DatabaseVersion");
                }
            }
        }

        /// <summary>
        /// Gets or sets the previous database version.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int PreviousDatabaseVersion
        {
            // Kept as a separate mapped column from DatabaseVersion, so changing one never changes
            // the other; each setter reports only its own property name.
            get
            {
                return this._PreviousDatabaseVersion;
            }
            set
            {
                if (this._PreviousDatabaseVersion != value)
                {
                    // The name string here must stay identical to the property name, because the
                    // tracker looks the property up by this string.
                    this.ReportPropertyChanging("PreviousDatabaseVersion");
                    this._PreviousDatabaseVersion = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreviousDatabaseVersion");
                }
            }
        }

        /// <summary>
        /// Gets or sets the highest assembly version the file was opened in.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string MaxOpenedInAssemblyVersion
        {
            // A nullable string column, so both null and any text are accepted and stored
            // unchanged apart from the validation call.
            get
            {
                return this._MaxOpenedInAssemblyVersion;
            }
            set
            {
                // String inequality in C# compares contents ordinally, so assigning a different
                // string instance with the same characters raises no change, while a difference
                // only in letter case does.
                if (this._MaxOpenedInAssemblyVersion != value)
                {
                    this.ReportPropertyChanging("MaxOpenedInAssemblyVersion");
                    // The second argument true marks the column as nullable, so null passes
                    // validation here.
                    this._MaxOpenedInAssemblyVersion = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("MaxOpenedInAssemblyVersion");
                }
            }
        }

        /// <summary>
        /// Gets or sets the guids.
        /// </summary>
        /// <value>
        /// The guids.
        /// </value>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Guid
        {
            // Inside this class the name Guid refers to this string property, not to System.Guid.
            // Any code in the class that needs the struct must therefore write System.Guid in
            // full.
            get
            {
                return this._Guid;
            }
            set
            {
                // Two strings with the same characters count as equal here, so reassigning an
                // identical identifier text is a no-op.
                if (this._Guid != value)
                {
                    this.ReportPropertyChanging("Guid");
                    // The false argument marks the column as non-nullable, so a null value makes
                    // SetValidValue throw. Because this runs after ReportPropertyChanging, the
                    // field keeps its old value and ReportPropertyChanged is not reached.
                    this._Guid = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Guid");
                }
            }
        }

        /// <summary>
        /// Gets or sets the encrypted password.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string EncryptedPassword
        {
            // Returns the stored text exactly as it was set; this property does no encryption or
            // decryption itself.
            get
            {
                return this._EncryptedPassword;
            }
            set
            {
                if (this._EncryptedPassword != value)
                {
                    this.ReportPropertyChanging("EncryptedPassword");
                    // Nullable column, so assigning null clears the value and is reported as a
                    // change when the previous value was non-null.
                    this._EncryptedPassword = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("EncryptedPassword");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the employer is randomly generated.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsRandomlyGenerated
        {
            // Plain bool flag; only a real flip between true and false produces change
            // notifications.
            get
            {
                return this._IsRandomlyGenerated;
            }
            set
            {
                // For example, if the field is false, assigning false does nothing, while
                // assigning true raises the changing and changed pair once.
                if (this._IsRandomlyGenerated != value)
                {
                    this.ReportPropertyChanging("IsRandomlyGenerated");
                    this._IsRandomlyGenerated = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsRandomlyGenerated");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the employer was imported from the previous year.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsImportFromPreviousYear
        {
            // Another independent bool column; its change notifications are keyed by its own name
            // and do not affect IsRandomlyGenerated.
            get
            {
                return this._IsImportFromPreviousYear;
            }
            set
            {
                // The guard keeps repeated assignments of the same flag from marking the entity
                // modified.
                if (this._IsImportFromPreviousYear != value)
                {
                    this.ReportPropertyChanging("IsImportFromPreviousYear");
                    this._IsImportFromPreviousYear = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsImportFromPreviousYear");
                }
            }
        }

        /// <summary>
        /// Gets or sets the finalised to value.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string FinalisedTo
        {
            // Stored as free text in a nullable column; the setter applies no format rules beyond
            // the null check, which allows null.
            get
            {
                return this._FinalisedTo;
            }
            set
            {
                // A switch from null to any string, or from a string to null, counts as a
                // difference and is reported.
                if (this._FinalisedTo != value)
                {
                    this.ReportPropertyChanging("FinalisedTo");
                    this._FinalisedTo = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("FinalisedTo");
                }
            }
        }

        /// <summary>
        /// Gets or sets the next estimated pay date.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<DateTime> NextEstimatedPayDate
        {
            // Nullable date: null means no value is set, and null is a distinct state from any
            // real date.
            get
            {
                return this._NextEstimatedPayDate;
            }
            set
            {
                // The != operator on Nullable<DateTime> is lifted: null against null is equal, so
                // nothing is reported. Null against a date is unequal and reported, and two dates
                // are compared by their full DateTime values, including the time part.
                if (this._NextEstimatedPayDate != value)
                {
                    this.ReportPropertyChanging("NextEstimatedPayDate");
                    // The nullable overload of SetValidValue accepts null because the property is
                    // mapped with IsNullable = true.
                    this._NextEstimatedPayDate = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NextEstimatedPayDate");
                }
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Name
        {
            // Mapped as non-nullable, so Name must always hold a string once set through this
            // property.
            get
            {
                return this._Name;
            }
            set
            {
                if (this._Name != value)
                {
                    this.ReportPropertyChanging("Name");
                    // The false argument makes null fail validation here; the failure happens
                    // after ReportPropertyChanging has already been raised.
                    this._Name = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Gets or sets the first address line.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AddressLine1
        {
            // The four address lines are separate nullable columns with identical setter logic, so
            // each one reports changes under its own name.
            get
            {
                return this._AddressLine1;
            }
            set
            {
                // The ordinal comparison means that, for example, changing the letter case of one
                // word in a line still counts as a change and marks the entity modified.
                if (this._AddressLine1 != value)
                {
                    this.ReportPropertyChanging("AddressLine1");
                    // Null is accepted, so clearing an address line is a valid assignment.
                    this._AddressLine1 = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AddressLine1");
                }
            }
        }

        /// <summary>
        /// Gets or sets the second address line.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AddressLine2
        {
            // Same pattern as AddressLine1; a value moved from one line to another is reported as
            // two separate property changes.
            get
            {
                return this._AddressLine2;
            }
            set
            {
                if (this._AddressLine2 != value)
                {
                    // The property name string must match exactly, because a mismatch would pair
                    // this call with the wrong property in the tracker.
                    this.ReportPropertyChanging("AddressLine2");
                    this._AddressLine2 = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AddressLine2");
                }
            }
        }

        /// <summary>
        /// Gets or sets the third address line.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AddressLine3
        {
            // Independent nullable column; setting it has no effect on the other address lines.
            get
            {
                return this._AddressLine3;
            }
            set
            {
                if (this._AddressLine3 != value)
                {
                    this.ReportPropertyChanging("AddressLine3");
                    // The true argument permits null for this column.
                    this._AddressLine3 = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AddressLine3");
                }
            }
        }

        /// <summary>
        /// Gets or sets the fourth address line.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AddressLine4
        {
            // Last of the four address lines, handled the same way as the others.
            get
            {
                return this._AddressLine4;
            }
            set
            {
                // Reassigning the same text is skipped, so repeated writes do not mark the entity
                // modified.
                if (this._AddressLine4 != value)
                {
                    this.ReportPropertyChanging("AddressLine4");
                    this._AddressLine4 = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AddressLine4");
                }
            }
        }

        /// <summary>
        /// Gets or sets the eircode.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Eircode
        {
            // Nullable free-text column; the setter does no format checking of its own.
            get
            {
                return this._Eircode;
            }
            set
            {
                // Comparison is case-sensitive, so a version of the same code differing only in
                // letter case is stored and reported as a change.
                if (this._Eircode != value)
                {
                    this.ReportPropertyChanging("Eircode");
                    this._Eircode = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Eircode");
                }
            }
        }

        /// <summary>
        /// Gets or sets the logo.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public byte[] Logo
        {
            // The getter goes through StructuralObject.GetValidValue rather than returning the
            // field directly, matching the binary handling that the model uses.
            get
            {
                return StructuralObject.GetValidValue(this._Logo);
            }
            set
            {
                // BinaryEquals compares the two arrays byte by byte. For example, a new array
                // holding the same bytes as the stored logo is treated as no change, so no
                // notifications are raised.
                if (!StructuralObject.BinaryEquals(this._Logo, value))
                {
                    this.ReportPropertyChanging("Logo");
                    // The nullable overload for byte arrays accepts null, so assigning null
                    // removes the stored logo bytes.
                    this._Logo = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Logo");
                }
            }
        }

        /// <summary>
        /// Gets or sets the logo width.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<int> LogoWidth
        {
            // Nullable int: null means no width is stored, which is distinct from zero.
            get
            {
                return this._LogoWidth;
            }
            set
            {
                // The comparison is lifted, so going from null to 0 is a change and is reported,
                // while going from null to null is not.
                if (this._LogoWidth != value)
                {
                    this.ReportPropertyChanging("LogoWidth");
                    this._LogoWidth = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("LogoWidth");
                }
            }
        }

        /// <summary>
        /// Gets or sets the logo height.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<int> LogoHeight
        {
            // Stored independently of LogoWidth, so each dimension has to be set separately and
            // each produces its own change notifications.
            get
            {
                return this._LogoHeight;
            }
            set
            {
                if (this._LogoHeight != value)
                {
                    // Changing notification first, then the store, then the changed notification,
                    // as in every other setter in the class.
                    this.ReportPropertyChanging("LogoHeight");
                    this._LogoHeight = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("LogoHeight");
                }
            }
        }

        /// <summary>
        /// Gets or sets the logo mime type.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string LogoMimeType
        {
            // Nullable text describing the logo's content type; the setter does not check it
            // against the Logo bytes.
            get
            {
                return this._LogoMimeType;
            }
            set
            {
                // Only a real difference in text triggers the notifications.
                if (this._LogoMimeType != value)
                {
                    this.ReportPropertyChanging("LogoMimeType");
                    this._LogoMimeType = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("LogoMimeType");
                }
            }
        }

        /// <summary>
        /// Gets or sets the employer registration number.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string EmployerRegistrationNumber
        {
            // Mapped as non-nullable, so the registration number must be a string value.
            get
            {
                return this._EmployerRegistrationNumber;
            }
            set
            {
                if (this._EmployerRegistrationNumber != value)
                {
                    this.ReportPropertyChanging("EmployerRegistrationNumber");
                    // The false argument makes a null assignment throw during validation, leaving
                    // the previous value in place.
                    this._EmployerRegistrationNumber = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("EmployerRegistrationNumber");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether tax refunds are withheld on zero pay.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsZeroPayTaxRefundWithheld
        {
            // Plain bool column following the same guarded setter pattern.
            get
            {
                return this._IsZeroPayTaxRefundWithheld;
            }
            set
            {
                // Assigning the value the field already holds returns without touching the
                // tracker.
                if (this._IsZeroPayTaxRefundWithheld != value)
                {
                    this.ReportPropertyChanging("IsZeroPayTaxRefundWithheld");
                    this._IsZeroPayTaxRefundWithheld = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsZeroPayTaxRefundWithheld");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether notional pay is excluded from the cost to the employer.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsNotionalPayExludedFromCostToEmployer
        {
            // Independent bool column; the misspelling in the property name is also used in the
            // string passed to the tracker, and the two must stay identical.
            get
            {
                return this._IsNotionalPayExludedFromCostToEmployer;
            }
            set
            {
                if (this._IsNotionalPayExludedFromCostToEmployer != value)
                {
                    // The reported name has to match the property name character for character,
                    // including its spelling, for the tracker to find the property.
                    this.ReportPropertyChanging("IsNotionalPayExludedFromCostToEmployer");
                    this._IsNotionalPayExludedFromCostToEmployer = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsNotionalPayExludedFromCostToEmployer");
                }
            }
        }

        /// <summary>
        /// Gets or sets the period type id.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long PeriodTypeId
        {
            // A long column marked EntityKeyProperty = false, so it is not part of the entity key
            // even though it is an id value.
            get
            {
                return this._PeriodTypeId;
            }
            set
            {
                // For example, changing the value from 1 to 2 raises the changing and changed pair
                // once, while assigning 2 again does nothing.
                if (this._PeriodTypeId != value)
                {
                    this.ReportPropertyChanging("PeriodTypeId");
                    this._PeriodTypeId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PeriodTypeId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the payment calculation method.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public PaymentCalculationMethod PaymentCalculationMethod
        {
            // The enum is stored in the model as an integer column.
            get
            {
                return this._PaymentCalculationMethod;
            }
            set
            {
                // Enum values are compared directly, so the check depends on their underlying
                // numbers.
                if (this._PaymentCalculationMethod != value)
                {
                    this.ReportPropertyChanging("PaymentCalculationMethod");
                    // SetValidValue is called with the underlying int and the result is cast back
                    // to the enum. For example, a member whose underlying value is 2 goes in as 2
                    // and comes back as that member. A C# cast does not check that a number is a
                    // defined member, so an undefined integer cast to the enum is stored as well.
                    this._PaymentCalculationMethod = (PaymentCalculationMethod)StructuralObject.SetValidValue((int)value);
                    this.ReportPropertyChanged("PaymentCalculationMethod");
                }
            }
        }

        /// <summary>
        /// Gets or sets the payment method.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public PaymentMethod PaymentMethod
        {
            // A second enum column handled the same way as PaymentCalculationMethod, through the
            // int overload.
            get
            {
                return this._PaymentMethod;
            }
            set
            {
                if (this._PaymentMethod != value)
                {
                    this.ReportPropertyChanging("PaymentMethod");
                    // The int round trip keeps the stored enum equal to the assigned one; any
                    // integer value cast to PaymentMethod passes through unchanged, whether or not
                    // it names a member.
                    this._PaymentMethod = (PaymentMethod)StructuralObject.SetValidValue((int)value);
                    this.ReportPropertyChanged("PaymentMethod");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Monday is worked.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsMondayWorked
        {
            // The seven weekday flags are separate bool columns. For example, marking Monday to
            // Friday as worked means five assignments and five change-notification pairs, while
            // Saturday and Sunday keep their current values.
            get
            {
                return this._IsMondayWorked;
            }
            set
            {
                // Only a change of this single day's flag is reported; the other days are
                // untouched.
                if (this._IsMondayWorked != value)
                {
                    this.ReportPropertyChanging("IsMondayWorked");
                    this._IsMondayWorked = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsMondayWorked");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Tuesday is worked.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsTuesdayWorked
        {
            // Same pattern as IsMondayWorked, keyed by its own property name.
            get
            {
                return this._IsTuesdayWorked;
            }
            set
            {
                // Repeating the current value is a no-op.
                if (this._IsTuesdayWorked != value)
                {
                    this.ReportPropertyChanging("IsTuesdayWorked");
                    this._IsTuesdayWorked = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsTuesdayWorked");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Wednesday is worked.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsWednesdayWorked
        {
            // Independent day flag; setting it has no effect on any other day.
            get
            {
                return this._IsWednesdayWorked;
            }
            set
            {
                // A flip from false to true or back is the only case that produces notifications.
                if (this._IsWednesdayWorked != value)
                {
                    this.ReportPropertyChanging("IsWednesdayWorked");
                    this._IsWednesdayWorked = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsWednesdayWorked");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Thursday is worked.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsThursdayWorked
        {
            // Same guarded bool setter as the other weekdays.
            get
            {
                return this._IsThursdayWorked;
            }
            set
            {
                if (this._IsThursdayWorked != value)
                {
                    // Raised before the field changes so the tracker records the previous flag.
                    this.ReportPropertyChanging("IsThursdayWorked");
                    this._IsThursdayWorked = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsThursdayWorked");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Friday is worked.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsFridayWorked
        {
            // Day flag for Friday, stored and reported on its own.
            get
            {
                return this._IsFridayWorked;
            }
            set
            {
                if (this._IsFridayWorked != value)
                {
                    // Paired with ReportPropertyChanged below. Both strings name the same
                    // property, so the tracker can match the two calls.
                    this.ReportPropertyChanging("IsFridayWorked");
                    this._IsFridayWorked = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsFridayWorked");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Saturday is worked.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsSaturdayWorked
        {
            // Weekend day flag handled like the weekday flags; it has its own backing field among
            // the mapped fields declared above.
            get
            {
                return this._IsSaturdayWorked;
            }
            set
            {
                // For example, if Saturday is already false, assigning false does nothing, while
                // assigning true raises one changing and changed pair.
                if (this._IsSaturdayWorked != value)
                {
                    this.ReportPropertyChanging("IsSaturdayWorked");
                    // The bool passes through SetValidValue like every other non-nullable scalar
                    // before being stored.
                    this._IsSaturdayWorked = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsSaturdayWorked");
                }
            }
        }
    }
}
