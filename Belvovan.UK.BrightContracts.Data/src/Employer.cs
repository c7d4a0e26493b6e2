/*
 * Maps one employer row of the BrightContractsModel entity model onto an EntityObject: scalar
 * properties for identity, contact details, logo, email templates and section-definition XML, plus
 * a navigation to Country. Every scalar setter takes the same path: it does nothing when the new
 * value equals the current one; otherwise it raises ReportPropertyChanging, stores the value
 * through StructuralObject.SetValidValue and raises ReportPropertyChanged, which is how change
 * tracking learns which columns to write. For every string and byte[] property, the nullable flag
 * passed to SetValidValue matches IsNullable on its attribute. The explicit IEntity.EntityState
 * exposes the tracked state through the IEntity interface.
 */
namespace Belvovan.UK.BrightContracts.Data {
    using System;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightContractsModel", Name="Employer")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Employer : EntityObject, IEntity {
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id {
            get {
                return _Id;
            }
            set {
                // The inequality guard means reassigning the current key raises no change
                // notifications at all.
                if (_Id != value) {
                    ReportPropertyChanging("Id");
                    // Id is the entity key (EntityKeyProperty=true), so this value identifies the
                    // row when the entity is attached and saved.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// Holds zero until assigned, because C# defaults long fields to zero.
        /// </summary>
        private long _Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long DatabaseVersion {
            get {
                return _DatabaseVersion;
            }
            set {
                // The constructor in the Business partial of Employer sets this to 6, so a new
                // entity already differs from the field's zero default.
                if (_DatabaseVersion != value) {
                    ReportPropertyChanging("DatabaseVersion");
                    _DatabaseVersion = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DatabaseVersion");
                }
            }
        }
        /// <summary>
        /// Not nullable, so it is always written as a number; zero only if something assigns it
        /// after construction.
        /// </summary>
        private long _DatabaseVersion;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Guid {
            get {
                return _Guid;
            }
            set {
                // String != compares contents, so assigning an equal but distinct string instance
                // is treated as no change.
                if (_Guid != value) {
                    ReportPropertyChanging("Guid");
                    // Passing false makes SetValidValue reject null for this non-nullable column:
                    // Guid = null throws a ConstraintException here instead of failing later at
                    // the database.
                    _Guid = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Guid");
                }
            }
        }
        private string _Guid;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string LockedBy {
            get {
                return _LockedBy;
            }
            set {
                if (_LockedBy != value) {
                    ReportPropertyChanging("LockedBy");
                    // Passing true lets null through, matching IsNullable=true on the attribute,
                    // so LockedBy can be cleared by assigning null.
                    _LockedBy = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("LockedBy");
                }
            }
        }
        private string _LockedBy;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Password {
            get {
                return _Password;
            }
            set {
                if (_Password != value) {
                    ReportPropertyChanging("Password");
                    // Nullable column: null and empty string are different values here, so
                    // switching between them counts as a change.
                    _Password = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Password");
                }
            }
        }
        private string _Password;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Name {
            get {
                return _Name;
            }
            set {
                if (_Name != value) {
                    ReportPropertyChanging("Name");
                    // Refuses null; GetNameAndAddress reads Name when isNameIncluded is true, and
                    // it is never skipped there even when empty.
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string TradeName {
            get {
                return _TradeName;
            }
            set {
                if (_TradeName != value) {
                    ReportPropertyChanging("TradeName");
                    _TradeName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TradeName");
                }
            }
        }
        private string _TradeName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string AddressLine1 {
            get {
                return _AddressLine1;
            }
            set {
                if (_AddressLine1 != value) {
                    ReportPropertyChanging("AddressLine1");
                    // AddressLine1 and AddressLine2 both refuse null, but an empty string passes,
                    // and GetNameAndAddress then leaves that line out.
                    _AddressLine1 = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("AddressLine1");
                }
            }
        }
        private string _AddressLine1;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string AddressLine2 {
            get {
                return _AddressLine2;
            }
            set {
                if (_AddressLine2 != value) {
                    ReportPropertyChanging("AddressLine2");
                    // Same rule as AddressLine1: null throws a ConstraintException, while an empty
                    // string is stored.
                    _AddressLine2 = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("AddressLine2");
                }
            }
        }
        private string _AddressLine2;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string AddressLine3 {
            get {
                return _AddressLine3;
            }
            set {
                if (_AddressLine3 != value) {
                    ReportPropertyChanging("AddressLine3");
                    // AddressLine3 and AddressLine4 accept null, and GetNameAndAddress skips them
                    // when they are null or empty.
                    _AddressLine3 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine3");
                }
            }
        }
        private string _AddressLine3;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string AddressLine4 {
            get {
                return _AddressLine4;
            }
            set {
                if (_AddressLine4 != value) {
                    ReportPropertyChanging("AddressLine4");
                    _AddressLine4 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine4");
                }
            }
        }
        private string _AddressLine4;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Postcode {
            get {
                return _Postcode;
            }
            set {
                if (_Postcode != value) {
                    ReportPropertyChanging("Postcode");
                    // Nullable; when present it is the last part GetNameAndAddress appends.
                    _Postcode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Postcode");
                }
            }
        }
        private string _Postcode;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> CountryId {
            get {
                return _CountryId;
            }
            set {
                // Lifted != on Nullable<long> treats two nulls as equal and null versus a value as
                // different, so null-to-null raises nothing.
                if (_CountryId != value) {
                    ReportPropertyChanging("CountryId");
                    // CountryId is a separate scalar from the Country navigation further down;
                    // this setter does not go through the relationship manager.
                    _CountryId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CountryId");
                }
            }
        }
        private Nullable<long> _CountryId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public byte[] Logo {
            get {
                // The getter goes through StructuralObject.GetValidValue rather than returning the
                // field directly.
                return StructuralObject.GetValidValue(_Logo);
            }
            set {
                // Arrays are compared by content with BinaryEquals, because != on byte[] compares
                // references and would report a change for every new array holding the same bytes.
                if (!StructuralObject.BinaryEquals(_Logo, value)) {
                    ReportPropertyChanging("Logo");
                    // Nullable, so Logo can be removed by assigning null.
                    _Logo = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Logo");
                }
            }
        }
        private byte[] _Logo;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> LogoWidth {
            get {
                return _LogoWidth;
            }
            set {
                if (_LogoWidth != value) {
                    ReportPropertyChanging("LogoWidth");
                    // Width and height are independent nullable columns; assigning Logo does not
                    // update them, so callers set them together.
                    _LogoWidth = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LogoWidth");
                }
            }
        }
        private Nullable<long> _LogoWidth;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> LogoHeight {
            get {
                return _LogoHeight;
            }
            set {
                if (_LogoHeight != value) {
                    ReportPropertyChanging("LogoHeight");
                    // Stored as given; SetValidValue does not check that the value is positive.
                    _LogoHeight = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LogoHeight");
                }
            }
        }
        private Nullable<long> _LogoHeight;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string LogoMimeType {
            get {
                return _LogoMimeType;
            }
            set {
                if (_LogoMimeType != value) {
                    ReportPropertyChanging("LogoMimeType");
                    // Nullable text stored alongside Logo; nothing in this class checks it against
                    // the bytes in Logo.
                    _LogoMimeType = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("LogoMimeType");
                }
            }
        }
        private string _LogoMimeType;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Landline1 {
            get {
                return _Landline1;
            }
            set {
                if (_Landline1 != value) {
                    ReportPropertyChanging("Landline1");
                    // The phone, fax and email columns that follow are all nullable strings with
                    // the same guard-notify-store pattern; none of them is validated here.
                    _Landline1 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Landline1");
                }
            }
        }
        private string _Landline1;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Landline2 {
            get {
                return _Landline2;
            }
            set {
                if (_Landline2 != value) {
                    ReportPropertyChanging("Landline2");
                    // Nullable; an empty string is stored as given, not turned into null.
                    _Landline2 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Landline2");
                }
            }
        }
        private string _Landline2;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Mobile {
            get {
                return _Mobile;
            }
            set {
                if (_Mobile != value) {
                    ReportPropertyChanging("Mobile");
                    // Nullable text; change notifications fire only when the content differs.
                    _Mobile = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Mobile");
                }
            }
        }
        private string _Mobile;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Fax {
            get {
                return _Fax;
            }
            set {
                if (_Fax != value) {
                    ReportPropertyChanging("Fax");
                    // Nullable; same pattern as the landline columns.
                    _Fax = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Fax");
                }
            }
        }
        private string _Fax;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Email {
            get {
                return _Email;
            }
            set {
                if (_Email != value) {
                    ReportPropertyChanging("Email");
                    // Nullable; stored as assigned, with no format check in this class.
                    _Email = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Email");
                }
            }
        }
        private string _Email;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string HandbookEmailReplyTo {
            get {
                return _HandbookEmailReplyTo;
            }
            set {
                if (_HandbookEmailReplyTo != value) {
                    ReportPropertyChanging("HandbookEmailReplyTo");
                    // The four handbook email columns and the four contract email columns are all
                    // nullable strings, so any of them can be left null.
                    _HandbookEmailReplyTo = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HandbookEmailReplyTo");
                }
            }
        }
        private string _HandbookEmailReplyTo;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string HandbookEmailCc {
            get {
                return _HandbookEmailCc;
            }
            set {
                if (_HandbookEmailCc != value) {
                    ReportPropertyChanging("HandbookEmailCc");
                    // Nullable; stored independently of the reply-to address.
                    _HandbookEmailCc = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HandbookEmailCc");
                }
            }
        }
        private string _HandbookEmailCc;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string HandbookEmailSubject {
            get {
                return _HandbookEmailSubject;
            }
            set {
                if (_HandbookEmailSubject != value) {
                    ReportPropertyChanging("HandbookEmailSubject");
                    // Nullable; stored as assigned.
                    _HandbookEmailSubject = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HandbookEmailSubject");
                }
            }
        }
        private string _HandbookEmailSubject;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string HandbookEmailBody {
            get {
                return _HandbookEmailBody;
            }
            set {
                if (_HandbookEmailBody != value) {
                    ReportPropertyChanging("HandbookEmailBody");
                    // Nullable and unbounded in this class; any length reaches SetValidValue
                    // unchanged.
                    _HandbookEmailBody = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HandbookEmailBody");
                }
            }
        }
        private string _HandbookEmailBody;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ContractEmailReplyTo {
            get {
                return _ContractEmailReplyTo;
            }
            set {
                if (_ContractEmailReplyTo != value) {
                    ReportPropertyChanging("ContractEmailReplyTo");
                    // The contract email columns mirror the handbook ones field for field, with
                    // the same nullability.
                    _ContractEmailReplyTo = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ContractEmailReplyTo");
                }
            }
        }
        private string _ContractEmailReplyTo;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ContractEmailCc {
            get {
                return _ContractEmailCc;
            }
            set {
                if (_ContractEmailCc != value) {
                    ReportPropertyChanging("ContractEmailCc");
                    _ContractEmailCc = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ContractEmailCc");
                }
            }
        }
        private string _ContractEmailCc;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ContractEmailSubject {
            get {
                return _ContractEmailSubject;
            }
            set {
                if (_ContractEmailSubject != value) {
                    ReportPropertyChanging("ContractEmailSubject");
                    // Nullable; stored as assigned.
                    _ContractEmailSubject = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ContractEmailSubject");
                }
            }
        }
        private string _ContractEmailSubject;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ContractEmailBody {
            get {
                return _ContractEmailBody;
            }
            set {
                if (_ContractEmailBody != value) {
                    ReportPropertyChanging("ContractEmailBody");
                    // Nullable; stored as assigned.
                    _ContractEmailBody = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ContractEmailBody");
                }
            }
        }
        private string _ContractEmailBody;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long MostRecentHandbookSectionId {
            get {
                // The backing field _MostRecentHandbookSectionId is declared in the Business
                // partial of Employer with an initial value of -1, so a new Employer reports -1
                // here until a value is assigned or loaded.
                return _MostRecentHandbookSectionId;
            }
            set {
                if (_MostRecentHandbookSectionId != value) {
                    ReportPropertyChanging("MostRecentHandbookSectionId");
                    // Not nullable, so -1, not null, is the value before any assignment; the
                    // section ids parsed in the Business partial are Int32 while this column is
                    // long.
                    _MostRecentHandbookSectionId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MostRecentHandbookSectionId");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string HandbookSectionsDefinition {
            get {
                return _HandbookSectionsDefinition;
            }
            set {
                if (_HandbookSectionsDefinition != value) {
                    ReportPropertyChanging("HandbookSectionsDefinition");
                    // Refuses null; PrepareHandbookSectionsDefinitionUpdate loads this value with
                    // LoadXml before replacing it, so it has to hold parseable XML by the time
                    // that call is made.
                    _HandbookSectionsDefinition = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("HandbookSectionsDefinition");
                }
            }
        }
        private string _HandbookSectionsDefinition;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<System.DateTime> OverridingHandbookSectionsDefinitionDate {
            get {
                return _OverridingHandbookSectionsDefinitionDate;
            }
            set {
                if (_OverridingHandbookSectionsDefinitionDate != value) {
                    ReportPropertyChanging("OverridingHandbookSectionsDefinitionDate");
                    // PrepareHandbookSectionsDefinitionUpdate sets this back to null each time it
                    // stores a new handbook definition.
                    _OverridingHandbookSectionsDefinitionDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OverridingHandbookSectionsDefinitionDate");
                }
            }
        }
        private Nullable<System.DateTime> _OverridingHandbookSectionsDefinitionDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<System.DateTime> OverridingContractSectionsDefinitionDate {
            get {
                return _OverridingContractSectionsDefinitionDate;
            }
            set {
                if (_OverridingContractSectionsDefinitionDate != value) {
                    ReportPropertyChanging("OverridingContractSectionsDefinitionDate");
                    // Neither Prepare method in the Business partial touches this date; it changes
                    // only through direct assignment.
                    _OverridingContractSectionsDefinitionDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OverridingContractSectionsDefinitionDate");
                }
            }
        }
        private Nullable<System.DateTime> _OverridingContractSectionsDefinitionDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string PrivacyPolicySectionsDefinition {
            get {
                return _PrivacyPolicySectionsDefinition;
            }
            set {
                if (_PrivacyPolicySectionsDefinition != value) {
                    ReportPropertyChanging("PrivacyPolicySectionsDefinition");
                    // Refuses null; PreparePrivacyPolicySectionsDefinitionUpdate loads it and
                    // collects the Id of every PrivacyPolicySection element before storing the new
                    // XML.
                    _PrivacyPolicySectionsDefinition = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("PrivacyPolicySectionsDefinition");
                }
            }
        }
        private string _PrivacyPolicySectionsDefinition;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long MostRecentPrivacyPolicySectionId {
            get {
                // As with the handbook counterpart, the backing field is declared in the Business
                // partial with an initial value of -1.
                return _MostRecentPrivacyPolicySectionId;
            }
            set {
                if (_MostRecentPrivacyPolicySectionId != value) {
                    ReportPropertyChanging("MostRecentPrivacyPolicySectionId");
                    _MostRecentPrivacyPolicySectionId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MostRecentPrivacyPolicySectionId");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<System.DateTime> OverridingPrivacyPolicySectionsDefinitionDate {
            get {
                return _OverridingPrivacyPolicySectionsDefinitionDate;
            }
            set {
                if (_OverridingPrivacyPolicySectionsDefinitionDate != value) {
                    ReportPropertyChanging("OverridingPrivacyPolicySectionsDefinitionDate");
                    // PreparePrivacyPolicySectionsDefinitionUpdate sets this to null whenever it
                    // stores a new privacy-policy definition.
                    _OverridingPrivacyPolicySectionsDefinitionDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OverridingPrivacyPolicySectionsDefinitionDate");
                }
            }
        }
        private Nullable<System.DateTime> _OverridingPrivacyPolicySectionsDefinitionDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string GdprManager {
            get {
                return _GdprManager;
            }
            set {
                if (_GdprManager != value) {
                    ReportPropertyChanging("GdprManager");
                    // GdprManager and GdprContact are both nullable free-text columns.
                    _GdprManager = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("GdprManager");
                }
            }
        }
        private string _GdprManager;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string GdprContact {
            get {
                return _GdprContact;
            }
            set {
                if (_GdprContact != value) {
                    ReportPropertyChanging("GdprContact");
                    // Nullable; stored as assigned.
                    _GdprContact = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("GdprContact");
                }
            }
        }
        private string _GdprContact;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool isRefreshPrivacyPolicy {
            get {
                return _isRefreshPrivacyPolicy;
            }
            set {
                if (_isRefreshPrivacyPolicy != value) {
                    ReportPropertyChanging("isRefreshPrivacyPolicy");
                    // Not nullable; a new Employer starts at false, the bool field default,
                    // because the constructor leaves it unset.
                    _isRefreshPrivacyPolicy = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("isRefreshPrivacyPolicy");
                }
            }
        }
        private bool _isRefreshPrivacyPolicy;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "CountryEmployer", "Country")]
        public Country Country {
            get {
                // Reads through the RelationshipManager rather than a field: the CountryEmployer
                // relationship's Country end returns the related Country, or null when none is set
                // or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Country>("BrightContractsModel.CountryEmployer", "Country").Value;
            }
            // Assigning writes to the same EntityReference, so the relationship changes here
            // rather than CountryId directly.
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Country>("BrightContractsModel.CountryEmployer", "Country").Value = value;
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Country> CountryReference {
            get {
                // Returns the EntityReference itself, so callers can load or inspect the
                // relationship without going through Value.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Country>("BrightContractsModel.CountryEmployer", "Country");
            }
            set {
                // A null assignment is ignored and the existing reference stays in place; a
                // non-null one is passed to InitializeRelatedReference.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Country>("BrightContractsModel.CountryEmployer", "Country", value);
                }
            }
        }

        EntityState IEntity.EntityState {
            // Explicit implementation: code holding an IEntity sees the same state EntityObject
            // tracks, while the class's own EntityState member is left as it is.
            get { return base.EntityState; }
        }
    }
}
