/*
 * Holds one employment contract as an Entity Framework entity and renders it as an XPS document.
 * It copies employer and employee details, holds the contract terms, and keeps derived values in
 * step with their inputs: the under-18 flag, whether a probationary period applies, the expiry
 * date, and the current, expiring and expired status. Setters report each change to the object
 * context. Once the entity is attached, they also run hooks that recompute the derived values;
 * UpdateDateOfExpiration feeds UpdateStatus, which then tells the related Employee. Rendering
 * first calls Populate, which rebuilds the data-defined sections from the chosen definition XML,
 * resolving {{if:...}} blocks and variable tags against this contract's or the employer's
 * properties by reflection. The worker then builds XAML from the settings, logo, sections and
 * signature lines on an STA thread and writes it through a paginator.
 */
#region Namespaces

using System;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Belvovan.UK.BrightContracts.Data;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Xml.Serialization;
using Belvovan.Utilities;
using Belvovan.Windows;
using System.IO;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;
using System.Threading;
using System.Windows.Media.Imaging;
using Belvovan.Windows.Documents;
using System.Xml;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Xps;

#endregion

namespace Belvovan.UK.BrightContracts.Data {
	/// <summary>
	/// Entity mapped to the Contract type of the conceptual model; it is serializable and shares
	/// references in data contracts. It also exposes its EntityState and object context through
	/// IEntity and IEntityWithContext.
	/// </summary>
	[EdmEntityTypeAttribute(NamespaceName="BrightContractsModel", Name="Contract")]
	[Serializable()]
	[DataContractAttribute(IsReference=true)]
	public class Contract : EntityObject, IEntity, IEntityWithContext
	{
		/// <summary>
		/// Width of the warning window in days: UpdateStatus marks a current contract as expiring
		/// once "now" falls within this many days before DateOfExpiration.
		/// </summary>
		public const int IsExpiringDays = 30;
		/// <summary>
		/// Grey placeholder text that AddSection writes in place of a section's content when
		/// rendering in trial mode.
		/// </summary>
		private const string TrialParagraph = "This contract has been produced in trial mode and so not all content is available. Please purchase and activate a Bright Contracts licence to remove this restriction and view or print the contract in its entirety.";
		
		#region EntityKey Primitive Property
		/// <summary>
		/// Entity key. Every mapped scalar below follows the same generated pattern: compare,
		/// report changing, store through SetValidValue, report changed, and for some properties
		/// call a hook.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[DataMemberAttribute()]
		public long Id
		{
			get
			{
				return _Id;
			}
			set
			{
				// Assigning the same value returns here, so it raises no change notifications and
				// never marks the entity modified.
				if (_Id != value)
				{
					// The changing/changed pair lets the object context record the original value
					// before the field is overwritten; the order matters for change tracking.
					ReportPropertyChanging("Id");
					// For value types SetValidValue only passes the value through. It is kept so
					// that every setter has the same shape.
					_Id = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Id");
				}
			}
		}
		private long _Id;
		#endregion
		
		#region Primitive Properties
		/// <summary>
		/// Key of the ContractSectionsDefinition whose XML Populate expands. The constructor sets
		/// it to the newest definition by Date, and later definitions do not change it.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public long ContractSectionsDefinitionId
		{
			get
			{
				return _ContractSectionsDefinitionId;
			}
			set
			{
				if (_ContractSectionsDefinitionId != value)
				{
					ReportPropertyChanging("ContractSectionsDefinitionId");
					_ContractSectionsDefinitionId = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("ContractSectionsDefinitionId");
				}
			}
		}
		private long _ContractSectionsDefinitionId;
		
		/// <summary>
		/// Employer details are copied into the contract when it is created, so the stored contract
		/// keeps these values if the employer record changes later.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string EmployerName
		{
			get
			{
				return _EmployerName;
			}
			set
			{
				if (_EmployerName != value)
				{
					ReportPropertyChanging("EmployerName");
					// With false, Entity Framework's SetValidValue throws on null, matching
					// IsNullable=false in the mapping; this applies to every string setter passed
					// false.
					_EmployerName = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("EmployerName");
				}
			}
		}
		private string _EmployerName;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string EmployerTradeName
		{
			get
			{
				return _EmployerTradeName;
			}
			set
			{
				if (_EmployerTradeName != value)
				{
					ReportPropertyChanging("EmployerTradeName");
					// Passing true lets null through for columns mapped as nullable.
					_EmployerTradeName = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("EmployerTradeName");
				}
			}
		}
		private string _EmployerTradeName;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string EmployerAddressLine1
		{
			get
			{
				return _EmployerAddressLine1;
			}
			set
			{
				if (_EmployerAddressLine1 != value)
				{
					ReportPropertyChanging("EmployerAddressLine1");
					_EmployerAddressLine1 = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("EmployerAddressLine1");
				}
			}
		}
		private string _EmployerAddressLine1;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string EmployerAddressLine2
		{
			get
			{
				return _EmployerAddressLine2;
			}
			set
			{
				if (_EmployerAddressLine2 != value)
				{
					ReportPropertyChanging("EmployerAddressLine2");
					_EmployerAddressLine2 = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("EmployerAddressLine2");
				}
			}
		}
		private string _EmployerAddressLine2;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string EmployerAddressLine3
		{
			get
			{
				return _EmployerAddressLine3;
			}
			set
			{
				if (_EmployerAddressLine3 != value)
				{
					ReportPropertyChanging("EmployerAddressLine3");
					_EmployerAddressLine3 = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("EmployerAddressLine3");
				}
			}
		}
		private string _EmployerAddressLine3;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string EmployerAddressLine4
		{
			get
			{
				return _EmployerAddressLine4;
			}
			set
			{
				if (_EmployerAddressLine4 != value)
				{
					ReportPropertyChanging("EmployerAddressLine4");
					_EmployerAddressLine4 = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("EmployerAddressLine4");
				}
			}
		}
		private string _EmployerAddressLine4;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string EmployerPostcode
		{
			get
			{
				return _EmployerPostcode;
			}
			set
			{
				if (_EmployerPostcode != value)
				{
					ReportPropertyChanging("EmployerPostcode");
					_EmployerPostcode = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("EmployerPostcode");
				}
			}
		}
		private string _EmployerPostcode;
		
		/// <summary>
		/// Key of the employer's country. It is tied to the EmployerCountry navigation, which uses
		/// its own relationship, separate from Country and WorkCountry.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<long> EmployerCountryId
		{
			get
			{
				return _EmployerCountryId;
			}
			set
			{
				if (_EmployerCountryId != value)
				{
					ReportPropertyChanging("EmployerCountryId");
					_EmployerCountryId = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("EmployerCountryId");
				}
			}
		}
		private Nullable<long> _EmployerCountryId;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string Title
		{
			get
			{
				return _Title;
			}
			set
			{
				if (_Title != value)
				{
					ReportPropertyChanging("Title");
					_Title = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("Title");
				}
			}
		}
		private string _Title;
		
		/// <summary>
		/// Stored, encoded form of the first name. The Name property decodes it on read and encodes
		/// into it on write, so code should normally use Name.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string EncryptedName
		{
			get
			{
				return _EncryptedName;
			}
			set
			{
				if (_EncryptedName != value)
				{
					ReportPropertyChanging("EncryptedName");
					_EncryptedName = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("EncryptedName");
					// The hook runs after ReportPropertyChanged so that listeners on Name see the
					// new stored value.
					OnEncryptedNameChanged();
				}
			}
		}
		private string _EncryptedName;
		/// <summary>
		/// Raises a change notification for the unmapped Name property, so bindings to Name refresh
		/// when the stored form changes.
		/// </summary>
		private void OnEncryptedNameChanged()
		{
			// While the entity is Detached, this hook and every similar one below returns at once,
			// so no notifications or derived-value updates happen.
			if (EntityState == EntityState.Detached)
			{
				return;
			}
			
			// Only the notification is raised here. The cached _name is cleared by the Name
			// setter, not by this hook.
			OnPropertyChanged("Name");
		}
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string EncryptedMiddleName
		{
			get
			{
				return _EncryptedMiddleName;
			}
			set
			{
				if (_EncryptedMiddleName != value)
				{
					ReportPropertyChanging("EncryptedMiddleName");
					_EncryptedMiddleName = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("EncryptedMiddleName");
					OnEncryptedMiddleNameChanged();
				}
			}
		}
		private string _EncryptedMiddleName;
		/// <summary>
		/// Same as OnEncryptedNameChanged, for MiddleName.
		/// </summary>
		private void OnEncryptedMiddleNameChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}
			
			OnPropertyChanged("MiddleName");
		}
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string EncryptedSurname
		{
			get
			{
				return _EncryptedSurname;
			}
			set
			{
				if (_EncryptedSurname != value)
				{
					ReportPropertyChanging("EncryptedSurname");
					_EncryptedSurname = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("EncryptedSurname");
					OnEncryptedSurnameChanged();
				}
			}
		}
		private string _EncryptedSurname;
		/// <summary>
		/// Same as OnEncryptedNameChanged, for Surname.
		/// </summary>
		private void OnEncryptedSurnameChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}
			
			OnPropertyChanged("Surname");
		}
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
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
					_AddressLine1 = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("AddressLine1");
				}
			}
		}
		private string _AddressLine1;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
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
					_AddressLine2 = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("AddressLine2");
				}
			}
		}
		private string _AddressLine2;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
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
		private string _AddressLine3;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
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
		private string _AddressLine4;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string Postcode
		{
			get
			{
				return _Postcode;
			}
			set
			{
				if (_Postcode != value)
				{
					ReportPropertyChanging("Postcode");
					_Postcode = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("Postcode");
				}
			}
		}
		private string _Postcode;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<long> CountryId
		{
			get
			{
				return _CountryId;
			}
			set
			{
				if (_CountryId != value)
				{
					ReportPropertyChanging("CountryId");
					_CountryId = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("CountryId");
				}
			}
		}
		private Nullable<long> _CountryId;
		
		/// <summary>
		/// Non-nullable foreign key for the Gender navigation. The constructor sets both the key
		/// and the navigation from the employee.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public long GenderId
		{
			get
			{
				return _GenderId;
			}
			set
			{
				if (_GenderId != value)
				{
					ReportPropertyChanging("GenderId");
					_GenderId = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("GenderId");
				}
			}
		}
		private long _GenderId;
		
		/// <summary>
		/// Input to UpdateIsUnder18; the age is measured at DateOfContract, not at today's date.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<global::System.DateTime> DateOfBirth
		{
			get
			{
				return _DateOfBirth;
			}
			set
			{
				if (_DateOfBirth != value)
				{
					ReportPropertyChanging("DateOfBirth");
					_DateOfBirth = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("DateOfBirth");
					OnDateOfBirthChanged();
				}
			}
		}
		private Nullable<global::System.DateTime> _DateOfBirth;
		/// <summary>
		/// Recomputes IsUnder18 when the birth date changes on an attached contract.
		/// </summary>
		private void OnDateOfBirthChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}

			UpdateIsUnder18();
		}
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<global::System.DateTime> CommencementDate
		{
			get
			{
				return _CommencementDate;
			}
			set
			{
				if (_CommencementDate != value)
				{
					ReportPropertyChanging("CommencementDate");
					_CommencementDate = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("CommencementDate");
					OnCommencementDateChanged();
				}
			}
		}
		private Nullable<global::System.DateTime> _CommencementDate;
		/// <summary>
		/// The commencement date is the starting point for the probation end date, so a change
		/// re-evaluates IsProbationaryPeriodApplicable.
		/// </summary>
		private void OnCommencementDateChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}

			UpdateIsProbationaryPeriodApplicable();
		}
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<global::System.DateTime> PreviousEmploymentDate
		{
			get
			{
				return _PreviousEmploymentDate;
			}
			set
			{
				if (_PreviousEmploymentDate != value)
				{
					ReportPropertyChanging("PreviousEmploymentDate");
					_PreviousEmploymentDate = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("PreviousEmploymentDate");
					OnPreviousEmploymentDateChanged();
				}
			}
		}
		private Nullable<global::System.DateTime> _PreviousEmploymentDate;
		/// <summary>
		/// PreviousEmploymentDate is used as the probation start only when CommencementDate is
		/// null, but any change to it still triggers a recompute.
		/// </summary>
		private void OnPreviousEmploymentDateChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}

			UpdateIsProbationaryPeriodApplicable();
		}
		
		/// <summary>
		/// Stored flag derived by UpdateIsProbationaryPeriodApplicable. When that method returns
		/// early, the flag keeps whatever value it had before.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsProbationaryPeriodApplicable
		{
			get
			{
				return _IsProbationaryPeriodApplicable;
			}
			set
			{
				if (_IsProbationaryPeriodApplicable != value)
				{
					ReportPropertyChanging("IsProbationaryPeriodApplicable");
					_IsProbationaryPeriodApplicable = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsProbationaryPeriodApplicable");
				}
			}
		}
		private bool _IsProbationaryPeriodApplicable;
		
		/// <summary>
		/// Length of probation in units of ProbationaryPeriodType. For months only the whole part
		/// counts; for weeks fractions count, as worked in UpdateIsProbationaryPeriodApplicable.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<decimal> ProbationaryPeriodLength
		{
			get
			{
				return _ProbationaryPeriodLength;
			}
			set
			{
				if (_ProbationaryPeriodLength != value)
				{
					ReportPropertyChanging("ProbationaryPeriodLength");
					_ProbationaryPeriodLength = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("ProbationaryPeriodLength");
					OnProbationaryPeriodLengthChanged();
				}
			}
		}
		private Nullable<decimal> _ProbationaryPeriodLength;
		private void OnProbationaryPeriodLengthChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}

			UpdateIsProbationaryPeriodApplicable();
		}
		
		/// <summary>
		/// Only "week(s)" and "month(s)", in any letter case, produce a probation calculation; any
		/// other text leaves IsProbationaryPeriodApplicable unchanged.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string ProbationaryPeriodType
		{
			get
			{
				return _ProbationaryPeriodType;
			}
			set
			{
				if (_ProbationaryPeriodType != value)
				{
					ReportPropertyChanging("ProbationaryPeriodType");
					_ProbationaryPeriodType = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("ProbationaryPeriodType");
					OnProbationaryPeriodTypeChanged();
				}
			}
		}
		private string _ProbationaryPeriodType;
		private void OnProbationaryPeriodTypeChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}

			UpdateIsProbationaryPeriodApplicable();
		}
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string JobType
		{
			get
			{
				return _JobType;
			}
			set
			{
				if (_JobType != value)
				{
					ReportPropertyChanging("JobType");
					_JobType = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("JobType");
				}
			}
		}
		private string _JobType;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string LineManager
		{
			get
			{
				return _LineManager;
			}
			set
			{
				if (_LineManager != value)
				{
					ReportPropertyChanging("LineManager");
					_LineManager = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("LineManager");
				}
			}
		}
		private string _LineManager;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string JobDescription
		{
			get
			{
				return _JobDescription;
			}
			set
			{
				if (_JobDescription != value)
				{
					ReportPropertyChanging("JobDescription");
					_JobDescription = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("JobDescription");
				}
			}
		}
		private string _JobDescription;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string PlaceOfWork
		{
			get
			{
				return _PlaceOfWork;
			}
			set
			{
				if (_PlaceOfWork != value)
				{
					ReportPropertyChanging("PlaceOfWork");
					_PlaceOfWork = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("PlaceOfWork");
				}
			}
		}
		private string _PlaceOfWork;
		
		/// <summary>
		/// When rendering, a WorkCountryId of 2 selects the first statute heading; any other value,
		/// including null, selects the second.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<long> WorkCountryId
		{
			get
			{
				return _WorkCountryId;
			}
			set
			{
				if (_WorkCountryId != value)
				{
					ReportPropertyChanging("WorkCountryId");
					_WorkCountryId = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("WorkCountryId");
				}
			}
		}
		private Nullable<long> _WorkCountryId;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsExpectedToWorkElsewhere
		{
			get
			{
				return _IsExpectedToWorkElsewhere;
			}
			set
			{
				if (_IsExpectedToWorkElsewhere != value)
				{
					ReportPropertyChanging("IsExpectedToWorkElsewhere");
					_IsExpectedToWorkElsewhere = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsExpectedToWorkElsewhere");
				}
			}
		}
		private bool _IsExpectedToWorkElsewhere;
		
		/// <summary>
		/// Used only for "Temporary" contracts. A null length counts as zero, so the expiry date
		/// then equals DateOfContract.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<decimal> ExpectedTemporaryDurationLength
		{
			get
			{
				return _ExpectedTemporaryDurationLength;
			}
			set
			{
				if (_ExpectedTemporaryDurationLength != value)
				{
					ReportPropertyChanging("ExpectedTemporaryDurationLength");
					_ExpectedTemporaryDurationLength = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("ExpectedTemporaryDurationLength");
					OnExpectedTemporaryDurationLengthChanged();
				}
			}
		}
		private Nullable<decimal> _ExpectedTemporaryDurationLength;
		private void OnExpectedTemporaryDurationLengthChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}

			UpdateDateOfExpiration();
		}
		
		/// <summary>
		/// Chooses how UpdateDateOfExpiration reads ExpectedTemporaryDurationLength: "day(s)",
		/// "week(s)", "month(s)" or "year(s)". Any other text gives no expiry date.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string ExpectedTemporaryDurationType
		{
			get
			{
				return _ExpectedTemporaryDurationType;
			}
			set
			{
				if (_ExpectedTemporaryDurationType != value)
				{
					ReportPropertyChanging("ExpectedTemporaryDurationType");
					_ExpectedTemporaryDurationType = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("ExpectedTemporaryDurationType");
					OnExpectedTemporaryDurationTypeChanged();
				}
			}
		}
		private string _ExpectedTemporaryDurationType;
		private void OnExpectedTemporaryDurationTypeChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}

			UpdateDateOfExpiration();
		}
		
		/// <summary>
		/// Used directly as the expiry date for both "Fixed Term" contract types; other contract
		/// types ignore it.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<global::System.DateTime> FixedTermExpirationDate
		{
			get
			{
				return _FixedTermExpirationDate;
			}
			set
			{
				if (_FixedTermExpirationDate != value)
				{
					ReportPropertyChanging("FixedTermExpirationDate");
					_FixedTermExpirationDate = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("FixedTermExpirationDate");
					OnFixedTermExpirationDateChanged();
				}
			}
		}
		private Nullable<global::System.DateTime> _FixedTermExpirationDate;
		private void OnFixedTermExpirationDateChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}

			UpdateDateOfExpiration();
		}
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string SpecificPurpose
		{
			get
			{
				return _SpecificPurpose;
			}
			set
			{
				if (_SpecificPurpose != value)
				{
					ReportPropertyChanging("SpecificPurpose");
					_SpecificPurpose = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("SpecificPurpose");
				}
			}
		}
		private string _SpecificPurpose;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string ShareArrangements
		{
			get
			{
				return _ShareArrangements;
			}
			set
			{
				if (_ShareArrangements != value)
				{
					ReportPropertyChanging("ShareArrangements");
					_ShareArrangements = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("ShareArrangements");
				}
			}
		}
		private string _ShareArrangements;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsEmployedOutsideOfState
		{
			get
			{
				return _IsEmployedOutsideOfState;
			}
			set
			{
				if (_IsEmployedOutsideOfState != value)
				{
					ReportPropertyChanging("IsEmployedOutsideOfState");
					_IsEmployedOutsideOfState = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsEmployedOutsideOfState");
				}
			}
		}
		private bool _IsEmployedOutsideOfState;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string EmployedOutsideOfStateFreeText
		{
			get
			{
				return _EmployedOutsideOfStateFreeText;
			}
			set
			{
				if (_EmployedOutsideOfStateFreeText != value)
				{
					ReportPropertyChanging("EmployedOutsideOfStateFreeText");
					_EmployedOutsideOfStateFreeText = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("EmployedOutsideOfStateFreeText");
				}
			}
		}
		private string _EmployedOutsideOfStateFreeText;
		
		/// <summary>
		/// Decimal, so templates can show fractional hours; in variable tags it is formatted with
		/// "#0.####", e.g. 37.5 becomes "37.5".
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public decimal NormalHoursPerWeek
		{
			get
			{
				return _NormalHoursPerWeek;
			}
			set
			{
				if (_NormalHoursPerWeek != value)
				{
					ReportPropertyChanging("NormalHoursPerWeek");
					_NormalHoursPerWeek = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("NormalHoursPerWeek");
				}
			}
		}
		private decimal _NormalHoursPerWeek;
		
		/// <summary>
		/// Free text rather than a time type; the constructor's default is "9:00", and it is
		/// inserted into templates exactly as stored.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string NormalDailyStartTime
		{
			get
			{
				return _NormalDailyStartTime;
			}
			set
			{
				if (_NormalDailyStartTime != value)
				{
					ReportPropertyChanging("NormalDailyStartTime");
					_NormalDailyStartTime = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("NormalDailyStartTime");
				}
			}
		}
		private string _NormalDailyStartTime;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string NormalDailyEndTime
		{
			get
			{
				return _NormalDailyEndTime;
			}
			set
			{
				if (_NormalDailyEndTime != value)
				{
					ReportPropertyChanging("NormalDailyEndTime");
					_NormalDailyEndTime = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("NormalDailyEndTime");
				}
			}
		}
		private string _NormalDailyEndTime;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string NormalWeeklyStartDay
		{
			get
			{
				return _NormalWeeklyStartDay;
			}
			set
			{
				if (_NormalWeeklyStartDay != value)
				{
					ReportPropertyChanging("NormalWeeklyStartDay");
					_NormalWeeklyStartDay = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("NormalWeeklyStartDay");
				}
			}
		}
		private string _NormalWeeklyStartDay;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string NormalWeeklyEndDay
		{
			get
			{
				return _NormalWeeklyEndDay;
			}
			set
			{
				if (_NormalWeeklyEndDay != value)
				{
					ReportPropertyChanging("NormalWeeklyEndDay");
					_NormalWeeklyEndDay = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("NormalWeeklyEndDay");
				}
			}
		}
		private string _NormalWeeklyEndDay;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string NormalWeeklyAdditionalDetails
		{
			get
			{
				return _NormalWeeklyAdditionalDetails;
			}
			set
			{
				if (_NormalWeeklyAdditionalDetails != value)
				{
					ReportPropertyChanging("NormalWeeklyAdditionalDetails");
					_NormalWeeklyAdditionalDetails = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("NormalWeeklyAdditionalDetails");
				}
			}
		}
		private string _NormalWeeklyAdditionalDetails;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsShiftWork
		{
			get
			{
				return _IsShiftWork;
			}
			set
			{
				if (_IsShiftWork != value)
				{
					ReportPropertyChanging("IsShiftWork");
					_IsShiftWork = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsShiftWork");
				}
			}
		}
		private bool _IsShiftWork;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string ShiftWorkFreeText
		{
			get
			{
				return _ShiftWorkFreeText;
			}
			set
			{
				if (_ShiftWorkFreeText != value)
				{
					ReportPropertyChanging("ShiftWorkFreeText");
					_ShiftWorkFreeText = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("ShiftWorkFreeText");
				}
			}
		}
		private string _ShiftWorkFreeText;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsCasualWork
		{
			get
			{
				return _IsCasualWork;
			}
			set
			{
				if (_IsCasualWork != value)
				{
					ReportPropertyChanging("IsCasualWork");
					_IsCasualWork = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsCasualWork");
				}
			}
		}
		private bool _IsCasualWork;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string CasualWorkFreeText
		{
			get
			{
				return _CasualWorkFreeText;
			}
			set
			{
				if (_CasualWorkFreeText != value)
				{
					ReportPropertyChanging("CasualWorkFreeText");
					_CasualWorkFreeText = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("CasualWorkFreeText");
				}
			}
		}
		private string _CasualWorkFreeText;
		
		/// <summary>
		/// Derived by UpdateIsUnder18 once the entity is attached; the constructor sets it directly
		/// from the employee's age.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsUnder18
		{
			get
			{
				return _IsUnder18;
			}
			set
			{
				if (_IsUnder18 != value)
				{
					ReportPropertyChanging("IsUnder18");
					_IsUnder18 = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsUnder18");
				}
			}
		}
		private bool _IsUnder18;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public decimal RestBreakLength
		{
			get
			{
				return _RestBreakLength;
			}
			set
			{
				if (_RestBreakLength != value)
				{
					ReportPropertyChanging("RestBreakLength");
					_RestBreakLength = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("RestBreakLength");
				}
			}
		}
		private decimal _RestBreakLength;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string RestBreakType
		{
			get
			{
				return _RestBreakType;
			}
			set
			{
				if (_RestBreakType != value)
				{
					ReportPropertyChanging("RestBreakType");
					_RestBreakType = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("RestBreakType");
				}
			}
		}
		private string _RestBreakType;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string RestBreakUnpaidOrPaid
		{
			get
			{
				return _RestBreakUnpaidOrPaid;
			}
			set
			{
				if (_RestBreakUnpaidOrPaid != value)
				{
					ReportPropertyChanging("RestBreakUnpaidOrPaid");
					_RestBreakUnpaidOrPaid = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("RestBreakUnpaidOrPaid");
				}
			}
		}
		private string _RestBreakUnpaidOrPaid;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string CompensatoryBreakDetails
		{
			get
			{
				return _CompensatoryBreakDetails;
			}
			set
			{
				if (_CompensatoryBreakDetails != value)
				{
					ReportPropertyChanging("CompensatoryBreakDetails");
					_CompensatoryBreakDetails = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("CompensatoryBreakDetails");
				}
			}
		}
		private string _CompensatoryBreakDetails;
		
		/// <summary>
		/// In template variables this is the only decimal given two fixed decimal places
		/// ("#0.00##"), so 12.5 is shown as "12.50".
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public decimal RateOfPay
		{
			get
			{
				return _RateOfPay;
			}
			set
			{
				if (_RateOfPay != value)
				{
					ReportPropertyChanging("RateOfPay");
					_RateOfPay = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("RateOfPay");
				}
			}
		}
		private decimal _RateOfPay;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string RateOfPayPeriod
		{
			get
			{
				return _RateOfPayPeriod;
			}
			set
			{
				if (_RateOfPayPeriod != value)
				{
					ReportPropertyChanging("RateOfPayPeriod");
					_RateOfPayPeriod = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("RateOfPayPeriod");
				}
			}
		}
		private string _RateOfPayPeriod;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string PayPeriod
		{
			get
			{
				return _PayPeriod;
			}
			set
			{
				if (_PayPeriod != value)
				{
					ReportPropertyChanging("PayPeriod");
					_PayPeriod = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("PayPeriod");
				}
			}
		}
		private string _PayPeriod;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string PayMethod
		{
			get
			{
				return _PayMethod;
			}
			set
			{
				if (_PayMethod != value)
				{
					ReportPropertyChanging("PayMethod");
					_PayMethod = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("PayMethod");
				}
			}
		}
		private string _PayMethod;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string OvertimePaidOrUnpaid
		{
			get
			{
				return _OvertimePaidOrUnpaid;
			}
			set
			{
				if (_OvertimePaidOrUnpaid != value)
				{
					ReportPropertyChanging("OvertimePaidOrUnpaid");
					_OvertimePaidOrUnpaid = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("OvertimePaidOrUnpaid");
				}
			}
		}
		private string _OvertimePaidOrUnpaid;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string OvertimeFreeText
		{
			get
			{
				return _OvertimeFreeText;
			}
			set
			{
				if (_OvertimeFreeText != value)
				{
					ReportPropertyChanging("OvertimeFreeText");
					_OvertimeFreeText = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("OvertimeFreeText");
				}
			}
		}
		private string _OvertimeFreeText;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string AccomodationProvided
		{
			get
			{
				return _AccomodationProvided;
			}
			set
			{
				if (_AccomodationProvided != value)
				{
					ReportPropertyChanging("AccomodationProvided");
					_AccomodationProvided = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("AccomodationProvided");
				}
			}
		}
		private string _AccomodationProvided;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public decimal AbsenceNotificationHours
		{
			get
			{
				return _AbsenceNotificationHours;
			}
			set
			{
				if (_AbsenceNotificationHours != value)
				{
					ReportPropertyChanging("AbsenceNotificationHours");
					_AbsenceNotificationHours = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("AbsenceNotificationHours");
				}
			}
		}
		private decimal _AbsenceNotificationHours;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string AbsenceNotificationFreeText
		{
			get
			{
				return _AbsenceNotificationFreeText;
			}
			set
			{
				if (_AbsenceNotificationFreeText != value)
				{
					ReportPropertyChanging("AbsenceNotificationFreeText");
					_AbsenceNotificationFreeText = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("AbsenceNotificationFreeText");
				}
			}
		}
		private string _AbsenceNotificationFreeText;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public decimal AnnualLeaveDays
		{
			get
			{
				return _AnnualLeaveDays;
			}
			set
			{
				if (_AnnualLeaveDays != value)
				{
					ReportPropertyChanging("AnnualLeaveDays");
					_AnnualLeaveDays = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("AnnualLeaveDays");
				}
			}
		}
		private decimal _AnnualLeaveDays;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string AnnualLeaveType
		{
			get
			{
				return _AnnualLeaveType;
			}
			set
			{
				if (_AnnualLeaveType != value)
				{
					ReportPropertyChanging("AnnualLeaveType");
					_AnnualLeaveType = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("AnnualLeaveType");
				}
			}
		}
		private string _AnnualLeaveType;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string AnnualLeaveYear
		{
			get
			{
				return _AnnualLeaveYear;
			}
			set
			{
				if (_AnnualLeaveYear != value)
				{
					ReportPropertyChanging("AnnualLeaveYear");
					_AnnualLeaveYear = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("AnnualLeaveYear");
				}
			}
		}
		private string _AnnualLeaveYear;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsSickPayPaid
		{
			get
			{
				return _IsSickPayPaid;
			}
			set
			{
				if (_IsSickPayPaid != value)
				{
					ReportPropertyChanging("IsSickPayPaid");
					_IsSickPayPaid = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsSickPayPaid");
				}
			}
		}
		private bool _IsSickPayPaid;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string SickPayFreeText
		{
			get
			{
				return _SickPayFreeText;
			}
			set
			{
				if (_SickPayFreeText != value)
				{
					ReportPropertyChanging("SickPayFreeText");
					_SickPayFreeText = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("SickPayFreeText");
				}
			}
		}
		private string _SickPayFreeText;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string LocalCollectiveAgreement
		{
			get
			{
				return _LocalCollectiveAgreement;
			}
			set
			{
				if (_LocalCollectiveAgreement != value)
				{
					ReportPropertyChanging("LocalCollectiveAgreement");
					_LocalCollectiveAgreement = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("LocalCollectiveAgreement");
				}
			}
		}
		private string _LocalCollectiveAgreement;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsPaidInLieu
		{
			get
			{
				return _IsPaidInLieu;
			}
			set
			{
				if (_IsPaidInLieu != value)
				{
					ReportPropertyChanging("IsPaidInLieu");
					_IsPaidInLieu = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsPaidInLieu");
				}
			}
		}
		private bool _IsPaidInLieu;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsMaxHoursWaived
		{
			get
			{
				return _IsMaxHoursWaived;
			}
			set
			{
				if (_IsMaxHoursWaived != value)
				{
					ReportPropertyChanging("IsMaxHoursWaived");
					_IsMaxHoursWaived = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsMaxHoursWaived");
				}
			}
		}
		private bool _IsMaxHoursWaived;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsBankHolidaysIncluded
		{
			get
			{
				return _IsBankHolidaysIncluded;
			}
			set
			{
				if (_IsBankHolidaysIncluded != value)
				{
					ReportPropertyChanging("IsBankHolidaysIncluded");
					_IsBankHolidaysIncluded = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsBankHolidaysIncluded");
				}
			}
		}
		private bool _IsBankHolidaysIncluded;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsCollectiveAgreement
		{
			get
			{
				return _IsCollectiveAgreement;
			}
			set
			{
				if (_IsCollectiveAgreement != value)
				{
					ReportPropertyChanging("IsCollectiveAgreement");
					_IsCollectiveAgreement = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsCollectiveAgreement");
				}
			}
		}
		private bool _IsCollectiveAgreement;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsStatutoryNotice
		{
			get
			{
				return _IsStatutoryNotice;
			}
			set
			{
				if (_IsStatutoryNotice != value)
				{
					ReportPropertyChanging("IsStatutoryNotice");
					_IsStatutoryNotice = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsStatutoryNotice");
				}
			}
		}
		private bool _IsStatutoryNotice;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsPensionSchemeApplicable
		{
			get
			{
				return _IsPensionSchemeApplicable;
			}
			set
			{
				if (_IsPensionSchemeApplicable != value)
				{
					ReportPropertyChanging("IsPensionSchemeApplicable");
					_IsPensionSchemeApplicable = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsPensionSchemeApplicable");
				}
			}
		}
		private bool _IsPensionSchemeApplicable;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string PrsaProvider
		{
			get
			{
				return _PrsaProvider;
			}
			set
			{
				if (_PrsaProvider != value)
				{
					ReportPropertyChanging("PrsaProvider");
					_PrsaProvider = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("PrsaProvider");
				}
			}
		}
		private string _PrsaProvider;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string PaymentDetails
		{
			get
			{
				return _PaymentDetails;
			}
			set
			{
				if (_PaymentDetails != value)
				{
					ReportPropertyChanging("PaymentDetails");
					_PaymentDetails = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("PaymentDetails");
				}
			}
		}
		private string _PaymentDetails;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string PensionSchemeFreeText
		{
			get
			{
				return _PensionSchemeFreeText;
			}
			set
			{
				if (_PensionSchemeFreeText != value)
				{
					ReportPropertyChanging("PensionSchemeFreeText");
					_PensionSchemeFreeText = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("PensionSchemeFreeText");
				}
			}
		}
		private string _PensionSchemeFreeText;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public decimal NoticeByEmployee
		{
			get
			{
				return _NoticeByEmployee;
			}
			set
			{
				if (_NoticeByEmployee != value)
				{
					ReportPropertyChanging("NoticeByEmployee");
					_NoticeByEmployee = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("NoticeByEmployee");
				}
			}
		}
		private decimal _NoticeByEmployee;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string NoticeByEmployeeType
		{
			get
			{
				return _NoticeByEmployeeType;
			}
			set
			{
				if (_NoticeByEmployeeType != value)
				{
					ReportPropertyChanging("NoticeByEmployeeType");
					_NoticeByEmployeeType = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("NoticeByEmployeeType");
				}
			}
		}
		private string _NoticeByEmployeeType;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public decimal NoticeByEmployer
		{
			get
			{
				return _NoticeByEmployer;
			}
			set
			{
				if (_NoticeByEmployer != value)
				{
					ReportPropertyChanging("NoticeByEmployer");
					_NoticeByEmployer = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("NoticeByEmployer");
				}
			}
		}
		private decimal _NoticeByEmployer;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string NoticeByEmployerType
		{
			get
			{
				return _NoticeByEmployerType;
			}
			set
			{
				if (_NoticeByEmployerType != value)
				{
					ReportPropertyChanging("NoticeByEmployerType");
					_NoticeByEmployerType = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("NoticeByEmployerType");
				}
			}
		}
		private string _NoticeByEmployerType;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsHiredToDrive
		{
			get
			{
				return _IsHiredToDrive;
			}
			set
			{
				if (_IsHiredToDrive != value)
				{
					ReportPropertyChanging("IsHiredToDrive");
					_IsHiredToDrive = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsHiredToDrive");
				}
			}
		}
		private bool _IsHiredToDrive;
		
		/// <summary>
		/// Reference date for the age, probation and temporary-duration calculations, and the
		/// contract's start for UpdateStatus; it also appears, formatted, under the document title.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public global::System.DateTime DateOfContract
		{
			get
			{
				return _DateOfContract;
			}
			set
			{
				if (_DateOfContract != value)
				{
					ReportPropertyChanging("DateOfContract");
					_DateOfContract = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("DateOfContract");
					OnDateOfContractChanged();
				}
			}
		}
		private global::System.DateTime _DateOfContract;
		/// <summary>
		/// One change feeds three derived values. UpdateDateOfExpiration may call UpdateStatus,
		/// which can notify the Employee.
		/// </summary>
		private void OnDateOfContractChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}

			UpdateIsUnder18();
			UpdateDateOfExpiration();
			UpdateIsProbationaryPeriodApplicable();
		}
		
		/// <summary>
		/// Compared with "Temporary" and the two "Fixed Term (...)" labels, ignoring case, when
		/// working out expiry. Rendering compares it with "Casual" using exact case.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string ContractType
		{
			get
			{
				return _ContractType;
			}
			set
			{
				if (_ContractType != value)
				{
					ReportPropertyChanging("ContractType");
					_ContractType = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("ContractType");
					OnContractTypeChanged();
				}
			}
		}
		private string _ContractType;
		/// <summary>
		/// Switching the contract type can switch expiry on or off, so DateOfExpiration is
		/// recomputed.
		/// </summary>
		private void OnContractTypeChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}

			UpdateDateOfExpiration();
		}
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public long EmployeeId
		{
			get
			{
				return _EmployeeId;
			}
			set
			{
				if (_EmployeeId != value)
				{
					ReportPropertyChanging("EmployeeId");
					_EmployeeId = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("EmployeeId");
				}
			}
		}
		private long _EmployeeId;
		
		/// <summary>
		/// A contract counts as current or expired only when this is non-null, so setting or
		/// clearing it re-runs UpdateStatus.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<global::System.DateTime> DateOfSignature
		{
			get
			{
				return _DateOfSignature;
			}
			set
			{
				if (_DateOfSignature != value)
				{
					ReportPropertyChanging("DateOfSignature");
					_DateOfSignature = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("DateOfSignature");
					OnDateOfSignatureChanged();
				}
			}
		}
		private Nullable<global::System.DateTime> _DateOfSignature;
		/// <summary>
		/// Signing affects only status, so UpdateStatus runs directly and DateOfExpiration is left
		/// alone.
		/// </summary>
		private void OnDateOfSignatureChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}
			
			UpdateStatus();
		}
		
		/// <summary>
		/// Set only through UpdateDateOfExpiration in this class. Null means the contract has no
		/// end date and never expires or becomes expiring.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<global::System.DateTime> DateOfExpiration
		{
			get
			{
				return _DateOfExpiration;
			}
			set
			{
				if (_DateOfExpiration != value)
				{
					ReportPropertyChanging("DateOfExpiration");
					_DateOfExpiration = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("DateOfExpiration");
				}
			}
		}
		private Nullable<global::System.DateTime> _DateOfExpiration;
		
		/// <summary>
		/// True while the contract is current and within IsExpiringDays before DateOfExpiration; a
		/// change to it makes UpdateStatus call Employee.UpdateIsFlagged.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsExpiring
		{
			get
			{
				return _IsExpiring;
			}
			set
			{
				if (_IsExpiring != value)
				{
					ReportPropertyChanging("IsExpiring");
					_IsExpiring = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsExpiring");
				}
			}
		}
		private bool _IsExpiring;
		
		/// <summary>
		/// Set on every UpdateStatus run: signed, with an expiry date at or before now. It does not
		/// depend on IsCurrent.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsExpired
		{
			get
			{
				return _IsExpired;
			}
			set
			{
				if (_IsExpired != value)
				{
					ReportPropertyChanging("IsExpired");
					_IsExpired = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsExpired");
				}
			}
		}
		private bool _IsExpired;
		
		/// <summary>
		/// Signed, already dated, and not past expiry. When it changes, UpdateStatus calls
		/// Employee.UpdateCurrentContract.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsCurrent
		{
			get
			{
				return _IsCurrent;
			}
			set
			{
				if (_IsCurrent != value)
				{
					ReportPropertyChanging("IsCurrent");
					_IsCurrent = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsCurrent");
				}
			}
		}
		private bool _IsCurrent;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsFlagged
		{
			get
			{
				return _IsFlagged;
			}
			set
			{
				if (_IsFlagged != value)
				{
					ReportPropertyChanging("IsFlagged");
					_IsFlagged = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsFlagged");
				}
			}
		}
		private bool _IsFlagged;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsOtherPaidLeavePaid
		{
			get
			{
				return _IsOtherPaidLeavePaid;
			}
			set
			{
				if (_IsOtherPaidLeavePaid != value)
				{
					ReportPropertyChanging("IsOtherPaidLeavePaid");
					_IsOtherPaidLeavePaid = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsOtherPaidLeavePaid");
				}
			}
		}
		private bool _IsOtherPaidLeavePaid;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsPaidNonStatLeave
		{
			get
			{
				return _IsPaidNonStatLeave;
			}
			set
			{
				if (_IsPaidNonStatLeave != value)
				{
					ReportPropertyChanging("IsPaidNonStatLeave");
					_IsPaidNonStatLeave = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsPaidNonStatLeave");
				}
			}
		}
		private bool _IsPaidNonStatLeave;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsBenefitsPaid
		{
			get
			{
				return _IsBenefitsPaid;
			}
			set
			{
				if (_IsBenefitsPaid != value)
				{
					ReportPropertyChanging("IsBenefitsPaid");
					_IsBenefitsPaid = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsBenefitsPaid");
				}
			}
		}
		private bool _IsBenefitsPaid;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string Training
		{
			get
			{
				return _Training;
			}
			set
			{
				if (_Training != value)
				{
					ReportPropertyChanging("Training");
					_Training = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("Training");
				}
			}
		}
		private string _Training;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string OtherPaidLeaveFreeText
		{
			get
			{
				return _OtherPaidLeaveFreeText;
			}
			set
			{
				if (_OtherPaidLeaveFreeText != value)
				{
					ReportPropertyChanging("OtherPaidLeaveFreeText");
					_OtherPaidLeaveFreeText = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("OtherPaidLeaveFreeText");
				}
			}
		}
		private string _OtherPaidLeaveFreeText;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string PaidNonStatLeaveFreeText
		{
			get
			{
				return _PaidNonStatLeaveFreeText;
			}
			set
			{
				if (_PaidNonStatLeaveFreeText != value)
				{
					ReportPropertyChanging("PaidNonStatLeaveFreeText");
					_PaidNonStatLeaveFreeText = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("PaidNonStatLeaveFreeText");
				}
			}
		}
		private string _PaidNonStatLeaveFreeText;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string BenefitsPaidFreeText
		{
			get
			{
				return _BenefitsPaidFreeText;
			}
			set
			{
				if (_BenefitsPaidFreeText != value)
				{
					ReportPropertyChanging("BenefitsPaidFreeText");
					_BenefitsPaidFreeText = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("BenefitsPaidFreeText");
				}
			}
		}
		private string _BenefitsPaidFreeText;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsHybridWorker
		{
			get
			{
				return _IsHybridWorker;
			}
			set
			{
				if (_IsHybridWorker != value)
				{
					ReportPropertyChanging("IsHybridWorker");
					_IsHybridWorker = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsHybridWorker");
				}
			}
		}
		private bool _IsHybridWorker;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string HybridWorkerFreeText
		{
			get
			{
				return _HybridWorkerFreeText;
			}
			set
			{
				if (_HybridWorkerFreeText != value)
				{
					ReportPropertyChanging("HybridWorkerFreeText");
					_HybridWorkerFreeText = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("HybridWorkerFreeText");
				}
			}
		}
		private string _HybridWorkerFreeText;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsCustomTermination
		{
			get
			{
				return _IsCustomTermination;
			}
			set
			{
				if (_IsCustomTermination != value)
				{
					ReportPropertyChanging("IsCustomTermination");
					_IsCustomTermination = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsCustomTermination");
				}
			}
		}
		private bool _IsCustomTermination;
		
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string TerminationFreeText
		{
			get
			{
				return _TerminationFreeText;
			}
			set
			{
				if (_TerminationFreeText != value)
				{
					ReportPropertyChanging("TerminationFreeText");
					_TerminationFreeText = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("TerminationFreeText");
				}
			}
		}
		private string _TerminationFreeText;
		
		#endregion
		
		#region Navigation Properties
		
		/// <summary>
		/// All sections of this contract, data-defined and user-defined, including nested child
		/// sections, in one flat collection tied to it through the ContractContractSection
		/// relationship.
		/// </summary>
		[XmlIgnore()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "ContractContractSection", "ContractSection")]
		public EntityCollection<global::Belvovan.UK.BrightContracts.Data.ContractSection> ContractSections
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Belvovan.UK.BrightContracts.Data.ContractSection>("BrightContractsModel.ContractContractSection", "ContractSection");
			}
			set
			{
				// A null assignment is ignored, so the collection cannot be detached by setting
				// the property to null.
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Belvovan.UK.BrightContracts.Data.ContractSection>("BrightContractsModel.ContractContractSection", "ContractSection", value);
				}
			}
		}

		/// <summary>
		/// The owning employee. UpdateStatus calls methods on it, so a contract whose status
		/// changes must have this set.
		/// </summary>
		[XmlIgnore()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "EmployeeContract", "Employee")]
		public Belvovan.UK.BrightContracts.Data.Employee Employee
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightContracts.Data.Employee>("BrightContractsModel.EmployeeContract", "Employee").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightContracts.Data.Employee>("BrightContractsModel.EmployeeContract", "Employee").Value = value;
			}
		}

		/// <summary>
		/// The underlying reference object, hidden from property grids; use it to check or trigger
		/// loading of the related Employee.
		/// </summary>
		[BrowsableAttribute(false)]
		[DataMemberAttribute()]
		public EntityReference<Belvovan.UK.BrightContracts.Data.Employee> EmployeeReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightContracts.Data.Employee>("BrightContractsModel.EmployeeContract", "Employee");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Belvovan.UK.BrightContracts.Data.Employee>("BrightContractsModel.EmployeeContract", "Employee", value);
				}
			}
		}
		
		/// <summary>
		/// Gender navigation; the constructor sets it together with GenderId.
		/// </summary>
		[XmlIgnore()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "GenderContract", "Gender")]
		public Belvovan.UK.BrightContracts.Data.Gender Gender
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightContracts.Data.Gender>("BrightContractsModel.GenderContract", "Gender").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightContracts.Data.Gender>("BrightContractsModel.GenderContract", "Gender").Value = value;
			}
		}

		[BrowsableAttribute(false)]
		[DataMemberAttribute()]
		public EntityReference<Belvovan.UK.BrightContracts.Data.Gender> GenderReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightContracts.Data.Gender>("BrightContractsModel.GenderContract", "Gender");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Belvovan.UK.BrightContracts.Data.Gender>("BrightContractsModel.GenderContract", "Gender", value);
				}
			}
		}
		
		/// <summary>
		/// The employee's home country. The three Country navigations are told apart only by
		/// relationship name: CountryContract, CountryContract1 for the employer and
		/// CountryContract2 for the place of work.
		/// </summary>
		[XmlIgnore()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "CountryContract", "Country")]
		public Belvovan.UK.BrightContracts.Data.Country Country
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightContracts.Data.Country>("BrightContractsModel.CountryContract", "Country").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightContracts.Data.Country>("BrightContractsModel.CountryContract", "Country").Value = value;
			}
		}

		[BrowsableAttribute(false)]
		[DataMemberAttribute()]
		public EntityReference<Belvovan.UK.BrightContracts.Data.Country> CountryReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightContracts.Data.Country>("BrightContractsModel.CountryContract", "Country");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Belvovan.UK.BrightContracts.Data.Country>("BrightContractsModel.CountryContract", "Country", value);
				}
			}
		}
		
		/// <summary>
		/// Employer's country, through the CountryContract1 relationship, paired with
		/// EmployerCountryId.
		/// </summary>
		[XmlIgnore()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "CountryContract1", "Country")]
		public Belvovan.UK.BrightContracts.Data.Country EmployerCountry
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightContracts.Data.Country>("BrightContractsModel.CountryContract1", "Country").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightContracts.Data.Country>("BrightContractsModel.CountryContract1", "Country").Value = value;
			}
		}

		[BrowsableAttribute(false)]
		[DataMemberAttribute()]
		public EntityReference<Belvovan.UK.BrightContracts.Data.Country> EmployerCountryReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightContracts.Data.Country>("BrightContractsModel.CountryContract1", "Country");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Belvovan.UK.BrightContracts.Data.Country>("BrightContractsModel.CountryContract1", "Country", value);
				}
			}
		}
		
		/// <summary>
		/// Country of the place of work, through CountryContract2. The copying constructor sets
		/// this navigation rather than WorkCountryId.
		/// </summary>
		[XmlIgnore()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightContractsModel", "CountryContract2", "Country")]
		public Belvovan.UK.BrightContracts.Data.Country WorkCountry
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightContracts.Data.Country>("BrightContractsModel.CountryContract2", "Country").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightContracts.Data.Country>("BrightContractsModel.CountryContract2", "Country").Value = value;
			}
		}

		[BrowsableAttribute(false)]
		[DataMemberAttribute()]
		public EntityReference<Belvovan.UK.BrightContracts.Data.Country> WorkCountryReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.UK.BrightContracts.Data.Country>("BrightContractsModel.CountryContract2", "Country");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Belvovan.UK.BrightContracts.Data.Country>("BrightContractsModel.CountryContract2", "Country", value);
				}
			}
		}
		
		#endregion
		
		/// <summary>
		/// Object context used by Populate, rendering, Delete and the employer fallback in
		/// GetPropertyValue. The parameterless constructor leaves it null, so callers must set it
		/// before using those methods.
		/// </summary>
		public Entities Context { get; set; }
		
		/// <summary>
		/// Decoded name parts cached after the first read; the setters clear them whenever they
		/// replace the stored form.
		/// </summary>
		private string _name;
		private string _middleName;
		private string _surname;

		/// <summary>
		/// Unmapped view of EncryptedName. Reads decode and cache it; writes encode and store it.
		/// The stored text is Base64 of the UTF-8 bytes of the value after SecurityUtilities.Xor.
		/// </summary>
		public string Name {
			get {
				// Decoding runs once per cached value. A null stored form decodes to null and
				// stays uncached, so it is checked again on each read.
				if (_name == null) {
					// Reverses the setter's steps in the opposite order: Base64 to bytes, bytes to
					// UTF-8 text, then Xor with the same key and number used when encoding.
					_name = EncryptedName == null ? null : SecurityUtilities.Xor(Encoding.UTF8.GetString(Convert.FromBase64String(EncryptedName)), "<NAME_KEY_PLACEHOLDER>", 252);
				}
				return _name;
			}
			set {
				// Null and empty are both stored as null, so assigning "" and reading back gives
				// null.
				if (string.IsNullOrEmpty(value)) {
					if (EncryptedName != null) {
						_name = null;
						EncryptedName = null;
					}
				} else {
					// Encodes with the same key and number as the getter; the two must stay in
					// step or stored names will not decode.
					string encryptedValue = Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value, "<NAME_KEY_PLACEHOLDER>", 252)));
					// Comparing encoded forms avoids a needless EncryptedName assignment and its
					// change notifications when the same name is set again.
					if (encryptedValue != EncryptedName) {
						// The cache is cleared before the stored form changes, so the next read
						// decodes the new value rather than returning the old one.
						_name = null;
						EncryptedName = encryptedValue;
					}
				}
			}
		}

		/// <summary>
		/// Same scheme as Name, with its own key and number, over EncryptedMiddleName.
		/// </summary>
		public string MiddleName {
			get {
				if (_middleName == null) {
					_middleName = EncryptedMiddleName == null ? null : SecurityUtilities.Xor(Encoding.UTF8.GetString(Convert.FromBase64String(EncryptedMiddleName)), "<MIDDLE_NAME_KEY_PLACEHOLDER>", 1215);
				}
				return _middleName;
			}
			set {
				if (string.IsNullOrEmpty(value)) {
					if (EncryptedMiddleName != null) {
						_middleName = null;
						EncryptedMiddleName = null;
					}
				} else {
					string encryptedValue = Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value, "<MIDDLE_NAME_KEY_PLACEHOLDER>", 1215)));
					if (encryptedValue != EncryptedMiddleName) {
						_middleName = null;
						EncryptedMiddleName = encryptedValue;
					}
				}
			}
		}

		/// <summary>
		/// Same scheme as Name, with its own key and number, over EncryptedSurname.
		/// </summary>
		public string Surname {
			get {
				if (_surname == null) {
					_surname = EncryptedSurname == null ? null : SecurityUtilities.Xor(Encoding.UTF8.GetString(Convert.FromBase64String(EncryptedSurname)), "<SURNAME_KEY_PLACEHOLDER>", 34);
				}
				return _surname;
			}
			set {
				if (string.IsNullOrEmpty(value)) {
					if (EncryptedSurname != null) {
						_surname = null;
						EncryptedSurname = null;
					}
				} else {
					string encryptedValue = Convert.ToBase64String(Encoding.UTF8.GetBytes(SecurityUtilities.Xor(value, "<SURNAME_KEY_PLACEHOLDER>", 34)));
					if (encryptedValue != EncryptedSurname) {
						_surname = null;
						EncryptedSurname = encryptedValue;
					}
				}
			}
		}

		/// <summary>
		/// Sections rebuilt by Populate from the definition XML. The filter runs again on each
		/// enumeration, so it always shows the collection's current contents.
		/// </summary>
		public IEnumerable<ContractSection> DataDefinedContractSections {
			get {
				return ContractSections.Where(e => !e.IsUserDefined);
			}
		}
		
		/// <summary>
		/// Sections entered by users. Populate leaves them alone, and the copying constructor
		/// duplicates them into a new contract.
		/// </summary>
		public IEnumerable<ContractSection> UserDefinedContractSections {
			get {
				return ContractSections.Where(e => e.IsUserDefined);
			}
		}

		/// <summary>
		/// Used by Entity Framework when loading contracts; Context stays null until a caller
		/// assigns it.
		/// </summary>
		public Contract() {}

		/// <summary>
		/// Creates a new contract for an employee. It snapshots employer and employee details, then
		/// either copies the terms of cloneContract or applies fixed defaults.
		/// </summary>
		public Contract(Entities context, Employee employee, Contract cloneContract = null) {
			// Default probation of 6, paired below with "month(s)".
			const int defaultProbationaryPeriodLength = 6;
			Context = context;

			// Picks the definition with the latest Date. First throws InvalidOperationException
			// when no definitions exist.
			ContractSectionsDefinitionId = context.ContractSectionsDefinitions.OrderByDescending(e => e.Date).First().Id;
			// Copies employer details into the contract; the copied values are kept if the
			// employer is edited later.
			EmployerName = Context.Employer.Name;
			EmployerTradeName = Context.Employer.TradeName;
			EmployerAddressLine1 = Context.Employer.AddressLine1;
			EmployerAddressLine2 = Context.Employer.AddressLine2;
			EmployerAddressLine3 = Context.Employer.AddressLine3;
			EmployerAddressLine4 = Context.Employer.AddressLine4;
			EmployerPostcode = Context.Employer.Postcode;
			EmployerCountryId = Context.Employer.CountryId;

			// Setting the navigation links the contract to the employee's relationship, which
			// UpdateStatus later relies on.
			Employee = employee;
			Title = employee.Title;
			Name = employee.Name;
			MiddleName = employee.MiddleName;
			Surname = employee.Surname;
			AddressLine1 = employee.AddressLine1;
			AddressLine2 = employee.AddressLine2;
			AddressLine3 = employee.AddressLine3;
			AddressLine4 = employee.AddressLine4;
			Postcode = employee.Postcode;
			CountryId = employee.CountryId;
			GenderId = employee.GenderId;
			Gender = employee.Gender;
			// A null from GetAge fails the "is int" test, so an unknown age gives false;
			// otherwise, for example, 17 gives true and 18 gives false.
			IsUnder18 = employee.GetAge() is int && (int)employee.GetAge() < 18;
			// Includes the time of day, so UpdateStatus compares against the exact moment of
			// creation, not midnight.
			DateOfContract = DateTime.Now;

			// Set after DateOfContract so that, if the hook runs, UpdateIsUnder18 measures the age
			// at the new contract date.
			DateOfBirth = employee.DateOfBirth;

			// Copying path: terms come from cloneContract, while the employer and employee details
			// above are always refreshed from the current records.
			if (cloneContract != null) {
				CommencementDate = cloneContract.CommencementDate;
				PreviousEmploymentDate = cloneContract.PreviousEmploymentDate;
				ProbationaryPeriodLength = cloneContract.ProbationaryPeriodLength;
				ProbationaryPeriodType = cloneContract.ProbationaryPeriodType;
				JobType = cloneContract.JobType;
				LineManager = cloneContract.LineManager;
				JobDescription = cloneContract.JobDescription;
				PlaceOfWork = cloneContract.PlaceOfWork;
				// The navigation is copied instead of WorkCountryId, so the new contract points at
				// the same Country entity.
				WorkCountry = cloneContract.WorkCountry;
				IsExpectedToWorkElsewhere = cloneContract.IsExpectedToWorkElsewhere;
				ExpectedTemporaryDurationLength = cloneContract.ExpectedTemporaryDurationLength;
				ExpectedTemporaryDurationType = cloneContract.ExpectedTemporaryDurationType;
				FixedTermExpirationDate = cloneContract.FixedTermExpirationDate;
				SpecificPurpose = cloneContract.SpecificPurpose;
				ShareArrangements = cloneContract.ShareArrangements;
				IsEmployedOutsideOfState = cloneContract.IsEmployedOutsideOfState;
				EmployedOutsideOfStateFreeText = cloneContract.EmployedOutsideOfStateFreeText;
				NormalHoursPerWeek = cloneContract.NormalHoursPerWeek;
				NormalDailyStartTime = cloneContract.NormalDailyStartTime;
				NormalDailyEndTime = cloneContract.NormalDailyEndTime;
				NormalWeeklyStartDay = cloneContract.NormalWeeklyStartDay;
				NormalWeeklyEndDay = cloneContract.NormalWeeklyEndDay;
				IsShiftWork = cloneContract.IsShiftWork;
				ShiftWorkFreeText = cloneContract.ShiftWorkFreeText;
				IsCasualWork = cloneContract.IsCasualWork;
				CasualWorkFreeText = cloneContract.CasualWorkFreeText;
				RestBreakLength = cloneContract.RestBreakLength;
				RestBreakType = cloneContract.RestBreakType;
				RestBreakUnpaidOrPaid = cloneContract.RestBreakUnpaidOrPaid;
				CompensatoryBreakDetails = cloneContract.CompensatoryBreakDetails;
				RateOfPay = cloneContract.RateOfPay;
				RateOfPayPeriod = cloneContract.RateOfPayPeriod;
				PayPeriod = cloneContract.PayPeriod;
				PayMethod = cloneContract.PayMethod;
				OvertimePaidOrUnpaid = cloneContract.OvertimePaidOrUnpaid;
				OvertimeFreeText = cloneContract.OvertimeFreeText;
				AccomodationProvided = cloneContract.AccomodationProvided;
				AbsenceNotificationHours = cloneContract.AbsenceNotificationHours;
				AnnualLeaveDays = cloneContract.AnnualLeaveDays;
				AnnualLeaveType = cloneContract.AnnualLeaveType;
				AnnualLeaveYear = cloneContract.AnnualLeaveYear;
				IsPaidInLieu = cloneContract.IsPaidInLieu;
				IsMaxHoursWaived = cloneContract.IsMaxHoursWaived;
				IsBankHolidaysIncluded = cloneContract.IsBankHolidaysIncluded;
				IsCollectiveAgreement = cloneContract.IsCollectiveAgreement;
				IsStatutoryNotice = cloneContract.IsStatutoryNotice;
				IsSickPayPaid = cloneContract.IsSickPayPaid;
				SickPayFreeText = cloneContract.SickPayFreeText;
				IsPensionSchemeApplicable = cloneContract.IsPensionSchemeApplicable;
				PrsaProvider = cloneContract.PrsaProvider;
				PaymentDetails = cloneContract.PaymentDetails;
				PensionSchemeFreeText = cloneContract.PensionSchemeFreeText;
				NoticeByEmployee = cloneContract.NoticeByEmployee;
				NoticeByEmployeeType = cloneContract.NoticeByEmployeeType;
				NoticeByEmployer = cloneContract.NoticeByEmployer;
				NoticeByEmployerType = cloneContract.NoticeByEmployerType;
				IsHiredToDrive = cloneContract.IsHiredToDrive;
				// Each assignment goes through its setter and hooks, so on an attached entity the
				// derived dates are recomputed as the inputs arrive, not only once at the end.
				ContractType = cloneContract.ContractType;
				LocalCollectiveAgreement = cloneContract.LocalCollectiveAgreement;
				IsOtherPaidLeavePaid = cloneContract.IsOtherPaidLeavePaid;
				OtherPaidLeaveFreeText = cloneContract.OtherPaidLeaveFreeText;
				IsPaidNonStatLeave = cloneContract.IsPaidNonStatLeave;
				PaidNonStatLeaveFreeText = cloneContract.PaidNonStatLeaveFreeText;
				IsBenefitsPaid = cloneContract.IsBenefitsPaid;
				BenefitsPaidFreeText = cloneContract.BenefitsPaidFreeText;
				Training = cloneContract.Training;
				IsHybridWorker = cloneContract.IsHybridWorker;
				HybridWorkerFreeText = cloneContract.HybridWorkerFreeText;
				IsCustomTermination = cloneContract.IsCustomTermination;
				TerminationFreeText = cloneContract.TerminationFreeText;
				AbsenceNotificationFreeText = cloneContract.AbsenceNotificationFreeText;
				NormalWeeklyAdditionalDetails = cloneContract.NormalWeeklyAdditionalDetails;

				// Only user-defined sections are copied, as new entities with the same title,
				// content and order; data-defined sections are rebuilt by Populate when the
				// contract is rendered.
				foreach (ContractSection userDefinedSection in cloneContract.UserDefinedContractSections) {
					ContractSections.Add(new ContractSection {
						IsUserDefined = true,
						Title = userDefinedSection.Title,
						Content = userDefinedSection.Content,
						Order = userDefinedSection.Order,
					});
				}
			} else {
				// Default terms for a brand-new contract: a permanent, Monday-to-Friday, 37.5-hour
				// week starting today, with six months' probation and 28 days' leave.
				CommencementDate = DateTime.Now;
				ProbationaryPeriodLength = defaultProbationaryPeriodLength;
				ProbationaryPeriodType = "month(s)";
				ExpectedTemporaryDurationType = "month(s)";
				NormalHoursPerWeek = 37.5m;
				NormalWeeklyStartDay = "Monday";
				NormalWeeklyEndDay = "Friday";
				RestBreakLength = 60m;
				RestBreakType = "minute";
				RestBreakUnpaidOrPaid = "unpaid";
				OvertimePaidOrUnpaid = "unpaid";
				AbsenceNotificationHours = 1m;
				RateOfPayPeriod = "hour";
				PayPeriod = "weekly";
				NoticeByEmployeeType = "week(s)";
				PayMethod = "cheque";
				NoticeByEmployee = 1m;
				NoticeByEmployer = 1m;
				NoticeByEmployerType = "week(s)";
				ContractType = "Permanent";
				AnnualLeaveDays = 28m;
				AnnualLeaveType = "day(s)";
				AnnualLeaveYear = "1 January to 31 December";

				string placeOfWork = Context.Employer.AddressLine1;
				if (!string.IsNullOrEmpty(Context.Employer.AddressLine2)) {
					placeOfWork += ", " + Context.Employer.AddressLine2;
				}
				if (!string.IsNullOrEmpty(Context.Employer.AddressLine3)) {
					placeOfWork += ", " + Context.Employer.AddressLine3;
				}
				if (!string.IsNullOrEmpty(Context.Employer.AddressLine4)) {
					placeOfWork += ", " + Context.Employer.AddressLine4;
				}
				if (!string.IsNullOrEmpty(Context.Employer.Postcode)) {
					placeOfWork += ", " + Context.Employer.Postcode;
				}
				PlaceOfWork = placeOfWork;
				// Defaults the work country to the employer's country; on this path the id is set
				// rather than the navigation.
				WorkCountryId = Context.Employer.CountryId;
				IsHiredToDrive = false;
				NormalDailyStartTime = "9:00";
				NormalDailyEndTime = "17:30";
				IsPaidInLieu = true;
				IsMaxHoursWaived = true;
				IsBankHolidaysIncluded = true;
				IsCollectiveAgreement = false;
				IsStatutoryNotice = false;
			}
		}

		/// <summary>
		/// Works out DateOfExpiration from ContractType and the duration fields. It writes the
		/// result, and runs UpdateStatus, only when the value actually changes.
		/// </summary>
		private void UpdateDateOfExpiration() {
			DateTime? newDateOfExpiration = null;
			double expectedTempDurationLength;

			// Temporary contracts count their duration from DateOfContract, not from
			// CommencementDate.
			if (string.Compare(ContractType, "Temporary", StringComparison.OrdinalIgnoreCase) == 0) {
				// A null length becomes zero, so a temporary contract with no length expires on
				// its contract date.
				expectedTempDurationLength = (double)(ExpectedTemporaryDurationLength ?? 0);
				if (string.Compare(ExpectedTemporaryDurationType, "day(s)", StringComparison.OrdinalIgnoreCase) == 0) {
					newDateOfExpiration = DateOfContract.AddDays(expectedTempDurationLength);
				} else if (string.Compare(ExpectedTemporaryDurationType, "week(s)", StringComparison.OrdinalIgnoreCase) == 0) {
					newDateOfExpiration = DateOfContract.AddDays(expectedTempDurationLength * 7);
				} else if (string.Compare(ExpectedTemporaryDurationType, "month(s)", StringComparison.OrdinalIgnoreCase) == 0) {
					// Whole months go through AddMonths and the fraction is counted as 30 days.
					// For 2.5 months from 10 January: AddMonths(2) gives 10 March, plus 15 days
					// gives 25 March.
					newDateOfExpiration = DateOfContract.AddMonths((int)Math.Floor(expectedTempDurationLength));
					newDateOfExpiration = ((DateTime)newDateOfExpiration).AddDays((expectedTempDurationLength % 1) * 30);
				} else if (string.Compare(ExpectedTemporaryDurationType, "year(s)", StringComparison.OrdinalIgnoreCase) == 0) {
					newDateOfExpiration = DateOfContract.AddYears((int)Math.Floor(expectedTempDurationLength));
					// Whole years go through AddYears and the fraction is counted as 365 days; 1.5
					// years adds one year and then 182.5 days, which keeps half a day as 12 hours.
					newDateOfExpiration = ((DateTime)newDateOfExpiration).AddDays((expectedTempDurationLength % 1) * 365);
				}
			} else if (string.Compare(ContractType, "Fixed Term (Specified Term)", StringComparison.OrdinalIgnoreCase) == 0) {
				newDateOfExpiration =FixedTermExpirationDate;
			} else if (string.Compare(ContractType, "Fixed Term (Specified Purpose)", StringComparison.OrdinalIgnoreCase) == 0) {
				newDateOfExpiration = FixedTermExpirationDate;
			} else {
				newDateOfExpiration = null;
			}

			// Nullable comparison: null and null count as equal, so an unchanged "no expiry" does
			// not trigger a status update.
			if (newDateOfExpiration != DateOfExpiration) {
				DateOfExpiration = newDateOfExpiration;
				UpdateStatus();
			}
		}

		/// <summary>
		/// Works out the age in whole years at DateOfContract; with no birth date the flag is set
		/// to false.
		/// </summary>
		private void UpdateIsUnder18() {
			if (DateOfBirth == null) {
				IsUnder18 = false;
				return;
			}

			// The year difference is reduced by one when the birthday has not yet come by the
			// contract date. Born 20 June 2006 with a contract on 1 June 2024: 18 − 1 = 17, so
			// under 18; on 20 June 2024 it is 18.
			var age = DateOfContract.Year - ((DateTime)DateOfBirth).Year;
			if (DateOfContract.Month < ((DateTime)DateOfBirth).Month || (DateOfContract.Month == ((DateTime)DateOfBirth).Month && DateOfContract.Day < ((DateTime)DateOfBirth).Day)) {
				--age;
			}

			IsUnder18 = age < 18;
		}

		/// <summary>
		/// Recomputes IsCurrent, IsExpiring and IsExpired against the current clock and tells the
		/// Employee when current or expiring status changes. It is internal, so code outside this
		/// class in the same assembly can re-run it as time passes.
		/// </summary>
		internal void UpdateStatus() {
			// Deleted or detached contracts are left alone, which also means the Employee is never
			// notified about them.
			if (EntityState == EntityState.Deleted || EntityState == EntityState.Detached) {
				return;
			}

			// One clock reading is used for all three flags so that they are consistent with each
			// other.
			DateTime now = DateTime.Now;
			bool hasChangedEmployeeContractStatus = false;
			bool hasChangedEmployeeFlagStatus = false;

			// Current means signed, dated no later than now, and either with no expiry date or
			// expiring strictly after now.
			var isNowCurrent = DateOfSignature != null && DateOfContract <= now && (DateOfExpiration == null || ((DateTime)DateOfExpiration) > now);
			if (isNowCurrent != IsCurrent) {
				IsCurrent = isNowCurrent;
				hasChangedEmployeeContractStatus = true;
			}

			// Reads the IsCurrent value just updated. Expiry on 31 March gives a window that opens
			// 1 March; on 10 March the contract is expiring, and on 31 March it is not, because
			// now must be strictly before expiry.
			var isNowExpiring = IsCurrent && DateOfExpiration != null && now < ((DateTime)DateOfExpiration) && now > ((DateTime)DateOfExpiration).AddDays(-IsExpiringDays);
			if (isNowExpiring != IsExpiring) {
				IsExpiring = isNowExpiring;
				hasChangedEmployeeFlagStatus = true;
			}

			// Set without a change check; its setter's own equality guard keeps a repeated value
			// from reporting a change.
			IsExpired = DateOfSignature != null && DateOfExpiration != null && ((DateTime)DateOfExpiration) <= now;
			
			// A current-status change takes precedence: when both flags changed, only
			// UpdateCurrentContract is called.
			if (hasChangedEmployeeContractStatus) {
				Employee.UpdateCurrentContract();
			} else if (hasChangedEmployeeFlagStatus) {
				Employee.UpdateIsFlagged();
			}
		}

		/// <summary>
		/// Sets IsProbationaryPeriodApplicable to whether probation, counted from the commencement
		/// date, is still running at DateOfContract. Missing or unsupported inputs leave the flag
		/// as it was.
		/// </summary>
		private void UpdateIsProbationaryPeriodApplicable() {
			// CommencementDate wins; PreviousEmploymentDate is used only when there is no
			// commencement date.
			DateTime? commencementDate = CommencementDate ?? PreviousEmploymentDate;
			if (commencementDate == null) {
				return;
			}
			if (ProbationaryPeriodLength == null) {
				return;
			}
			// Only week and month units are supported. Other units, or a null unit, give no result
			// rather than a guess.
			if (ProbationaryPeriodType == null || (string.Compare(ProbationaryPeriodType, "week(s)", StringComparison.OrdinalIgnoreCase) != 0 && string.Compare(ProbationaryPeriodType, "month(s)", StringComparison.OrdinalIgnoreCase) != 0)) {
				return;
			}

			// Months drop the fraction, so 6.5 months from 1 January ends 1 July. Weeks keep it,
			// so 2.5 weeks adds 17.5 days.
			DateTime endDate = (
				string.Compare(ProbationaryPeriodType, "week(s)", StringComparison.OrdinalIgnoreCase) != 0 ? 
				((DateTime)commencementDate).AddMonths((int)Math.Floor((double)ProbationaryPeriodLength)) : 
				((DateTime)commencementDate).AddDays((double)ProbationaryPeriodLength * 7)
			);
			// Strictly later: probation ending exactly at DateOfContract counts as not applicable.
			IsProbationaryPeriodApplicable = endDate > DateOfContract;
		}

		/// <summary>
		/// True only for entities the context is tracking and that exist in the store; Added,
		/// Deleted and Detached entities return false.
		/// </summary>
		public bool IsInContext() {
			return EntityState == EntityState.Modified || EntityState == EntityState.Unchanged;
		}

		/// <summary>
		/// Renders to a new temporary file with no dispatcher callback and returns its path.
		/// </summary>
		public string CreateTemporaryXpsDocument(bool isTrial, bool join = false) {
			return CreateTemporaryXpsDocument(null, null, isTrial, join);
		}

		/// <summary>
		/// Returns the path straight away; unless join is true, the file may still be being written
		/// when the caller gets it.
		/// </summary>
		public string CreateTemporaryXpsDocument(Dispatcher dispatcher, Action<string> dispatcherCallback, bool isTrial, bool join = false) {
			// GetTempFileName creates an empty file, which CreateXpsDocument deletes before it
			// creates the XPS package at that path.
			string filePath = Path.GetTempFileName();
			CreateXpsDocument(filePath, dispatcher, dispatcherCallback, isTrial, join);
			return filePath;
		}

		public void CreateXpsDocument(string filePath, bool isTrial, bool join = false) {
			CreateXpsDocument(filePath, null, null, isTrial, join);
		}

		/// <summary>
		/// Builds and writes the contract on a new STA thread. With join it waits and rethrows a
		/// captured failure to delete an existing file; the callback, if given, receives the file
		/// path on the dispatcher's thread.
		/// </summary>
		public void CreateXpsDocument(string filePath, Dispatcher dispatcher, Action<string> dispatcherCallback, bool isTrial, bool join = false) {
			// CheckAccess is evaluated here on the calling thread, since inside the worker it
			// would always be false. It tells whether the caller owns the dispatcher it is about
			// to block with Join.
			bool isCallbackQueued = join && dispatcher != null && dispatcher.CheckAccess();
			Exception error = null;
			// WPF document objects created inside this thread belong to its own dispatcher, which
			// is shut down at the end of the thread.
			var thread = new Thread(() => {
				#region Logic
				
				// Taken before Populate deletes and re-adds sections, so the save at the end can
				// tell whether there were pending edits not caused by rendering.
				bool hadContextChanges = Context.HasChanges();
				// Rebuilds the data-defined sections so the rendered text reflects the contract's
				// current field values.
				Populate();

				// Paper size and margins come from the settings in inches and are converted with
				// 96 as the resolution, matching WPF's 96 device-independent units per inch.
				double pageWidthPixels = MeasurementUnitUtilities.ConvertToPixels(Context.ContractsSettings.PaperWidth, 96, MeasurementUnit.Inch);
				double pageHeightPixels = MeasurementUnitUtilities.ConvertToPixels(Context.ContractsSettings.PaperHeight, 96, MeasurementUnit.Inch);
				Thickness margins = new Thickness(
					MeasurementUnitUtilities.ConvertToPixels(Context.ContractsSettings.LeftMargin, 96, MeasurementUnit.Inch),
					MeasurementUnitUtilities.ConvertToPixels(Context.ContractsSettings.TopMargin, 96, MeasurementUnit.Inch),
					MeasurementUnitUtilities.ConvertToPixels(Context.ContractsSettings.RightMargin, 96, MeasurementUnit.Inch),
					MeasurementUnitUtilities.ConvertToPixels(Context.ContractsSettings.BottomMargin, 96, MeasurementUnit.Inch)
				);

				// The whole document is built as XAML text and parsed once; every fragment
				// appended must therefore be well-formed markup.
				StringBuilder xamlBuilder = new StringBuilder();
				
				// Body font settings go on the FlowDocument root, so paragraphs inherit them
				// unless they set their own.
				xamlBuilder.AppendFormat(
					"<FlowDocument xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" IsOptimalParagraphEnabled=\"True\" FontFamily=\"{0}\" FontStretch=\"{1}\" FontWeight=\"{2}\" FontStyle=\"{3}\" FontSize=\"{4}\" Foreground=\"{5}\">",
					Context.ContractsSettings.BodyFontFamilyName.ToXmlString(),
					Context.ContractsSettings.BodyFontStretch,
					Context.ContractsSettings.BodyFontWeight,
					Context.ContractsSettings.BodyFontStyle,
					Context.ContractsSettings.BodyFontSize,
					Context.ContractsSettings.BodyFontColor
				);

				Employer employer = Context.Employer;

				string logoPath = null;
				// The logo is drawn only when the settings turn it on and the employer has image
				// bytes and both stored dimensions.
				if (Context.ContractsSettings.IsEmployerLogoUsed && employer.Logo != null && employer.LogoWidth != null && employer.LogoHeight != null) {
					// The file extension is the part of the MIME type after "/", so "image/png"
					// gives "png".
					var fileExtension = StringUtilities.SubstringAfter(employer.LogoMimeType, "/", StringComparison.Ordinal);
					var fileName = Guid.NewGuid() + "." + fileExtension;
					logoPath = Path.Combine(Path.GetTempPath(), fileName);
					using (FileStream fileStream = new FileStream(logoPath, FileMode.Create)) {
						// Only "jpg" and "png" choose their own encoders; any other extension
						// re-encodes the image as GIF.
						var encoder = (fileExtension == "jpg" ? new JpegBitmapEncoder() : (fileExtension == "png" ? new PngBitmapEncoder() : (BitmapEncoder)new GifBitmapEncoder()));
						if (encoder is JpegBitmapEncoder) {
							((JpegBitmapEncoder)encoder).QualityLevel = 95;
						}
						using (MemoryStream memoryStream = new MemoryStream(employer.Logo)) {
							encoder.Frames.Add(BitmapFrame.Create(memoryStream));
							encoder.Save(fileStream);
						}
						fileStream.Close();
					}
					// Registers the temporary logo file with the context; the file is also deleted
					// after the XPS is written.
					Context.OnCreatedTemporaryFile(logoPath);

					// The logo may fill the full width inside the margins and a quarter of the
					// height inside them.
					var renderWidth = pageWidthPixels - margins.Left - margins.Right;
					var renderHeight = (pageHeightPixels - margins.Top - margins.Bottom) * 0.25;

					// Fits the logo to that area and then scales it. With a 600×250 area and scale
					// 0.5, a 400×100 logo (ratio 4 ≥ 2.4) is limited by width to 300×75, and a
					// 100×100 logo is limited by height to 125×125.
					var logoRenderWidth = ((double)employer.LogoWidth / (double)employer.LogoHeight >= renderWidth / renderHeight ? renderWidth * Context.ContractsSettings.EmployerLogoScale : (renderHeight * Context.ContractsSettings.EmployerLogoScale) * (double)employer.LogoWidth / (double)employer.LogoHeight);
					var logoRenderHeight = ((double)employer.LogoWidth / (double)employer.LogoHeight >= renderWidth / renderHeight ? (renderWidth * Context.ContractsSettings.EmployerLogoScale) * (double)employer.LogoHeight / (double)employer.LogoWidth : renderHeight * Context.ContractsSettings.EmployerLogoScale);

					// CacheOption OnLoad makes WPF read the image fully when it loads, so the file
					// is not kept open.
					xamlBuilder.AppendFormat(
						"<Paragraph TextAlignment=\"Center\"><Image Width=\"{1}\" Height=\"{2}\" RenderOptions.BitmapScalingMode=\"HighQuality\"><Image.Source><BitmapImage CacheOption=\"OnLoad\" UriSource=\"{0}\" /></Image.Source></Image></Paragraph>",
						logoPath, logoRenderWidth, logoRenderHeight
					);
				}

				// Picks the statute line printed under the logo.
				if (WorkCountryId == 2L) {
					xamlBuilder.AppendFormat(
						"<Paragraph Margin=\"0 0 0 25\" TextAlignment=\"Center\">Employment Rights (Northern Ireland) Order 1996</Paragraph>"
					);
				} else {
					xamlBuilder.AppendFormat(
						"<Paragraph Margin=\"0 0 0 25\" TextAlignment=\"Center\">Employment Rights Act 1996</Paragraph>"
					);
				}

				// Casual contracts get the zero-hours title and, at the end, "worker" in the
				// signature line; the comparison is exact and case-sensitive.
				if (ContractType == "Casual") {
					xamlBuilder.AppendFormat(
						"<Paragraph Margin=\"0 0 0 15\" TextAlignment=\"Center\" FontSize=\"{0}\" LineHeight=\"{1}\" LineStackingStrategy=\"BlockLineHeight\">Zero Hours Contract for Casual Worker</Paragraph>",
						Context.ContractsSettings.BodyFontSize * 2.2,
						Context.ContractsSettings.BodyFontSize * 2.5
					);
				} else {
					xamlBuilder.AppendFormat("<Paragraph Margin=\"0 0 0 15\" TextAlignment=\"Center\" FontSize=\"{0}\" LineHeight=\"{1}\" LineStackingStrategy=\"BlockLineHeight\">Written Statement of Terms of Employment<LineBreak />(Contract of Employment)</Paragraph>",
						Context.ContractsSettings.BodyFontSize * 2.2,
						Context.ContractsSettings.BodyFontSize * 2.5
					);
				}

				// The date is shown with no time, e.g. 5 March 2024 as "5 March, 2024", at 1.5
				// times the body size, with matching line height.
				xamlBuilder.AppendFormat(
					"<Paragraph TextAlignment=\"Center\" FontSize=\"{1}\" LineHeight=\"{1}\" LineStackingStrategy=\"BlockLineHeight\">{0}</Paragraph>",
					DateOfContract.ToString("d MMMM, yyyy"),
					Context.ContractsSettings.BodyFontSize * 1.5
				);

				// Two paragraphs holding only a space act as vertical spacing.
				xamlBuilder.Append("<Paragraph> </Paragraph>");
				xamlBuilder.Append("<Paragraph> </Paragraph>");

				// The employer paragraph is opened here and closed by the next AppendFormat, which
				// adds each non-empty address line after a LineBreak.
				xamlBuilder.AppendFormat(
					"<Paragraph>{0} (Hereinafter known as <Italic>The Company</Italic>)",
					employer.Name.ToXmlString()
				);
				xamlBuilder.AppendFormat(
					"{0}{1}{2}{3}{4}</Paragraph>",
					!string.IsNullOrEmpty(employer.AddressLine1) ? "<LineBreak />" + employer.AddressLine1.ToXmlString() : string.Empty,
					!string.IsNullOrEmpty(employer.AddressLine2) ? "<LineBreak />" + employer.AddressLine2.ToXmlString() : string.Empty,
					!string.IsNullOrEmpty(employer.AddressLine3) ? "<LineBreak />" + employer.AddressLine3.ToXmlString() : string.Empty,
					!string.IsNullOrEmpty(employer.AddressLine4) ? "<LineBreak />" + employer.AddressLine4.ToXmlString() : string.Empty,
					!string.IsNullOrEmpty(employer.Postcode) ? "<LineBreak />" + employer.Postcode.ToXmlString() : string.Empty
				);

				// Starts at depth one; AddSection appends one entry per nesting level and takes
				// the list's Count as the heading level.
				var sectionNumbering = new List<int> { 0 };
				// Top-level data sections in Order. The positions in this list decide which
				// sections are greyed out in trial mode and where user sections are inserted.
				var contractSections = DataDefinedContractSections.Where(e => !e.ParentSectionId.HasValue).OrderBy(e => e.Order).ToList();
				// Stays false for every call except the last section, which is passed true
				// directly.
				var keepWithNext = false;

				// The first section is always rendered in full, even in trial mode. First throws
				// when there are no top-level data sections.
				AddSection(xamlBuilder, contractSections.First(), sectionNumbering, false, keepWithNext);
				// Sections from the second to the fourth-to-last. For ten sections s1..s10, this
				// covers s2..s7; with fewer than four sections the ranges below overlap.
				foreach (var section in contractSections.Skip(1).Take(contractSections.Count - 4)) {
					AddSection(xamlBuilder, section, sectionNumbering, isTrial, keepWithNext);
				}

				// User-defined sections go before the last three data sections and are never
				// greyed out.
				foreach (var section in UserDefinedContractSections.Where(e => !e.ParentSectionId.HasValue).OrderBy(e => e.Order).ToList()) {
					AddSection(xamlBuilder, section, sectionNumbering, false, keepWithNext);
				}

				// The second- and third-to-last data sections; for ten sections these are s8 and
				// s9.
				foreach (var section in contractSections.Skip(contractSections.Count - 3).Take(2)) {
					AddSection(xamlBuilder, section, sectionNumbering, isTrial, keepWithNext);
				}

				// The final section is always shown in full, and keepWithNext ties its paragraphs
				// to the signature block that follows.
				AddSection(xamlBuilder, contractSections.Last(), sectionNumbering, false, true);
				
				// KeepWithNext on the spacer paragraphs keeps the gap on the same page as the
				// signature lines.
				xamlBuilder.Append("<Paragraph KeepWithNext=\"True\"> </Paragraph>");
				xamlBuilder.Append("<Paragraph KeepWithNext=\"True\"> </Paragraph>");

				if (ContractType == "Casual") {
					// xml:space="preserve" keeps the tab characters that line up the signature and
					// date blanks.
					xamlBuilder.Append("<Paragraph xml:space=\"preserve\" KeepWithNext=\"True\">Signed by worker\t\t_______________________________\tDate  ___________________</Paragraph>");
				} else {
					xamlBuilder.Append("<Paragraph xml:space=\"preserve\" KeepWithNext=\"True\">Signed by employee\t_______________________________\tDate  ___________________</Paragraph>");
				}

				xamlBuilder.Append("<Paragraph KeepWithNext=\"True\"> </Paragraph>");
				// The employer's line is last, so it takes KeepTogether only; its two text lines
				// stay on one page.
				xamlBuilder.Append("<Paragraph KeepTogether=\"True\" xml:space=\"preserve\">Signed by or on<LineBreak />behalf of employer\t_______________________________\tDate  ___________________</Paragraph>");

				xamlBuilder.Append("</FlowDocument>");
				// Any malformed fragment, including section content, makes this parse throw on the
				// worker thread.
				FlowDocument rootDocument = (FlowDocument)XamlReader.Parse(xamlBuilder.ToString());
				rootDocument.PageWidth = MeasurementUnitUtilities.ConvertToPixels(Context.ContractsSettings.PaperWidth, 96, MeasurementUnit.Inch);
				rootDocument.PageHeight = MeasurementUnitUtilities.ConvertToPixels(Context.ContractsSettings.PaperHeight, 96, MeasurementUnit.Inch);
				rootDocument.PagePadding = new Thickness(
					MeasurementUnitUtilities.ConvertToPixels(Context.ContractsSettings.LeftMargin, 96, MeasurementUnit.Inch),
					MeasurementUnitUtilities.ConvertToPixels(Context.ContractsSettings.TopMargin, 96, MeasurementUnit.Inch),
					MeasurementUnitUtilities.ConvertToPixels(Context.ContractsSettings.RightMargin, 96, MeasurementUnit.Inch),
					MeasurementUnitUtilities.ConvertToPixels(Context.ContractsSettings.BottomMargin, 96, MeasurementUnit.Inch)
				);
				rootDocument.ColumnGap = Context.ContractsSettings.ColumnSpacing;
				// Splits the usable width evenly between columns after the gaps. With 816 units of
				// width, 96 padding on each side, 2 columns and a gap of 20: (816 − 192 − 20) / 2
				// = 302.
				rootDocument.ColumnWidth = (rootDocument.PageWidth - rootDocument.PagePadding.Left - rootDocument.PagePadding.Right - (Context.ContractsSettings.ColumnSpacing * (Context.ContractsSettings.NumberOfColumns - 1))) / Context.ContractsSettings.NumberOfColumns;

				// Clears any existing file first, including the empty file GetTempFileName
				// created. If deletion fails, the exception is kept for a joining caller and
				// rendering stops.
				if (File.Exists(filePath)) {
					try {
						File.Delete(filePath);
					} catch (Exception exception) {
						error = exception;
						return;
					}
				}
				// The paginator gets the settings, this contract and the employer along with the
				// document's own paginator, and the writer pages the document through it.
				using (XpsDocument xpsDocument = new XpsDocument(filePath, FileAccess.ReadWrite)) {
					var xpsDocumentWriter = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
					xpsDocumentWriter.Write(new ContractDocumentPaginator(((IDocumentPaginatorSource)rootDocument).DocumentPaginator, Context.ContractsSettings, this, Context.Employer));
					xpsDocument.Close();
				}

				// A failure to remove the temporary logo is ignored so that it cannot fail an
				// otherwise finished render.
				if (logoPath != null) {
					try {
						File.Delete(logoPath);
					} catch { }
				}

				// Invoking an empty operation at SystemIdle lets work already queued on this
				// thread's dispatcher run first. Shutting the dispatcher down then releases it
				// before the thread ends.
				rootDocument.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new DispatcherOperationCallback(delegate { return null; }), null);
				rootDocument.Dispatcher.InvokeShutdown();
				
				// When nothing was pending beforehand, only the rebuilt sections (and content
				// rewrites) are saved. When other edits were pending, they and the rebuilt
				// sections stay unsaved for the caller.
				if (!hadContextChanges) {
					Context.SaveChanges();
				}

				#endregion

				// When the joining caller owns the dispatcher, the callback is queued and runs
				// after Join returns.
				if (dispatcher != null && dispatcherCallback != null && isCallbackQueued) {
					dispatcher.BeginInvoke(new Action(delegate { dispatcherCallback(filePath); }));
				}
				else if (dispatcher != null && dispatcherCallback != null) {
					// Otherwise the worker waits until the callback has run on the dispatcher's
					// thread; if the caller owned the dispatcher while blocked in Join, this path
					// would wait forever, hence the queued branch above.
					dispatcher.Invoke(new Action(delegate { dispatcherCallback(filePath); }));
				}
			});
			// WPF objects such as FlowDocument, XamlReader output and bitmap encoders require a
			// single-threaded apartment.
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			// Without join the method returns at once and any error is lost; with join it blocks
			// until the file is written.
			if (join) {
				thread.Join();
				if (error != null) {
					throw error;
				}
			}
		}

		/// <summary>
		/// Appends one section's heading and body, then recurses into its children in Order with
		/// the same trial and keep-together settings.
		/// </summary>
		private void AddSection(StringBuilder xamlBuilder, ContractSection section, List<int> sectionNumbering, bool isTrial, bool keepWithNext = false) {
			// A hidden title only drops the heading; the body and child sections are still
			// rendered.
			if (!section.IsTitleHidden) {
				xamlBuilder.AppendFormat(
					"<Paragraph KeepWithNext=\"true\" {1} TextAlignment=\"Left\">{0}</Paragraph>",
					section.Title.ToXmlString(),
					GetTitleParagraphAttributes(sectionNumbering.Count)
				);
			}

			// In trial mode the whole body is replaced by the grey notice, and the children below
			// each get their own notice as well.
			if (isTrial) {
				xamlBuilder.Append(
					string.Format(
						"<Paragraph Foreground=\"#808080\"{0}>{1}</Paragraph>",
						keepWithNext ? " KeepWithNext=\"True\" KeepTogether=\"True\"" : null,
						TrialParagraph
					)
				);
			} else if (!string.IsNullOrEmpty(section.Content)) {
				// Every Paragraph opening tag in the content gets KeepWithNext and KeepTogether,
				// so the block does not split across pages. The rewrite is stored back into
				// section.Content, which changes the entity itself.
				if (keepWithNext) {
					section.Content = section.Content.Replace("<Paragraph", "<Paragraph KeepWithNext=\"True\" KeepTogether=\"True\"");
				}
				// Drops self-closing empty paragraphs so they add no blank lines to the output.
				section.Content = section.Content.Replace("<Paragraph />", string.Empty);
				xamlBuilder.Append(section.Content);
			}
			
			// Child numbering counts up from zero among siblings and is appended to a copy of the
			// parent's list, so each child's list is one entry longer.
			int index = 0;
			foreach (var childSection in section.ChildSections.OrderBy(e => e.Order)) {
				AddSection(xamlBuilder, childSection, new List<int>(sectionNumbering) { index++ }, isTrial, keepWithNext);
			}
		}

		/// <summary>
		/// Builds the font attributes for a title paragraph from the Heading1 settings, in the same
		/// attribute order as the body attributes on the document root.
		/// </summary>
		private string GetTitleParagraphAttributes(int level) {
			var titleFontFamily = Context.ContractsSettings.Heading1FontFamilyName;
			var titleFontStretch = Context.ContractsSettings.Heading1FontStretch;
			var titleFontWeight = Context.ContractsSettings.Heading1FontWeight;
			var titleFontStyle = Context.ContractsSettings.Heading1FontStyle;
			var titleFontSize = Context.ContractsSettings.Heading1FontSize;
			var titleFontColor = Context.ContractsSettings.Heading1FontColor;

			return string.Format("FontFamily=\"{0}\" FontStretch=\"{1}\" FontWeight=\"{2}\" FontStyle=\"{3}\" FontSize=\"{4}\" Foreground=\"{5}\"", titleFontFamily.ToXmlString(), titleFontStretch, titleFontWeight, titleFontStyle, titleFontSize, titleFontColor);
		}

		/// <summary>
		/// Replaces every data-defined section with a fresh set built from the contract's section
		/// definition XML, evaluating conditions and variables against current values; user-defined
		/// sections are kept.
		/// </summary>
		public void Populate() {
			// ToList takes a copy first, because deleting objects changes ContractSections while
			// it is being enumerated.
			foreach (var contractSection in DataDefinedContractSections.ToList()) {
				Context.DeleteObject(contractSection);
			}

			// With a null XmlResolver, external references in the definition XML are not resolved.
			var xDoc = new XmlDocument { XmlResolver = null };
			// First throws if no definition with ContractSectionsDefinitionId exists.
			xDoc.LoadXml(Context.ContractSectionsDefinitions.First(e => e.Id == ContractSectionsDefinitionId).Content);
			AddSections(null, xDoc.DocumentElement.SelectNodes("ContractSection"), "ContractSection");
		}

		/// <summary>
		/// Walks sibling ContractSection elements and creates a ContractSection for each one that
		/// has content or children. It adds each to ContractSections and recurses with the same
		/// element name for nested sections.
		/// </summary>
		private void AddSections(ContractSection parentSection, XmlNodeList xnlSections, string xpath) {
			// Order is counted per sibling list and only for kept elements, so skipping an empty
			// element leaves no gap: of A (empty), B and C, B gets 1 and C gets 2.
			int order = 1;
			foreach (XmlElement xeSection in xnlSections) {
				// Content is read only when the Content element has a text node; the conditions
				// and variables in it are resolved before the emptiness test.
				var sectionContent = xeSection.SelectSingleNode("Content[text()]") != null ? ProcessConditionsAndVariables(xeSection.SelectSingleNode("Content").InnerText) : null;
				// An element whose resolved content is blank and that has no nested sections is
				// dropped, so a section whose conditions all fail disappears together with its
				// title.
				if (string.IsNullOrWhiteSpace(sectionContent) && xeSection.SelectNodes(xpath).Count == 0) {
					continue;
				}
				// DateTime.Parse throws on a missing or invalid DateLastUpdated, which aborts
				// Populate partway through.
				DateTime adminDateLastUpdated = DateTime.Parse(xeSection.GetAttribute("DateLastUpdated"));
				// IsTitleHidden depends only on whether the attribute is present, not on its
				// value; blank content is stored as null, and int.Parse requires a numeric Id.
				var contractSection = new ContractSection {
					Title = xeSection.GetAttribute("Title"),
					Description = xeSection.GetAttribute("Description"),
					IsTitleHidden = xeSection.HasAttribute("IsTitleHidden"),
					Content = string.IsNullOrWhiteSpace(sectionContent) ? null : HtmlToXamlConverter.ConvertHtmlToXaml(sectionContent, false),
					ParentSection = parentSection,
					Order = order++,
					AdminId = int.Parse(xeSection.GetAttribute("Id")),
					AdminDateLastUpdated = adminDateLastUpdated,
				};
				// Children are added to the same flat collection and point to their parent through
				// ParentSection.
				ContractSections.Add(contractSection);
				// The relative XPath selects only direct child ContractSection elements, one level
				// at a time.
				AddSections(contractSection, xeSection.SelectNodes(xpath), xpath);
			}
		}

		/// <summary>
		/// Turns template HTML into final HTML for one section: it resolves {{if:...}}…{{endif}}
		/// blocks, replaces variable tags with formatted property values, and removes empty
		/// elements.
		/// </summary>
		private string ProcessConditionsAndVariables(string content) {
			if (string.IsNullOrEmpty(content)) {
				return string.Empty;
			}

			// If it is empty, remove it
			content = Regex.Replace(content, @"\{\{if\:([^\}]+)\}\}\{\{endif\}\}", "");
			// Perform replacements where needed
			Regex startMatch = new Regex(@"\{\{if\:");
			Match match;
			int index;
			// Each pass resolves the block at the match and searches again one character further
			// on. Min keeps the start index within the shorter text: removing the block from
			// "x{{if:A}}y{{endif}}" leaves "x", so the index becomes 1, not 2.
			for (index = 0; (match = startMatch.Match(content, index)).Success; index = Math.Min(match.Index + 1, content.Length)) {
				content = ProcessConditionStartMatch(content, match.Index);
			}
			// Content that is only whitespace after the conditions are resolved counts as empty,
			// so AddSections can drop the section.
			if (string.IsNullOrEmpty(content.Trim())) {
				return string.Empty;
			}

			XmlDocument xmlDocument = new XmlDocument { XmlResolver = null };

			// Matches self-closing variable tags. Each one must be well-formed XML on its own, or
			// LoadXml throws.
			Regex variableRegex = new Regex(@"\<variable[^\>]+\/\>");
			MatchCollection variableMatches = variableRegex.Matches(content);
			if (variableMatches.Count > 0) {
				foreach (Match variableMatch in variableMatches) {
					// Get the property
					xmlDocument.LoadXml(variableMatch.Value);
					XmlElement xmlElement = xmlDocument.DocumentElement;
					// The property attribute is looked up on Contract first and then on Employer;
					// an unknown name gives null and an empty replacement.
					object propertyValue = GetPropertyValue(xmlElement.GetAttribute("property"));
					string replacement;
					if (propertyValue == null) {
						replacement = string.Empty;
					} else if (propertyValue is DateTime) {
						// Dates print without a time, e.g. "5 March, 2024".
						replacement = ((DateTime)propertyValue).ToString("d MMMM, yyyy");
					} else if (propertyValue is decimal) {
						decimal decimalValue = (decimal)propertyValue;
						// RateOfPay always shows at least two decimals, up to four; other decimals
						// drop trailing zeros, so 28 is shown as "28" and 37.5 as "37.5".
						replacement = decimalValue.ToString(string.Compare(xmlElement.GetAttribute("property"), "RateOfPay", StringComparison.OrdinalIgnoreCase) == 0 ? "#0.00##" : "#0.####");
					} else {
						// Multi-line values keep their line breaks as HTML br tags.
						replacement = propertyValue.ToString().Replace(Environment.NewLine, "<br />");
					}
					// Replaces every identical tag at once; a later match of the same text then
					// finds nothing left to replace.
					content = content.Replace(variableMatch.Value, replacement);
				}
			}

			// Removes elements that have no attributes and contain only whitespace or &nbsp;, such
			// as "<p>&nbsp; </p>"; elements with attributes stay.
			content = Regex.Replace(content, @"\<[A-Za-z0-9]+\>(\&nbsp\;|\s)*\<\/[A-Za-z0-9]+\>", "");

			return content.Trim();
		}

		/// <summary>
		/// Resolves the {{if:...}} block that starts at index and returns the new content. Nested
		/// blocks are resolved from the inside out, and unrecognised or unclosed blocks are left
		/// unchanged.
		/// </summary>
		private string ProcessConditionStartMatch(string content, int index) {
			Regex startMatch = new Regex(@"\{\{if\:");
			Regex endMatch = new Regex(@"\{\{endif\}\}");
			Match nextStartMatch = startMatch.Match(content, index + 1);
			Match nextEndMatch = endMatch.Match(content, index + 1);
			
			// Another {{if: before the next {{endif}} means nesting. For
			// "{{if:A}}x{{if:B}}y{{endif}}z{{endif}}", B is resolved first, then A is evaluated
			// again over the updated text.
			if (nextStartMatch.Success && nextEndMatch.Success && nextStartMatch.Index < nextEndMatch.Index) {
				content = ProcessConditionStartMatch(content, nextStartMatch.Index);
				return ProcessConditionStartMatch(content, index);
			}

			// Without a closing {{endif}} after index, the block is left as it is.
			if (nextEndMatch.Success) {
				// Lazy and Singleline: the body may span lines and ends at the first {{endif}},
				// which after nesting is resolved is the matching one.
				Regex ifMatch = new Regex(@"\{\{if\:(?<condition>[^\}]+)\}\}(?<value>.+?)\{\{endif\}\}", RegexOptions.Singleline);
				Match match = ifMatch.Match(content, index);
				string test = match.Groups["condition"].Value;
				// Bare form: a property name, optionally preceded by "!".
				if (Regex.IsMatch(test, "^!?[A-Za-z0-9\\-_]+$")) {
					bool inverse = test[0] == '!';
					if (inverse) {
						test = test.Substring(1);
					}
					object value = GetPropertyValue(test);
					// Plain "{{if:IsShiftWork}}" keeps the body only when the value is boolean
					// true. "{{if:!IsShiftWork}}" keeps it when the value is false or null. Any
					// other non-null value fails both forms.
					return content.Replace(match.Value, ((value == null && inverse || object.Equals(value, !inverse))) ? match.Groups["value"].Value : "");
				} else if (Regex.IsMatch(test, @"^[A-Za-z0-9\-_]+\s*!?=\s*.+$")) {
					Regex comparisonMatch = new Regex(@"^(?<property>[A-Za-z0-9\-_]+)\s*(?<operator>!?=)\s*(?<value>.+)$");
					Match comparison = comparisonMatch.Match(test);
					if (comparison.Groups["property"].Value == "CommencementDate") {
						Console.WriteLine(" ");
					}
					object propertyValue = GetPropertyValue(comparison.Groups["property"].Value);
					string logicalOperator = comparison.Groups["operator"].Value;
					string testValueString = comparison.Groups["value"].Value;
					object testValue = GetTestValue(comparison.Groups["property"].Value, testValueString);
					if (logicalOperator == "=") {
						// A null test value, from NULL or from a literal that failed to parse,
						// turns "=" into an emptiness check: null or empty text passes.
						if (testValue == null) {
							return content.Replace(match.Value, (propertyValue == null || propertyValue.ToString().Length == 0) ? match.Groups["value"].Value : "");
						}
						// Typed comparison through ObjectUtilities.IsEqual, with the test value
						// converted to the property's type by GetTestValue.
						return content.Replace(match.Value, ObjectUtilities.IsEqual(propertyValue, testValue) ? match.Groups["value"].Value : "");
					}
					if (logicalOperator == "!=") {
						if (testValue == null) {
							return content.Replace(match.Value, (propertyValue != null && propertyValue.ToString().Length > 0) ? match.Groups["value"].Value : "");
						}
						return content.Replace(match.Value, !ObjectUtilities.IsEqual(propertyValue, testValue) ? match.Groups["value"].Value : "");
					}
				} else if (Regex.IsMatch(test, @"^[A-Za-z0-9\-_]+\s*\&[gl]t\;=?\s*.+$")) {
					Regex comparisonMatch = new Regex(@"^(?<property>[A-Za-z0-9\-_]+)\s*(?<operator>\&[gl]t\;=?)\s*(?<value>.+)$");
					Match comparison = comparisonMatch.Match(test);
					object propertyValue = GetPropertyValue(comparison.Groups["property"].Value);
					string logicalOperator = comparison.Groups["operator"].Value;
					string testValueString = comparison.Groups["value"].Value;
					object testValue = GetTestValue(comparison.Groups["property"].Value, testValueString);
					if (logicalOperator == "&lt;") {
						return content.Replace(match.Value, ObjectUtilities.IsLessThan(propertyValue, testValue) ? match.Groups["value"].Value : "");
					}
					if (logicalOperator == "&lt;=") {
						return content.Replace(match.Value, ObjectUtilities.IsLessThanOrEqual(propertyValue, testValue) ? match.Groups["value"].Value : "");
					}
					if (logicalOperator == "&gt;") {
						return content.Replace(match.Value, ObjectUtilities.IsGreaterThan(propertyValue, testValue) ? match.Groups["value"].Value : "");
					}
					if (logicalOperator == "&gt;=") {
						return content.Replace(match.Value, ObjectUtilities.IsGreaterThanOrEqual(propertyValue, testValue) ? match.Groups["value"].Value : "");
					}
				}
			}

			// Reached when no end marker follows or the condition fits no form; the caller's loop
			// then moves past this block.
			return content;
		}

		/// <summary>
		/// Reads a public property of this contract or, failing that, of the context's employer, by
		/// exact case-sensitive name; unknown names give null. Dates are cut to midnight so
		/// comparisons ignore the time.
		/// </summary>
		private object GetPropertyValue(string propertyName) {
			var contractProperty = typeof(Contract).GetProperty(propertyName);
			object propertyValue = null;
			if (contractProperty != null) {
				propertyValue = contractProperty.GetValue(this, null);
			} else {
				var employerProperty = typeof(Employer).GetProperty(propertyName);
				if (employerProperty != null) {
					propertyValue = employerProperty.GetValue(Context.Employer, null);
				}
			}
			// A Nullable<DateTime> with a value is boxed as DateTime, so nullable dates are cut to
			// the day too; for example, 5 March 14:30 becomes 5 March 00:00.
			if (propertyValue is DateTime) {
				DateTime dateTime = (DateTime)propertyValue;
				return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);
			}
			return propertyValue;
		}

		/// <summary>
		/// Converts the right-hand side of a comparison into a value of the left property's type.
		/// Literals that fail to parse become null, and unquoted words name another property.
		/// </summary>
		private object GetTestValue(string propertyName, string testValueString) {
			// Only the exact uppercase text NULL is treated as the null literal.
			if (string.CompareOrdinal(testValueString, "NULL") == 0) {
				return null;
			}
			// Unquoted text containing any letter is read as a property name, so a date written
			// with a month name must be quoted to be taken as a literal.
			if (Regex.IsMatch(testValueString, "[A-Za-z]")) {
				if (testValueString[0] == '"' && testValueString[testValueString.Length - 1] == '"') {
					testValueString = testValueString.Substring(1, testValueString.Length - 2);
				} else {
					return GetPropertyValue(testValueString);
				}
			}
			// Only the left property's type decides the conversion; when that property is unknown
			// the raw string is returned.
			PropertyInfo propertyInfo = typeof(Contract).GetProperty(propertyName) ?? typeof(Employer).GetProperty(propertyName);
			if (propertyInfo == null) {
				return testValueString;
			}
			var propertyType = propertyInfo.PropertyType;
			object testValue = null;
			// Parsing uses the current culture and no explicit format; for example, "20" against a
			// decimal property becomes 20m.
			if (propertyType == typeof(decimal) || propertyType == typeof(decimal?)) {
				decimal testValueDecimal;
				if (decimal.TryParse(testValueString, out testValueDecimal)) {
					testValue = testValueDecimal;
				}
			} else if (propertyType == typeof(int) || propertyType == typeof(int?)) {
				int testValueInt;
				if (int.TryParse(testValueString, out testValueInt)) {
					testValue = testValueInt;
				}
			} else if (propertyType == typeof(long) || propertyType == typeof(long?)) {
				long testValueLong;
				if (long.TryParse(testValueString, out testValueLong)) {
					testValue = testValueLong;
				}
			} else if (propertyType == typeof(DateTime) || propertyType == typeof(DateTime?)) {
				DateTime testValueDateTime;
				if (DateTime.TryParse(testValueString, out testValueDateTime)) {
					testValue = new DateTime(testValueDateTime.Year, testValueDateTime.Month, testValueDateTime.Day);
				}
			} else {
				testValue = testValueString;
			}
			return testValue;
		}

		/// <summary>
		/// Removes every section through ContractSection.Delete and then the contract itself; the
		/// copy made by ToList lets the collection change during the loop.
		/// </summary>
		public void Delete() {
			foreach (ContractSection contractSection in ContractSections.ToList()) {
				contractSection.Delete(Context);
			}
			Context.DeleteObject(this);
		}

		/// <summary>
		/// Explicit IEntity implementation that exposes the EntityState inherited from
		/// EntityObject.
		/// </summary>
		EntityState IEntity.EntityState {
			get {
				return EntityState;
			}
		}
	}
}
