/*
 * Defines two Entity Framework ObjectContext entities, JlcAgreement and JlcAgreementType, mapped
 * to the BrightContracts conceptual model through the Edm attributes. Each scalar property keeps
 * its value in a private field. When the incoming value differs, the setter brackets the write
 * with ReportPropertyChanging and ReportPropertyChanged, so the owning context's change tracker
 * and any PropertyChanged listeners see the edit. SetValidValue rejects null for properties mapped
 * as non-nullable. The two types are linked one-to-many: an agreement holds one type reference and
 * a type holds a collection of agreements; an agreement also holds a collection of Contract
 * entities. These navigation properties keep no fields of their own and read and write through the
 * RelationshipManager, using relationship and role names that must match the model.
 */
namespace Belvovan.IE.BrightContracts.Data {
	using System;
	using System.ComponentModel;
	using System.Data.Objects.DataClasses;
	using System.Runtime.Serialization;
	using System.Xml.Serialization;

	#region 实体
        
    /// <summary>
    /// Holds one agreement record: a key, text descriptions and notes for several subjects, paired
    /// yes/no flags, two sets of file details, and integer ids for its type and admin.
    /// IsReference=true makes the data contract serializer write each object once and refer back to
    /// it afterwards. That is what lets the agreement, its type and the type's agreement collection
    /// serialize without endless recursion.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightContracts", Name="JlcAgreement")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class JlcAgreement : EntityObject, IEntityWithId, IEntity
    {

        #region 基元属性
    
        /// <summary>
        /// Id is the entity key, so the ObjectContext identifies the tracked object by it. Once an
        /// agreement is attached in a state other than Added, the framework refuses a reported
        /// change to a key property by throwing. Set Id before attaching, or leave it to the store.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // The inequality check skips both notifications when the same value is assigned.
                // Re-setting 0 to 0, for example, does not mark the entity Modified.
                if (_Id != value)
                {
                    // Changing must be reported before the field is written, so the state manager
                    // can capture the original value for the update it later issues. Reporting
                    // Changed without a preceding Changing for the same property makes the
                    // framework throw.
                    ReportPropertyChanging("Id");
                    // For an int, SetValidValue returns the value as given; there is nothing to
                    // validate.
                    _Id = StructuralObject.SetValidValue(value);
                    // Runs after the field holds the new value: it marks the property modified in
                    // the state manager and raises PropertyChanged for "Id".
                    ReportPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// Writing this field directly skips both notifications, so the context would not see the
        /// change. Assign through the property instead.
        /// </summary>
        private int _Id;
    
        /// <summary>
        /// EmploymentArea is mapped as non-nullable, unlike the other text properties of this
        /// class. A new object still starts with null here, because only the setter checks.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string EmploymentArea
        {
            get
            {
                return _EmploymentArea;
            }
            set
            {
                // For strings, != compares the text rather than the reference. An equal string
                // built elsewhere therefore raises no notification, and assigning null over null
                // is also treated as no change.
                if (_EmploymentArea != value)
                {
                    ReportPropertyChanging("EmploymentArea");
                    // Passing false tells SetValidValue that null is not allowed, so a null value
                    // throws a ConstraintException. The field then keeps its previous value and
                    // ReportPropertyChanged is not reached.
                    _EmploymentArea = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("EmploymentArea");
                }
            }
        }
        private string _EmploymentArea;
    
        /// <summary>
        /// Optional free text, mapped as nullable.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    ReportPropertyChanging("Description");
                    // Passing true lets SetValidValue accept null, so clearing the description is
                    // allowed.
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                }
            }
        }
        private string _Description;
    
        /// <summary>
        /// DateOfOrder is nullable, so an agreement can exist without a known order date.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> DateOfOrder
        {
            get
            {
                return _DateOfOrder;
            }
            set
            {
                // This is a lifted comparison on Nullable<DateTime>. Two nulls count as equal,
                // null against a date counts as different, and two dates are compared by their
                // ticks alone. Two dates that differ only in Kind therefore raise no notification.
                if (_DateOfOrder != value)
                {
                    ReportPropertyChanging("DateOfOrder");
                    // The Nullable<DateTime> overload of SetValidValue passes the value through,
                    // null included.
                    _DateOfOrder = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateOfOrder");
                }
            }
        }
        private Nullable<global::System.DateTime> _DateOfOrder;
    
        /// <summary>
        /// Free-text notes attached to the order date; nullable, like every Notes property here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string NotesOnDateOfOrder
        {
            get
            {
                return _NotesOnDateOfOrder;
            }
            set
            {
                if (_NotesOnDateOfOrder != value)
                {
                    ReportPropertyChanging("NotesOnDateOfOrder");
                    _NotesOnDateOfOrder = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("NotesOnDateOfOrder");
                }
            }
        }
        private string _NotesOnDateOfOrder;
    
        /// <summary>
        /// This name, together with the size and type below, describes one file tied to the order
        /// date. Each of the three is set on its own. Changing the name leaves the size and type as
        /// they were, and nothing in this class keeps them in step.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string DownloadForDateOfOrderFileName
        {
            get
            {
                return _DownloadForDateOfOrderFileName;
            }
            set
            {
                if (_DownloadForDateOfOrderFileName != value)
                {
                    ReportPropertyChanging("DownloadForDateOfOrderFileName");
                    _DownloadForDateOfOrderFileName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("DownloadForDateOfOrderFileName");
                }
            }
        }
        private string _DownloadForDateOfOrderFileName;
    
        /// <summary>
        /// Stored as Nullable&lt;int&gt;: null means no size is recorded, which is distinct from a
        /// size of 0. The largest size it can hold is int.MaxValue, 2,147,483,647.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> DownloadForDateOfOrderFileSize
        {
            get
            {
                return _DownloadForDateOfOrderFileSize;
            }
            set
            {
                // Same lifted comparison as DateOfOrder: null to null is no change, while null to
                // 0 or 0 to null is a change and is reported.
                if (_DownloadForDateOfOrderFileSize != value)
                {
                    ReportPropertyChanging("DownloadForDateOfOrderFileSize");
                    _DownloadForDateOfOrderFileSize = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DownloadForDateOfOrderFileSize");
                }
            }
        }
        private Nullable<int> _DownloadForDateOfOrderFileSize;
    
        /// <summary>
        /// Nullable text for the file's type. Nothing here checks it against the file name.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string DownloadForDateOfOrderFileType
        {
            get
            {
                return _DownloadForDateOfOrderFileType;
            }
            set
            {
                if (_DownloadForDateOfOrderFileType != value)
                {
                    ReportPropertyChanging("DownloadForDateOfOrderFileType");
                    _DownloadForDateOfOrderFileType = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("DownloadForDateOfOrderFileType");
                }
            }
        }
        private string _DownloadForDateOfOrderFileType;
    
        /// <summary>
        /// Hours follows the description-plus-notes pattern that the rate and pension sections
        /// below repeat. Both strings are nullable and independent of each other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string HoursDescription
        {
            get
            {
                return _HoursDescription;
            }
            set
            {
                if (_HoursDescription != value)
                {
                    ReportPropertyChanging("HoursDescription");
                    _HoursDescription = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HoursDescription");
                }
            }
        }
        private string _HoursDescription;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string NotesOnHours
        {
            get
            {
                return _NotesOnHours;
            }
            set
            {
                if (_NotesOnHours != value)
                {
                    ReportPropertyChanging("NotesOnHours");
                    _NotesOnHours = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("NotesOnHours");
                }
            }
        }
        private string _NotesOnHours;
    
        /// <summary>
        /// The adult rate has a description, notes and a file trio that mirrors the order-date file
        /// properties.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string AdultRateDescription
        {
            get
            {
                return _AdultRateDescription;
            }
            set
            {
                if (_AdultRateDescription != value)
                {
                    ReportPropertyChanging("AdultRateDescription");
                    _AdultRateDescription = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AdultRateDescription");
                }
            }
        }
        private string _AdultRateDescription;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string NotesOnAdultRate
        {
            get
            {
                return _NotesOnAdultRate;
            }
            set
            {
                if (_NotesOnAdultRate != value)
                {
                    ReportPropertyChanging("NotesOnAdultRate");
                    _NotesOnAdultRate = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("NotesOnAdultRate");
                }
            }
        }
        private string _NotesOnAdultRate;
    
        /// <summary>
        /// Set independently of DownloadForAdultRateFileSize and DownloadForAdultRateFileType, just
        /// like the order-date trio.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string DownloadForAdultRateFileName
        {
            get
            {
                return _DownloadForAdultRateFileName;
            }
            set
            {
                if (_DownloadForAdultRateFileName != value)
                {
                    ReportPropertyChanging("DownloadForAdultRateFileName");
                    _DownloadForAdultRateFileName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("DownloadForAdultRateFileName");
                }
            }
        }
        private string _DownloadForAdultRateFileName;
    
        /// <summary>
        /// Null means no size is recorded; the range is limited to int.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> DownloadForAdultRateFileSize
        {
            get
            {
                return _DownloadForAdultRateFileSize;
            }
            set
            {
                if (_DownloadForAdultRateFileSize != value)
                {
                    ReportPropertyChanging("DownloadForAdultRateFileSize");
                    _DownloadForAdultRateFileSize = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DownloadForAdultRateFileSize");
                }
            }
        }
        private Nullable<int> _DownloadForAdultRateFileSize;
    
        /// <summary>
        /// Nullable text giving the adult-rate file's type.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string DownloadForAdultRateFileType
        {
            get
            {
                return _DownloadForAdultRateFileType;
            }
            set
            {
                if (_DownloadForAdultRateFileType != value)
                {
                    ReportPropertyChanging("DownloadForAdultRateFileType");
                    _DownloadForAdultRateFileType = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("DownloadForAdultRateFileType");
                }
            }
        }
        private string _DownloadForAdultRateFileType;
    
        /// <summary>
        /// Unlike the adult rate, the under-18 rate has a description and notes but no file
        /// properties.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Under18RateDescription
        {
            get
            {
                return _Under18RateDescription;
            }
            set
            {
                if (_Under18RateDescription != value)
                {
                    ReportPropertyChanging("Under18RateDescription");
                    _Under18RateDescription = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Under18RateDescription");
                }
            }
        }
        private string _Under18RateDescription;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string NotesOnUnder18Rate
        {
            get
            {
                return _NotesOnUnder18Rate;
            }
            set
            {
                if (_NotesOnUnder18Rate != value)
                {
                    ReportPropertyChanging("NotesOnUnder18Rate");
                    _NotesOnUnder18Rate = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("NotesOnUnder18Rate");
                }
            }
        }
        private string _NotesOnUnder18Rate;
    
        /// <summary>
        /// The overtime rate uses the same two nullable text fields as the other rates.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string OvertimeRateDescription
        {
            get
            {
                return _OvertimeRateDescription;
            }
            set
            {
                if (_OvertimeRateDescription != value)
                {
                    ReportPropertyChanging("OvertimeRateDescription");
                    _OvertimeRateDescription = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("OvertimeRateDescription");
                }
            }
        }
        private string _OvertimeRateDescription;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string NotesOnOvertimeRate
        {
            get
            {
                return _NotesOnOvertimeRate;
            }
            set
            {
                if (_NotesOnOvertimeRate != value)
                {
                    ReportPropertyChanging("NotesOnOvertimeRate");
                    _NotesOnOvertimeRate = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("NotesOnOvertimeRate");
                }
            }
        }
        private string _NotesOnOvertimeRate;
    
        /// <summary>
        /// The Sunday rate also has only a description and notes.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string SundayRateDescription
        {
            get
            {
                return _SundayRateDescription;
            }
            set
            {
                if (_SundayRateDescription != value)
                {
                    ReportPropertyChanging("SundayRateDescription");
                    _SundayRateDescription = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SundayRateDescription");
                }
            }
        }
        private string _SundayRateDescription;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string NotesOnSundayRate
        {
            get
            {
                return _NotesOnSundayRate;
            }
            set
            {
                if (_NotesOnSundayRate != value)
                {
                    ReportPropertyChanging("NotesOnSundayRate");
                    _NotesOnSundayRate = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("NotesOnSundayRate");
                }
            }
        }
        private string _NotesOnSundayRate;
    
        /// <summary>
        /// This is a non-nullable bool, so a new agreement starts with false. The setter reports a
        /// change only when the value actually flips.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsPensionApplicable
        {
            get
            {
                return _IsPensionApplicable;
            }
            set
            {
                if (_IsPensionApplicable != value)
                {
                    ReportPropertyChanging("IsPensionApplicable");
                    _IsPensionApplicable = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPensionApplicable");
                }
            }
        }
        private bool _IsPensionApplicable;
    
        /// <summary>
        /// Stored independently of IsPensionApplicable, so notes may be kept while the flag is
        /// false.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string NotesOnPension
        {
            get
            {
                return _NotesOnPension;
            }
            set
            {
                if (_NotesOnPension != value)
                {
                    ReportPropertyChanging("NotesOnPension");
                    _NotesOnPension = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("NotesOnPension");
                }
            }
        }
        private string _NotesOnPension;
    
        /// <summary>
        /// Same flag-plus-notes pairing as pension; the default is false.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsSickPayApplicable
        {
            get
            {
                return _IsSickPayApplicable;
            }
            set
            {
                if (_IsSickPayApplicable != value)
                {
                    ReportPropertyChanging("IsSickPayApplicable");
                    _IsSickPayApplicable = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSickPayApplicable");
                }
            }
        }
        private bool _IsSickPayApplicable;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string NotesOnSickPay
        {
            get
            {
                return _NotesOnSickPay;
            }
            set
            {
                if (_NotesOnSickPay != value)
                {
                    ReportPropertyChanging("NotesOnSickPay");
                    _NotesOnSickPay = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("NotesOnSickPay");
                }
            }
        }
        private string _NotesOnSickPay;
    
        /// <summary>
        /// Non-nullable flag for rest periods, with its notes in NotesOnRestPeriods below.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsRestPeriodsApplicable
        {
            get
            {
                return _IsRestPeriodsApplicable;
            }
            set
            {
                if (_IsRestPeriodsApplicable != value)
                {
                    ReportPropertyChanging("IsRestPeriodsApplicable");
                    _IsRestPeriodsApplicable = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsRestPeriodsApplicable");
                }
            }
        }
        private bool _IsRestPeriodsApplicable;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string NotesOnRestPeriods
        {
            get
            {
                return _NotesOnRestPeriods;
            }
            set
            {
                if (_NotesOnRestPeriods != value)
                {
                    ReportPropertyChanging("NotesOnRestPeriods");
                    _NotesOnRestPeriods = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("NotesOnRestPeriods");
                }
            }
        }
        private string _NotesOnRestPeriods;
    
        /// <summary>
        /// Holidays follow the same flag-plus-notes pairing; setting the flag does not clear or
        /// require the notes.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsHolidaysApplicable
        {
            get
            {
                return _IsHolidaysApplicable;
            }
            set
            {
                if (_IsHolidaysApplicable != value)
                {
                    ReportPropertyChanging("IsHolidaysApplicable");
                    _IsHolidaysApplicable = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsHolidaysApplicable");
                }
            }
        }
        private bool _IsHolidaysApplicable;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string NotesOnHolidays
        {
            get
            {
                return _NotesOnHolidays;
            }
            set
            {
                if (_NotesOnHolidays != value)
                {
                    ReportPropertyChanging("NotesOnHolidays");
                    _NotesOnHolidays = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("NotesOnHolidays");
                }
            }
        }
        private string _NotesOnHolidays;
    
        /// <summary>
        /// Non-nullable flag for board and lodgings, with NotesOnBoardAndLodgings as its free text.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsBoardAndLodgingsApplicable
        {
            get
            {
                return _IsBoardAndLodgingsApplicable;
            }
            set
            {
                if (_IsBoardAndLodgingsApplicable != value)
                {
                    ReportPropertyChanging("IsBoardAndLodgingsApplicable");
                    _IsBoardAndLodgingsApplicable = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsBoardAndLodgingsApplicable");
                }
            }
        }
        private bool _IsBoardAndLodgingsApplicable;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string NotesOnBoardAndLodgings
        {
            get
            {
                return _NotesOnBoardAndLodgings;
            }
            set
            {
                if (_NotesOnBoardAndLodgings != value)
                {
                    ReportPropertyChanging("NotesOnBoardAndLodgings");
                    _NotesOnBoardAndLodgings = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("NotesOnBoardAndLodgings");
                }
            }
        }
        private string _NotesOnBoardAndLodgings;
    
        /// <summary>
        /// The unsocial-hours flag and its notes are set independently of each other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsUnsocialHoursApplicable
        {
            get
            {
                return _IsUnsocialHoursApplicable;
            }
            set
            {
                if (_IsUnsocialHoursApplicable != value)
                {
                    ReportPropertyChanging("IsUnsocialHoursApplicable");
                    _IsUnsocialHoursApplicable = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUnsocialHoursApplicable");
                }
            }
        }
        private bool _IsUnsocialHoursApplicable;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string NotesOnUnsocialHours
        {
            get
            {
                return _NotesOnUnsocialHours;
            }
            set
            {
                if (_NotesOnUnsocialHours != value)
                {
                    ReportPropertyChanging("NotesOnUnsocialHours");
                    _NotesOnUnsocialHours = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("NotesOnUnsocialHours");
                }
            }
        }
        private string _NotesOnUnsocialHours;
    
        /// <summary>
        /// Nullable catch-all text that belongs to none of the flag or rate sections.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string MiscellaneousNotes
        {
            get
            {
                return _MiscellaneousNotes;
            }
            set
            {
                if (_MiscellaneousNotes != value)
                {
                    ReportPropertyChanging("MiscellaneousNotes");
                    _MiscellaneousNotes = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("MiscellaneousNotes");
                }
            }
        }
        private string _MiscellaneousNotes;
    
        /// <summary>
        /// A non-nullable flag that starts false on a new object. Nothing in this class reads it
        /// apart from the getter.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsRelevant
        {
            get
            {
                return _IsRelevant;
            }
            set
            {
                if (_IsRelevant != value)
                {
                    ReportPropertyChanging("IsRelevant");
                    _IsRelevant = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsRelevant");
                }
            }
        }
        private bool _IsRelevant;
    
        /// <summary>
        /// Holds the related type's id as a plain int, while the Type property reaches the same
        /// relationship through the RelationshipManager. Neither setter here touches the other, so
        /// changing one does not update the other in memory. A new object starts with 0.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int JlcAgreementTypeId
        {
            get
            {
                return _JlcAgreementTypeId;
            }
            set
            {
                if (_JlcAgreementTypeId != value)
                {
                    ReportPropertyChanging("JlcAgreementTypeId");
                    _JlcAgreementTypeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("JlcAgreementTypeId");
                }
            }
        }
        private int _JlcAgreementTypeId;
    
        /// <summary>
        /// Non-nullable int that starts at 0. This class has no navigation property for it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int AdminId
        {
            get
            {
                return _AdminId;
            }
            set
            {
                if (_AdminId != value)
                {
                    ReportPropertyChanging("AdminId");
                    _AdminId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdminId");
                }
            }
        }
        private int _AdminId;

        #endregion

    
        #region 导航属性
    
        /// <summary>
        /// XmlIgnore and SoapIgnore keep Type out of XML and SOAP serialization. DataMember keeps
        /// it in data contract serialization, where IsReference handles the cycle back through
        /// JlcAgreements.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContracts", "JlcAgreementTypeJlcAgreement", "JlcAgreementType")]
        public JlcAgreementType Type
        {
            get
            {
                // Looks up the EntityReference by the fully qualified relationship name and the
                // target role, then returns its Value. Value can be null when no type is related.
                // A misspelt name still compiles but fails when the lookup runs.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<JlcAgreementType>("BrightContracts.JlcAgreementTypeJlcAgreement", "JlcAgreementType").Value;
            }
            // Assigning Value relates this agreement to the given type, or removes the relation
            // when null is assigned. Because the same EntityReference is used, TypeReference sees
            // the change.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<JlcAgreementType>("BrightContracts.JlcAgreementTypeJlcAgreement", "JlcAgreementType").Value = value;
            }
        }
        /// <summary>
        /// Exposes the EntityReference itself, for loading or inspecting the relationship without
        /// going through Value. Browsable(false) hides it from property grids.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<JlcAgreementType> TypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<JlcAgreementType>("BrightContracts.JlcAgreementTypeJlcAgreement", "JlcAgreementType");
            }
            set
            {
                // A null assignment is ignored and the existing reference stays.
                // InitializeRelatedReference binds a reference object created elsewhere, such as
                // by a deserializer, to this entity under the same relationship and role.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<JlcAgreementType>("BrightContracts.JlcAgreementTypeJlcAgreement", "JlcAgreementType", value);
                }
            }
        }
    
        /// <summary>
        /// The many side of JlcAgreementContract: an agreement can hold any number of Contract
        /// entities under the "Contract" role. Like Type, it is excluded from XML and SOAP
        /// serialization.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContracts", "JlcAgreementContract", "Contract")]
        public EntityCollection<Contract> Contracts
        {
            get
            {
                // Returns the EntityCollection held by the RelationshipManager for this role.
                // Adding or removing Contract entities through it changes the relationship itself.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Contract>("BrightContracts.JlcAgreementContract", "Contract");
            }
            set
            {
                // As with TypeReference, null is ignored, and a non-null collection is bound under
                // the same relationship name and role.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Contract>("BrightContracts.JlcAgreementContract", "Contract", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Explicit implementation: the EntityState inherited from EntityObject is visible through
        /// IEntity only when the object is used as that interface.
        /// </summary>
        global::System.Data.EntityState IEntity.EntityState
        {
            get
            {
                return EntityState;
            }
        }

    }

    /// <summary>
    /// Holds one agreement type: a key, two required names, an admin id and the agreements that use
    /// it. It carries the same serialization and interface attributes as JlcAgreement.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightContracts", Name="JlcAgreementType")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class JlcAgreementType : EntityObject, IEntityWithId, IEntity
    {

        #region 基元属性
    
        /// <summary>
        /// Key property with the same rules as JlcAgreement.Id: a change is refused once the entity
        /// is attached in a state other than Added.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // An equal value raises no notification, so reassigning the current Id on an
                // attached type does not throw.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private int _Id;
    
        /// <summary>
        /// Name is mapped as non-nullable, but a new object still holds null here until a value is
        /// assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    ReportPropertyChanging("Name");
                    // Passing false makes SetValidValue throw a ConstraintException on null; the
                    // old name is kept and no changed notification follows.
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;
    
        /// <summary>
        /// ShortName is required just like Name and is checked the same way. The two are
        /// independent strings.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string ShortName
        {
            get
            {
                return _ShortName;
            }
            set
            {
                if (_ShortName != value)
                {
                    ReportPropertyChanging("ShortName");
                    // Null is rejected here in the same way as for Name.
                    _ShortName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("ShortName");
                }
            }
        }
        private string _ShortName;
    
        /// <summary>
        /// Non-nullable int that starts at 0 on a new object. Nothing here relates it to
        /// JlcAgreement.AdminId.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int AdminId
        {
            get
            {
                return _AdminId;
            }
            set
            {
                if (_AdminId != value)
                {
                    ReportPropertyChanging("AdminId");
                    _AdminId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdminId");
                }
            }
        }
        private int _AdminId;

        #endregion

    
        #region 导航属性
    
        /// <summary>
        /// The opposite end of JlcAgreementTypeJlcAgreement from JlcAgreement.Type. Adding an
        /// agreement here and assigning that agreement's Type are two views of one relationship,
        /// and the framework keeps both ends in step.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContracts", "JlcAgreementTypeJlcAgreement", "JlcAgreement")]
        public EntityCollection<JlcAgreement> JlcAgreements
        {
            get
            {
                // The role name "JlcAgreement" must match the model, as on the agreement side; a
                // mismatch fails only at run time.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<JlcAgreement>("BrightContracts.JlcAgreementTypeJlcAgreement", "JlcAgreement");
            }
            set
            {
                // A null assignment leaves the current collection in place; a non-null one is
                // bound to this relationship and role.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<JlcAgreement>("BrightContracts.JlcAgreementTypeJlcAgreement", "JlcAgreement", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Exposes the inherited EntityState through IEntity, the same way JlcAgreement does.
        /// </summary>
        global::System.Data.EntityState IEntity.EntityState
        {
            get
            {
                return EntityState;
            }
        }

    }

    #endregion

}
