/*
 * Maps one employer record onto an Entity Framework EntityObject of model type Employer in the
 * BrightContracts namespace. It holds scalar properties for identity, template choice, contact
 * details, logo, email templates, section-definition XML and data-protection contacts, plus a
 * navigation collection of JlcAgreement entities. Every mapped scalar setter works the same way:
 * it compares against the backing field and, only on a difference, calls ReportPropertyChanging,
 * stores the value through StructuralObject.SetValidValue and calls ReportPropertyChanged, so the
 * change tracker records each real edit. The constructor seeds a version number, a fresh
 * identifier string and a template id of -1. Helper methods build a delimited name-and-address
 * string and run a two-step update of the handbook and privacy-policy section XML: Prepare records
 * the Id attributes of the stored sections before swapping in new XML, other code in the assembly
 * reads that list, and Finish drops it.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Xml;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightContracts.Data {
    
    
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightContracts", Name="Employer")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class Employer : global::System.Data.Objects.DataClasses.EntityObject, IEntityWithId, IEntity {
        #region Factory Method
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// Backing field for the entity key, marked EntityKeyProperty=true in the attribute below.
        /// Entity Framework uses this value to identify the row, and it does not allow the key of
        /// an entity it already tracks to be changed, so assign it only on new or detached
        /// instances.
        /// </summary>
        private int _Id;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id
		{
            get
			{
                return _Id;
            }
            set
			{
                // Equality guard shared by every scalar setter. ReportPropertyChanged marks the
                // property as modified even when the value is the same, so without this check,
                // assigning an unchanged value would still put the entity into the Modified state
                // and include the column in the next update.
                if (_Id != value)
				{
                    // The order Changing, assign, Changed is required. The tracker reads the
                    // property's current value on the Changing call and compares on the Changed
                    // call, so moving the assignment before ReportPropertyChanging would lose the
                    // original value.
                    ReportPropertyChanging("Id");
                    // For non-nullable value types, SetValidValue returns the value unchanged. The
                    // call is kept so that every mapped property goes through the same
                    // StructuralObject entry point.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        
        /// <summary>
        /// Non-nullable integer. The constructor sets it to 31 on every new instance. When the
        /// entity is loaded from the store, the stored value replaces that default.
        /// </summary>
        private int _DatabaseVersion;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int DatabaseVersion
		{
            get
			{
                return _DatabaseVersion;
            }
            set
			{
                if (_DatabaseVersion != value)
				{
                    ReportPropertyChanging("DatabaseVersion");
                    _DatabaseVersion = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DatabaseVersion");
                }
            }
        }
        
        /// <summary>
        /// Non-nullable string named Guid. Inside this class the bare name Guid refers to this
        /// property, not to the System.Guid type, which is why the constructor has to write
        /// System.Guid.NewGuid() in full.
        /// </summary>
        private string _Guid;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Guid
		{
            get
			{
                return _Guid;
            }
            set
			{
                if (_Guid != value)
				{
                    ReportPropertyChanging("Guid");
                    // Passing false as the isNullable argument makes SetValidValue throw a
                    // ConstraintException when value is null. Assigning null here therefore fails,
                    // but only after ReportPropertyChanging has already been raised.
                    _Guid = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Guid");
                }
            }
        }
        
        /// <summary>
        /// Non-nullable integer that the constructor sets to -1, so a new employer starts with a
        /// value different from the int default of 0.
        /// </summary>
        private int _TemplateId;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int TemplateId
		{
            get
			{
                return _TemplateId;
            }
            set
			{
                if (_TemplateId != value)
				{
                    ReportPropertyChanging("TemplateId");
                    _TemplateId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TemplateId");
                }
            }
        }
        
        /// <summary>
        /// Nullable string column. Its setter passes true to SetValidValue, so null is accepted and
        /// stored as is, and the same holds for every property marked IsNullable=true.
        /// </summary>
        private string _TemplateName;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TemplateName
		{
            get
			{
                return _TemplateName;
            }
            set
			{
                if (_TemplateName != value)
				{
                    ReportPropertyChanging("TemplateName");
                    // Null and empty string are different values to the guard above. Changing null
                    // to "" or "" to null still reports a change and marks the column as modified.
                    _TemplateName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TemplateName");
                }
            }
        }
        
        /// <summary>
        /// Nullable string with the same guarded setter pattern. No helper in this class reads or
        /// writes it.
        /// </summary>
        private string _TemplateDescription;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TemplateDescription
		{
            get
			{
                return _TemplateDescription;
            }
            set
			{
                if (_TemplateDescription != value)
				{
                    ReportPropertyChanging("TemplateDescription");
                    _TemplateDescription = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TemplateDescription");
                }
            }
        }
        
        /// <summary>
        /// Nullable string stored without any processing. It is only read or written through its
        /// accessors.
        /// </summary>
        private string _TemplateLiveControlReference;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TemplateLiveControlReference
		{
            get
			{
                return _TemplateLiveControlReference;
            }
            set
			{
                if (_TemplateLiveControlReference != value)
				{
                    ReportPropertyChanging("TemplateLiveControlReference");
                    _TemplateLiveControlReference = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TemplateLiveControlReference");
                }
            }
        }
        
        /// <summary>
        /// Nullable string, stored exactly as assigned. No URL format is checked here.
        /// </summary>
        private string _TemplateImageUrl;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TemplateImageUrl
		{
            get
			{
                return _TemplateImageUrl;
            }
            set
			{
                if (_TemplateImageUrl != value)
				{
                    ReportPropertyChanging("TemplateImageUrl");
                    _TemplateImageUrl = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TemplateImageUrl");
                }
            }
        }
        
        /// <summary>
        /// Nullable string with the standard setter. The value is kept and handed out exactly as
        /// assigned; no transformation happens in this class.
        /// </summary>
        private string _Password;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Password
		{
            get
			{
                return _Password;
            }
            set
			{
                if (_Password != value)
				{
                    ReportPropertyChanging("Password");
                    _Password = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Password");
                }
            }
        }
        
        /// <summary>
        /// Non-nullable: assigning null throws a ConstraintException from SetValidValue.
        /// GetNameAndAddress uses this value as the first field when isNameIncluded is true.
        /// </summary>
        private string _Name;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }
        
        private string _TradeName;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TradeName
		{
            get
			{
                return _TradeName;
            }
            set
			{
                if (_TradeName != value)
				{
                    ReportPropertyChanging("TradeName");
                    _TradeName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TradeName");
                }
            }
        }
        
        /// <summary>
        /// Non-nullable in the mapping, so null is rejected, but an empty string is allowed.
        /// GetNameAndAddress therefore still checks for empty before using it.
        /// </summary>
        private string _AddressLine1;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressLine1
		{
            get
			{
                return _AddressLine1;
            }
            set
			{
                if (_AddressLine1 != value)
				{
                    ReportPropertyChanging("AddressLine1");
                    _AddressLine1 = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("AddressLine1");
                }
            }
        }
        
        /// <summary>
        /// Same rules as AddressLine1: null is refused by the setter, an empty string is stored,
        /// and GetNameAndAddress leaves an empty value out.
        /// </summary>
        private string _AddressLine2;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressLine2
		{
            get
			{
                return _AddressLine2;
            }
            set
			{
                if (_AddressLine2 != value)
				{
                    ReportPropertyChanging("AddressLine2");
                    _AddressLine2 = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("AddressLine2");
                }
            }
        }
        
        /// <summary>
        /// Nullable address line. Null and empty values are both skipped by GetNameAndAddress.
        /// </summary>
        private string _AddressLine3;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressLine3
		{
            get
			{
                return _AddressLine3;
            }
            set
			{
                if (_AddressLine3 != value)
				{
                    ReportPropertyChanging("AddressLine3");
                    _AddressLine3 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine3");
                }
            }
        }
        
        /// <summary>
        /// Last nullable address line. GetNameAndAddress adds it last when it is not null or empty.
        /// </summary>
        private string _AddressLine4;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AddressLine4
		{
            get
			{
                return _AddressLine4;
            }
            set
			{
                if (_AddressLine4 != value)
				{
                    ReportPropertyChanging("AddressLine4");
                    _AddressLine4 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine4");
                }
            }
        }
        
        /// <summary>
        /// Binary image data, nullable. Unlike the other properties, the getter goes through
        /// StructuralObject.GetValidValue instead of returning the field directly.
        /// </summary>
        private byte[] _Logo;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Logo
		{
            get
			{
                return StructuralObject.GetValidValue(_Logo);
            }
            set
			{
                // Arrays compared with != would only compare references. BinaryEquals compares
                // contents, so assigning a new array with the same bytes, for example {1,2,3} over
                // {1,2,3}, reports no change.
                if (!StructuralObject.BinaryEquals(_Logo, value))
				{
                    ReportPropertyChanging("Logo");
                    _Logo = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Logo");
                }
            }
        }
        
        /// <summary>
        /// Nullable integer. Neither the width nor the height is checked against the Logo bytes
        /// anywhere in this class.
        /// </summary>
        private Nullable<int> _LogoWidth;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> LogoWidth
		{
            get
			{
                return _LogoWidth;
            }
            set
			{
                // The != operator is lifted for Nullable<int>: null != null is false, null != 5 is
                // true and 5 != 5 is false. Clearing an already-null width therefore reports
                // nothing.
                if (_LogoWidth != value)
				{
                    ReportPropertyChanging("LogoWidth");
                    _LogoWidth = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LogoWidth");
                }
            }
        }
        
        /// <summary>
        /// Nullable integer with the same lifted-comparison setter as LogoWidth.
        /// </summary>
        private Nullable<int> _LogoHeight;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> LogoHeight
		{
            get
			{
                return _LogoHeight;
            }
            set
			{
                if (_LogoHeight != value)
				{
                    ReportPropertyChanging("LogoHeight");
                    _LogoHeight = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LogoHeight");
                }
            }
        }
        
        /// <summary>
        /// Nullable string stored exactly as assigned. It is not checked against the content of
        /// Logo.
        /// </summary>
        private string _LogoMimeType;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LogoMimeType
		{
            get
			{
                return _LogoMimeType;
            }
            set
			{
                if (_LogoMimeType != value)
				{
                    ReportPropertyChanging("LogoMimeType");
                    _LogoMimeType = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("LogoMimeType");
                }
            }
        }
        
        /// <summary>
        /// Nullable contact string. This and the following phone, fax and email properties all use
        /// the same guarded setter that accepts null.
        /// </summary>
        private string _Landline1;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Landline1
		{
            get
			{
                return _Landline1;
            }
            set
			{
                if (_Landline1 != value)
				{
                    ReportPropertyChanging("Landline1");
                    _Landline1 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Landline1");
                }
            }
        }
        
        /// <summary>
        /// Second nullable landline string with the standard setter.
        /// </summary>
        private string _Landline2;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Landline2
		{
            get
			{
                return _Landline2;
            }
            set
			{
                if (_Landline2 != value)
				{
                    ReportPropertyChanging("Landline2");
                    _Landline2 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Landline2");
                }
            }
        }
        
        /// <summary>
        /// Nullable string with the standard setter. No format is checked here.
        /// </summary>
        private string _Mobile;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Mobile
		{
            get
			{
                return _Mobile;
            }
            set
			{
                if (_Mobile != value)
				{
                    ReportPropertyChanging("Mobile");
                    _Mobile = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Mobile");
                }
            }
        }
        
        /// <summary>
        /// Nullable string with the standard setter.
        /// </summary>
        private string _Fax;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Fax
		{
            get
			{
                return _Fax;
            }
            set
			{
                if (_Fax != value)
				{
                    ReportPropertyChanging("Fax");
                    _Fax = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Fax");
                }
            }
        }
        
        /// <summary>
        /// Nullable string. No address format is checked in this class.
        /// </summary>
        private string _Email;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Email
		{
            get
			{
                return _Email;
            }
            set
			{
                if (_Email != value)
				{
                    ReportPropertyChanging("Email");
                    _Email = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Email");
                }
            }
        }
        
        /// <summary>
        /// First of four nullable handbook email fields: reply-to, cc, subject and body. All of
        /// them are stored exactly as assigned.
        /// </summary>
        private string _HandbookEmailReplyTo;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string HandbookEmailReplyTo
		{
            get
			{
                return _HandbookEmailReplyTo;
            }
            set
			{
                if (_HandbookEmailReplyTo != value)
				{
                    ReportPropertyChanging("HandbookEmailReplyTo");
                    _HandbookEmailReplyTo = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HandbookEmailReplyTo");
                }
            }
        }
        
        /// <summary>
        /// Nullable string. Multiple addresses, if present, are not split or checked here.
        /// </summary>
        private string _HandbookEmailCc;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string HandbookEmailCc
		{
            get
			{
                return _HandbookEmailCc;
            }
            set
			{
                if (_HandbookEmailCc != value)
				{
                    ReportPropertyChanging("HandbookEmailCc");
                    _HandbookEmailCc = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HandbookEmailCc");
                }
            }
        }
        
        /// <summary>
        /// Nullable string with the standard setter.
        /// </summary>
        private string _HandbookEmailSubject;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string HandbookEmailSubject
		{
            get
			{
                return _HandbookEmailSubject;
            }
            set
			{
                if (_HandbookEmailSubject != value)
				{
                    ReportPropertyChanging("HandbookEmailSubject");
                    _HandbookEmailSubject = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HandbookEmailSubject");
                }
            }
        }
        
        /// <summary>
        /// Nullable string. It may be long, and its length is limited only by the store column.
        /// </summary>
        private string _HandbookEmailBody;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string HandbookEmailBody
		{
            get
			{
                return _HandbookEmailBody;
            }
            set
			{
                if (_HandbookEmailBody != value)
				{
                    ReportPropertyChanging("HandbookEmailBody");
                    _HandbookEmailBody = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HandbookEmailBody");
                }
            }
        }
        
        /// <summary>
        /// First of four nullable contract email fields, matching the handbook set above.
        /// </summary>
        private string _ContractEmailReplyTo;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ContractEmailReplyTo
		{
            get
			{
                return _ContractEmailReplyTo;
            }
            set
			{
                if (_ContractEmailReplyTo != value)
				{
                    ReportPropertyChanging("ContractEmailReplyTo");
                    _ContractEmailReplyTo = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ContractEmailReplyTo");
                }
            }
        }
        
        /// <summary>
        /// Nullable string with the standard setter.
        /// </summary>
        private string _ContractEmailCc;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ContractEmailCc
		{
            get
			{
                return _ContractEmailCc;
            }
            set
			{
                if (_ContractEmailCc != value)
				{
                    ReportPropertyChanging("ContractEmailCc");
                    _ContractEmailCc = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ContractEmailCc");
                }
            }
        }
        
        /// <summary>
        /// Nullable string with the standard setter.
        /// </summary>
        private string _ContractEmailSubject;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ContractEmailSubject
		{
            get
			{
                return _ContractEmailSubject;
            }
            set
			{
                if (_ContractEmailSubject != value)
				{
                    ReportPropertyChanging("ContractEmailSubject");
                    _ContractEmailSubject = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ContractEmailSubject");
                }
            }
        }
        
        /// <summary>
        /// Nullable string with the standard setter.
        /// </summary>
        private string _ContractEmailBody;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ContractEmailBody
		{
            get
			{
                return _ContractEmailBody;
            }
            set
			{
                if (_ContractEmailBody != value)
				{
                    ReportPropertyChanging("ContractEmailBody");
                    _ContractEmailBody = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ContractEmailBody");
                }
            }
        }

        /// <summary>
        /// The field initializer sets -1 directly, without going through the setter, so no change
        /// is reported on construction. A loaded entity has this replaced by its stored value.
        /// </summary>
        private int _MostRecentHandbookSectionId = -1;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int MostRecentHandbookSectionId
		{
            get
			{
                return _MostRecentHandbookSectionId;
            }
            set
			{
                if (_MostRecentHandbookSectionId != value)
				{
                    ReportPropertyChanging("MostRecentHandbookSectionId");
                    _MostRecentHandbookSectionId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MostRecentHandbookSectionId");
                }
            }
        }

        /// <summary>
        /// Starts at -1 through the field initializer, like MostRecentHandbookSectionId, with no
        /// change notification.
        /// </summary>
        private int _MostRecentPrivacyPolicySectionId = -1;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int MostRecentPrivacyPolicySectionId
		{
            get
			{
                return _MostRecentPrivacyPolicySectionId;
            }
            set
			{
                if (_MostRecentPrivacyPolicySectionId != value)
				{
                    ReportPropertyChanging("MostRecentPrivacyPolicySectionId");
                    _MostRecentPrivacyPolicySectionId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MostRecentPrivacyPolicySectionId");
                }
            }
        }
        
        /// <summary>
        /// Non-nullable string holding XML. PrepareHandbookSectionsDefinitionUpdate parses it with
        /// LoadXml, so it must hold well-formed XML before that call. The constructor never sets
        /// it, so a fresh instance has to get a value first.
        /// </summary>
        private string _HandbookSectionsDefinition;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string HandbookSectionsDefinition
		{
            get
			{
                return _HandbookSectionsDefinition;
            }
            set
			{
                if (_HandbookSectionsDefinition != value)
				{
                    ReportPropertyChanging("HandbookSectionsDefinition");
                    _HandbookSectionsDefinition = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("HandbookSectionsDefinition");
                }
            }
        }
        
        /// <summary>
        /// Nullable date. PrepareHandbookSectionsDefinitionUpdate sets it back to null whenever new
        /// handbook XML is applied.
        /// </summary>
        private Nullable<global::System.DateTime> _OverridingHandbookSectionsDefinitionDate;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> OverridingHandbookSectionsDefinitionDate
		{
            get
			{
                return _OverridingHandbookSectionsDefinitionDate;
            }
            set
			{
                if (_OverridingHandbookSectionsDefinitionDate != value)
				{
                    ReportPropertyChanging("OverridingHandbookSectionsDefinitionDate");
                    _OverridingHandbookSectionsDefinitionDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OverridingHandbookSectionsDefinitionDate");
                }
            }
        }
        
        /// <summary>
        /// Non-nullable XML string that PreparePrivacyPolicySectionsDefinitionUpdate parses before
        /// replacing it. It must be well-formed, and, like the handbook definition, it is not set
        /// by the constructor.
        /// </summary>
        private string _PrivacyPolicySectionsDefinition;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PrivacyPolicySectionsDefinition
		{
            get
			{
                return _PrivacyPolicySectionsDefinition;
            }
            set
			{
                if (_PrivacyPolicySectionsDefinition != value)
				{
                    ReportPropertyChanging("PrivacyPolicySectionsDefinition");
                    _PrivacyPolicySectionsDefinition = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("PrivacyPolicySectionsDefinition");
                }
            }
        }
        
        /// <summary>
        /// Nullable date. No method in this class reads or clears it; only its accessors touch it.
        /// </summary>
        private Nullable<global::System.DateTime> _OverridingContractSectionsDefinitionDate;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> OverridingContractSectionsDefinitionDate
		{
            get
			{
                return _OverridingContractSectionsDefinitionDate;
            }
            set
			{
                if (_OverridingContractSectionsDefinitionDate != value)
				{
                    ReportPropertyChanging("OverridingContractSectionsDefinitionDate");
                    _OverridingContractSectionsDefinitionDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OverridingContractSectionsDefinitionDate");
                }
            }
        }
        
        /// <summary>
        /// Non-nullable flag. It defaults to false and is not set by the constructor.
        /// </summary>
        private bool _IsUpdateJlcAgreements;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsUpdateJlcAgreements
		{
            get
			{
                return _IsUpdateJlcAgreements;
            }
            set
			{
                if (_IsUpdateJlcAgreements != value)
				{
                    ReportPropertyChanging("IsUpdateJlcAgreements");
                    _IsUpdateJlcAgreements = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUpdateJlcAgreements");
                }
            }
        }
        
        /// <summary>
        /// Nullable string. This and the following data-protection contact and address lines all
        /// use the standard null-accepting setter.
        /// </summary>
        private string _GdprManager;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string GdprManager
		{
            get
			{
                return _GdprManager;
            }
            set
			{
                if (_GdprManager != value)
				{
                    ReportPropertyChanging("GdprManager");
                    _GdprManager = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("GdprManager");
                }
            }
        }
        
        /// <summary>
        /// Nullable string with the standard setter.
        /// </summary>
        private string _GdprContact;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string GdprContact
		{
            get
			{
                return _GdprContact;
            }
            set
			{
                if (_GdprContact != value)
				{
                    ReportPropertyChanging("GdprContact");
                    _GdprContact = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("GdprContact");
                }
            }
        }
        
        /// <summary>
        /// Nullable address line. Unlike the employer address, none of these four lines is used by
        /// GetNameAndAddress.
        /// </summary>
        private string _GdprAddressLine1;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string GdprAddressLine1
		{
            get
			{
                return _GdprAddressLine1;
            }
            set
			{
                if (_GdprAddressLine1 != value)
				{
                    ReportPropertyChanging("GdprAddressLine1");
                    _GdprAddressLine1 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("GdprAddressLine1");
                }
            }
        }
        
        /// <summary>
        /// Nullable address line with the standard setter.
        /// </summary>
        private string _GdprAddressLine2;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string GdprAddressLine2
		{
            get
			{
                return _GdprAddressLine2;
            }
            set
			{
                if (_GdprAddressLine2 != value)
				{
                    ReportPropertyChanging("GdprAddressLine2");
                    _GdprAddressLine2 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("GdprAddressLine2");
                }
            }
        }
        
        /// <summary>
        /// Nullable address line with the standard setter.
        /// </summary>
        private string _GdprAddressLine3;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string GdprAddressLine3
		{
            get
			{
                return _GdprAddressLine3;
            }
            set
			{
                if (_GdprAddressLine3 != value)
				{
                    ReportPropertyChanging("GdprAddressLine3");
                    _GdprAddressLine3 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("GdprAddressLine3");
                }
            }
        }
        
        /// <summary>
        /// Nullable address line with the standard setter.
        /// </summary>
        private string _GdprAddressLine4;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string GdprAddressLine4
		{
            get
			{
                return _GdprAddressLine4;
            }
            set
			{
                if (_GdprAddressLine4 != value)
				{
                    ReportPropertyChanging("GdprAddressLine4");
                    _GdprAddressLine4 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("GdprAddressLine4");
                }
            }
        }
        
        /// <summary>
        /// Non-nullable flag. It defaults to false and is not changed by any helper here.
        /// </summary>
        private bool _IsUsingOrganisation;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsUsingOrganisation
		{
            get
			{
                return _IsUsingOrganisation;
            }
            set
			{
                if (_IsUsingOrganisation != value)
				{
                    ReportPropertyChanging("IsUsingOrganisation");
                    _IsUsingOrganisation = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUsingOrganisation");
                }
            }
        }
        #endregion
        #region Navigation Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightContracts", "EmployerJlcAgreement", "JlcAgreement")]
        public global::System.Data.Objects.DataClasses.EntityCollection<JlcAgreement> JlcAgreements
		{
            get
			{
                // The relationship manager returns the collection for the relationship
                // "BrightContracts.EmployerJlcAgreement" at the role "JlcAgreement". Both strings
                // must match the model exactly, or the lookup fails at run time.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<JlcAgreement>("BrightContracts.EmployerJlcAgreement", "JlcAgreement");
            }
            set
			{
				// A null assignment is ignored and leaves the current collection in place. A
				// non-null collection is handed to InitializeRelatedCollection, which is how
				// serializers can attach a collection they rebuilt.
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<JlcAgreement>("BrightContracts.EmployerJlcAgreement", "JlcAgreement", value);
				}
            }
        }

        #endregion
        #region Non-Edm bound properties
        /// <summary>
        /// Plain auto-property with no EdmScalarProperty attribute. It is not part of the mapped
        /// model, does not raise change notifications and is not loaded or saved by Entity
        /// Framework through this class.
        /// </summary>
        public string TemplateContractSectionsDefinition { get; set; }
        #endregion
        #region Employer constructor
            /// <summary>
            /// The constructor runs for every instance, including those Entity Framework creates
            /// when loading rows. In that case the seeded values are replaced by the stored ones.
            /// </summary>
            public Employer()
            {
                // Goes through the setter, so a change is reported: the field starts at 0 and 31
                // differs from it.
                DatabaseVersion = 31;
                // The "N" format gives 32 hexadecimal digits with no hyphens or braces, and a new
                // value is made on every construction.
                Guid = System.Guid.NewGuid().ToString("N");
                // Set through the setter. Because -1 differs from the default 0, a change
                // notification is raised.
                TemplateId = -1;
            }
        #endregion
        #region Wizard helper methods
            /// <summary>
            /// Builds the text from the name, if requested, followed by each non-empty address
            /// line, each passed through StringUtilities.ToXmlString and preceded by
            /// fieldDelimiter. With delimiter ", ", Name "N", lines "A", "", "C", "D" and
            /// isNameIncluded true, the result is "N, A, C, D". With isNameIncluded false, it is ",
            /// A, C, D", which starts with the delimiter.
            /// </summary>
            public string GetNameAndAddress(string fieldDelimiter, bool isNameIncluded)
            {
                // When the name is left out, the result starts as an empty string. If every
                // address line is also empty, the method returns "".
                string nameAndAddress = isNameIncluded ? StringUtilities.ToXmlString(Name) : string.Empty;
                // IsNullOrEmpty skips both null and "" lines completely, so an empty line adds no
                // extra delimiter. Whitespace-only lines are not skipped.
                if(!string.IsNullOrEmpty(AddressLine1))
                {
                    nameAndAddress += fieldDelimiter + StringUtilities.ToXmlString(AddressLine1);
                }
                if(!string.IsNullOrEmpty(AddressLine2))
                {
                    nameAndAddress += fieldDelimiter + StringUtilities.ToXmlString(AddressLine2);
                }
                if(!string.IsNullOrEmpty(AddressLine3))
                {
                    nameAndAddress += fieldDelimiter + StringUtilities.ToXmlString(AddressLine3);
                }
                if(!string.IsNullOrEmpty(AddressLine4))
                {
                    nameAndAddress += fieldDelimiter + StringUtilities.ToXmlString(AddressLine4);
                }
                // Returns a newly built string. No property of the entity is changed.
                return nameAndAddress;
            }
            
            /// <summary>
            /// Null until PrepareHandbookSectionsDefinitionUpdate fills it, and null again after
            /// FinishHandbookSectionsDefinitionUpdate. The private setter means only these two
            /// methods can change it; other code in the assembly reads it between the two calls.
            /// </summary>
            internal List<int> PreviousHandbookAdminIds { get; private set; }
            
            /// <summary>
            /// The first step of a handbook XML replacement. It records the Id of every section in
            /// the stored XML, installs the new XML and clears the override date. Callers use
            /// PreviousHandbookAdminIds next and then call FinishHandbookSectionsDefinitionUpdate.
            /// </summary>
            public void PrepareHandbookSectionsDefinitionUpdate(string xml)
            {
                XmlDocument hsdDoc = new XmlDocument();
                // With no resolver, the document loads no external resources, such as DTDs or
                // external entities, while parsing.
                hsdDoc.XmlResolver = null;
                // The stored definition has to be parsed before it is replaced further down.
                // Swapping the two steps would capture the Ids of the new XML instead of the old
                // ones.
                hsdDoc.LoadXml(HandbookSectionsDefinition);
                // A new list is created on each call, so Ids from an earlier, unfinished update
                // are thrown away rather than added to.
                PreviousHandbookAdminIds = new List<int>();
                // The query finds HandbookSection elements at any depth that carry an Id
                // attribute, in document order. For <S><HandbookSection
                // Id="4"/><HandbookSection/><G><HandbookSection Id="9"/></G></S>, it returns the 4
                // and 9 elements. Duplicate Ids are all kept.
                foreach(XmlElement hsdElement in hsdDoc.SelectNodes("//HandbookSection[@Id]"))
                {
                    // int.Parse throws a FormatException for a non-numeric Id such as "x" or "".
                    // That leaves the list partly filled, while the definition and the date stay
                    // unchanged, because they are only assigned after the loop.
                    PreviousHandbookAdminIds.Add(int.Parse(hsdElement.GetAttribute("Id")));
                }
                // The new XML is not parsed here. Assigning null makes the setter throw a
                // ConstraintException, after the list of previous Ids has already been built.
                HandbookSectionsDefinition = xml;
                // Clearing the date only reports a change when it held a value; a date that is
                // already null is left alone by the setter guard.
                OverridingHandbookSectionsDefinitionDate = null;
            }
            
            /// <summary>
            /// Only drops the list of previous Ids; the XML is not touched. Calling it without an
            /// earlier Prepare call just sets an already-null property to null.
            /// </summary>
            public void FinishHandbookSectionsDefinitionUpdate()
            {
                PreviousHandbookAdminIds = null;
            }

            /// <summary>
            /// Privacy-policy version of PreviousHandbookAdminIds. It is filled by
            /// PreparePrivacyPolicySectionsDefinitionUpdate and cleared by
            /// FinishPrivacyPolicySectionsDefinitionUpdate.
            /// </summary>
            internal List<int> PreviousPrivacyPolicyAdminIds { get; private set; }

            /// <summary>
            /// Works like the handbook version: it parses the current privacy-policy XML, collects
            /// the Id of each PrivacyPolicySection and then stores the new XML. Unlike the handbook
            /// version, it does not clear any override date.
            /// </summary>
            public void PreparePrivacyPolicySectionsDefinitionUpdate(string xml)
            {
                XmlDocument hsdDoc = new XmlDocument();
                hsdDoc.XmlResolver = null;
                // Must run before the assignment below, so the Ids collected come from the old
                // definition. It needs that definition to be well-formed XML.
                hsdDoc.LoadXml(PrivacyPolicySectionsDefinition);
                PreviousPrivacyPolicyAdminIds = new List<int>();
                // Finds PrivacyPolicySection elements at any depth that carry an Id attribute;
                // sections without an Id are skipped. A non-numeric Id makes the next line throw a
                // FormatException before the XML is replaced.
                foreach(XmlElement hsdElement in hsdDoc.SelectNodes("//PrivacyPolicySection[@Id]"))
                {
                    PreviousPrivacyPolicyAdminIds.Add(int.Parse(hsdElement.GetAttribute("Id")));
                }
                // Stored without being parsed. A null value is rejected by the non-nullable
                // setter.
                PrivacyPolicySectionsDefinition = xml;
            }
            
            /// <summary>
            /// Sets the privacy-policy Id list back to null and leaves the stored XML as it is.
            /// </summary>
            public void FinishPrivacyPolicySectionsDefinitionUpdate()
            {
                PreviousPrivacyPolicyAdminIds = null;
            }
        #endregion
        #region IEntity members
        /// <summary>
        /// Explicit interface implementation that passes the value through to
        /// EntityObject.EntityState. It is visible only through an IEntity reference.
        /// </summary>
        EntityState IEntity.EntityState { get { return EntityState; } }
        #endregion
    }
    #endregion
    
}
#pragma warning restore 1591
