/*
 * Extends the partial Employee entity with values derived from its stored fields, with import and
 * export adapters, and with constructors that fill in defaults. Most getters recompute on every
 * read: address text, pronouns, status flags, employment dates, period type and the primary
 * contact details. Three values are cached instead: LineItemIdSuffix, the decompressed
 * ImportedPayslipData, and the raw text last given to PrsiSubClassName. The Import_ setters turn
 * flat imported values into a primary EmailAddress or PhoneNumber row. PrsiSubClassName turns a
 * subclass string into a PrsiType. The context constructor copies employer settings, adds the
 * entity to the context and only then seeds child rows.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.IE.Workings;
using Belvovan.Utilities;
using Belvovan.Utilities.Importing;

namespace Belvovan.IE.BrightPay.Data {
	public partial class Employee : EntityObject, INotifyAfterAdded, INotifyAfterDeleted, IEmployee, IPayslipOrEmployee, Belvovan.IE.Workings.IPayslipOrEmployee, IEntityWithContext, IEntityWithDepartmentAssociations, IEntity, IEntityWithHourlyRate, IEntityWithDailyRate, IEntityWithHourlyRates, IEntityWithDailyRates, IOnAdding, IOnSaving, IOnReverting, IHasCollectionTracking, IUpdateableImportable, IBankPayee
	{
		private bool _HasPpsNumber = true;
		/// <summary>
		/// Joins the non-empty address lines, county and Eircode, one per line, in a fixed order. A
		/// newline goes in only once something has been written, so absent parts leave no blank
		/// lines. For example, only AddressLine1 and a County give the line, then NewLine, then the
		/// county enum's ToString(). If nothing is set, the result is an empty string.
		/// </summary>
		public string FullAddress
		{
			get
			{
				var fullAddress = string.Empty;

				if (!string.IsNullOrEmpty(AddressLine1))
				{
					if (fullAddress.Length > 0) fullAddress += Environment.NewLine;
					fullAddress += AddressLine1;
				}

				if (!string.IsNullOrEmpty(AddressLine2))
				{
					if (fullAddress.Length > 0) fullAddress += Environment.NewLine;
					fullAddress += AddressLine2;
				}

				if (!string.IsNullOrEmpty(AddressLine3))
				{
					if (fullAddress.Length > 0) fullAddress += Environment.NewLine;
					fullAddress += AddressLine3;
				}

				if (!string.IsNullOrEmpty(AddressLine4))
				{
					if (fullAddress.Length > 0) fullAddress += Environment.NewLine;
					fullAddress += AddressLine4;
				}

				if (County.HasValue)
				{
					if (fullAddress.Length > 0) fullAddress += Environment.NewLine;
					fullAddress += County.Value.ToString();
				}

				if (!string.IsNullOrEmpty(Eircode))
				{
					if (fullAddress.Length > 0) fullAddress += Environment.NewLine;
					fullAddress += Eircode;
				}

				return fullAddress;
			}
		}
		public bool IsFemale
		{
			get
			{
				return Gender == Gender.Female;
			}
		}
		public string HeOrShe
		{
			get
			{
				// Any Gender other than Male gets the female form; the same holds for HimOrHer and
				// HisOrHer.
				return Gender == Gender.Male ? "he" : "she";
			}
		}
		public string HimOrHer
		{
			get
			{
				return Gender == Gender.Male ? "him" : "her";
			}
		}
		public string HisOrHer
		{
			get
			{
				return Gender == Gender.Male ? "his" : "her";
			}
		}
		public bool IsExemptFromUsc
		{
			get
			{
				return UscStatus == UscStatus.Exempt;
			}
		}
		public bool HasPayeExclusionOrder
		{
			get
			{
				// Both exclusion-order statuses count here, while HasA1Certificate is true only
				// for the A1 variant.
				return PayeStatus == PayeStatus.ExclusionOrder || PayeStatus == PayeStatus.ExclusionOrderWithA1;
			}
		}
		public bool HasA1Certificate
		{
			get
			{
				return PayeStatus == PayeStatus.ExclusionOrderWithA1;
			}
		}
		public bool IsExemptFromPrsi
		{
			get
			{
				// Any PrsiStatus other than Ordinary counts as exempt.
				return PrsiStatus != PrsiStatus.Ordinary;
			}
		}
		/// <summary>
		/// Write-only. It keeps the raw text in _lastSetPrsiSubClassName and sets PrsiType from the
		/// class letter (first character) and the subclass (second character). A null or empty
		/// value is treated as class A with a blank subclass. For example, "A8" or "A9" gives
		/// CommunityEmploymentParticipant, "A1" gives Employee, and "K" gives OfficeHolder. A
		/// letter not listed leaves PrsiType as it was.
		/// </summary>
		public string PrsiSubClassName
		{
			set
			{
				_lastSetPrsiSubClassName = value;

				var prsiClass = string.IsNullOrEmpty(value) ? 'A' : value[0];
				var prsiSubClass = !string.IsNullOrEmpty(value) && value.Length > 1 ? value[1] : ' ';

				switch (prsiClass)
				{
					case 'A':
						switch (prsiSubClass)
						{
							case '8':
							case '9':
								PrsiType = PrsiType.CommunityEmploymentParticipant;
								break;
							default:
								PrsiType = PrsiType.Employee;
								break;
						}
						break;
					case 'J':
						// Class J is split by whether the employee has reached state pension age
						// at the start of the payroll calendar.
						if (IsAtStatePensionAge(Constants.StartOfPayrollCalendar))
						{
							PrsiType = PrsiType.EmployeeAtStatePensionAge;
						}
						else
						{
							PrsiType = PrsiType.EmployeeInSubsidiaryEmployment;
						}
						break;
					case 'K':
						PrsiType = PrsiType.OfficeHolder;
						break;
					case 'M':
						// Class M is split by IsAtTaxPayerAge at the same calendar start date.
						if (IsAtTaxPayerAge(Constants.StartOfPayrollCalendar))
						{
							PrsiType = PrsiType.EmployeeWithOccupationalPension;
						}
						else
						{
							PrsiType = PrsiType.EmployerUnder16;
						}
						break;
					case 'B':
						PrsiType = PrsiType.PublicSectorClassB;
						break;
					case 'C':
						PrsiType = PrsiType.PublicSectorClassC;
						break;
					case 'D':
						PrsiType = PrsiType.PublicSectorClassD;
						break;
					case 'H':
						PrsiType = PrsiType.PublicSectorClassH;
						break;
					case 'S':
						PrsiType = PrsiType.SelfEmployed;
						break;
				}
			}
		}
		public bool IsNotYetEmployed
		{
			get
			{
				if (StartDate.HasValue)
				{
					// A start date of today counts as employed; only tomorrow or later of the
					// context's virtual current date counts as not yet employed.
					return StartDate.Value >= Context.GetVirtualCurrentDateTime().Date.AddDays(1);
				}
				
				return false;
			}
		}
		public bool IsNoLongerEmployed
		{
			get
			{
				if (LeaveDate.HasValue)
				{
					// A strict comparison, so someone whose leave date is today still counts as
					// employed until the next day.
					return LeaveDate.Value < Context.GetVirtualCurrentDateTime().Date;
				}
				
				return false;
			}
		}
		#region IPaySlipOrEmployee Members

		Belvovan.IE.Workings.PeriodType Belvovan.IE.Workings.IPayslipOrEmployee.PeriodType
		{
			get
			{
				// An explicit PeriodTypeId wins. Otherwise the association with the highest Order
				// is used, and with neither the key falls back to 5. Keys 1, 2 and 3 map to week,
				// fortnight and four-week; every other key, including the fallback 5, maps to
				// Month.
				var key = PeriodTypeId ?? (PeriodTypeAssociations.Any() ? PeriodTypeAssociations.OrderBy(e => e.Order).Last().PeriodTypeId : 5);

				switch (key)
				{
					case 1:
						return Belvovan.IE.Workings.PeriodType.Week;
					case 2:
						return Belvovan.IE.Workings.PeriodType.Fortnight;
					case 3:
						return Belvovan.IE.Workings.PeriodType.FourWeek;
					default:
						return Belvovan.IE.Workings.PeriodType.Month;
				}
			}
		}

		Belvovan.IE.Workings.CalculationBasis Belvovan.IE.Workings.IPayslipOrEmployee.CalculationBasis
		{
			get
			{
				// WeekOne becomes PeriodOne and Cumulative stays Cumulative; every other basis is
				// reported as Emergency.
				if (CalculationBasis == Data.CalculationBasis.WeekOne)
				{
					return Belvovan.IE.Workings.CalculationBasis.PeriodOne;
				}
				else if (CalculationBasis == Data.CalculationBasis.Cumulative)
				{
					return Belvovan.IE.Workings.CalculationBasis.Cumulative;
				}
				else
				{
					return Belvovan.IE.Workings.CalculationBasis.Emergency;
				}
			}
		}

		bool IPayslipOrEmployee.IsOpen
		{
			// An employee record is always reported as open.
			get { return true; }
		}

		#endregion

		/// <summary>
		/// Computed on first read and then cached in _lineItemIdSuffix, so later edits to the
		/// source fields don't change it. The order of preference is PPS number plus "-" plus
		/// EmploymentId (defaulting to "1"), then WorksNumber, then Reference. The last fallback
		/// joins the upper-cased name, surname and ddMMyyyy start date with "-", dropping blank
		/// parts. For example, Name "Ann", Surname "Lee" and no start date give "ANN-LEE".
		/// </summary>
		internal string LineItemIdSuffix
		{
			get
			{
				if (_lineItemIdSuffix == null)
				{
					if (!string.IsNullOrEmpty(PpsNumber))
					{
						_lineItemIdSuffix = PpsNumber + "-" + (EmploymentId ?? "1");
					}
					else if (!string.IsNullOrEmpty(WorksNumber))
					{
						_lineItemIdSuffix = WorksNumber;
					}
					else if (!string.IsNullOrEmpty(Reference))
					{
						_lineItemIdSuffix = Reference;
					}
					else
					{
						_lineItemIdSuffix = string.Join("-", new[]
						{
							Name.ToUpper(),
							Surname.ToUpper(),
							StartDate == null ? null : StartDate.GetValueOrDefault().ToString("ddMMyyyy")
						}.Where(e => !string.IsNullOrWhiteSpace(e)));
					}
				}
				
				return _lineItemIdSuffix;
			}
		}

		#region IEntityWithDepartmentAssociations Members

		IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations
		{
			get { return DepartmentAssociations; }
		}

		#endregion

		#region IEntityWithHourlyRates Members

		IEnumerable<HourlyRate> IEntityWithHourlyRates.HourlyRates
		{
			get { return HourlyRates; }
		}

		#endregion

		#region IEntityWithDailyRates Members

		IEnumerable<DailyRate> IEntityWithDailyRates.DailyRates
		{
			get { return DailyRates; }
		}

		#endregion

		public IEnumerable<IParentingLeave> IParentingLeaves
		{
			// Lazily concatenates the four leave collections in a fixed order: maternity,
			// paternity, adoption, then parents. The collections are read when the result is
			// enumerated.
			get { return MaternityLeaves.Cast<IParentingLeave>().Concat(PaternityLeaves).Concat(AdoptionLeaves).Concat(ParentsLeaves); }
		}

		public IEnumerable<IBenefitableItem> IBenefitableItems
		{
			get
			{
				// Presents the seven benefit collections as one sequence, in the order listed.
				return Vehicles.Cast<IBenefitableItem>()
				               .Concat(Loans)
				               .Concat(Accommodations)
				               .Concat(RemoteWorkingAllowances)
				               .Concat(TravelAndSubsistenceExpenses)
				               .Concat(AnnualBenefitableItems)
				               .Concat(OneOffBenefitableItems);
			}
		}

		public IEnumerable<ISubmittableBenefitableItem> ISubmittableBenefitableItems
		{
			get
			{
				// Only these three benefit kinds are exposed as submittable.
				return OneOffBenefitableItems.Cast<ISubmittableBenefitableItem>()
				                             .Concat(RemoteWorkingAllowances)
				                             .Concat(TravelAndSubsistenceExpenses);
			}
		}

		/// <summary>
		/// The persisted form is CompressedImportedPayslipData: a zip archive with one UTF-8 entry
		/// named "xml.zip". The getter returns null when no bytes are stored. Otherwise it unzips
		/// once and caches the text in _importedPayslipData for later reads.
		/// </summary>
		internal string ImportedPayslipData
		{
			get
			{
				if (_importedPayslipData == null)
				{
					if (CompressedImportedPayslipData == null)
					{
						return null;
					}
					
					using (var stream = new MemoryStream(CompressedImportedPayslipData))
					using (var zipFile = Ionic.Zip.ZipFile.Read(stream, new Ionic.Zip.ReadOptions { Encoding = System.Text.Encoding.UTF8 }))
					using (var memoryStream = new MemoryStream())
					{
						zipFile["xml.zip"].Extract(memoryStream);
						// Extract leaves the stream positioned at its end, so it is rewound first;
						// without this ReadToEnd would return an empty string.
						memoryStream.Seek(0, SeekOrigin.Begin);
						using (var streamReader = new StreamReader(memoryStream, System.Text.Encoding.UTF8))
						{
							_importedPayslipData = streamReader.ReadToEnd();
						}
					}
				}
				
				return _importedPayslipData;
			}
			set
			{
				// An empty string is treated like null: it clears the stored bytes. The change
				// notifications fire only when bytes existed to remove.
				_importedPayslipData = string.IsNullOrEmpty(value) ? null : value;

				if (_importedPayslipData == null)
				{
					if (CompressedImportedPayslipData != null)
					{
						OnPropertyChanging("ImportedPayslipData");
						CompressedImportedPayslipData = null;
						OnPropertyChanged("ImportedPayslipData");
					}
				}
				else
				{
					using (var zipFile = new Ionic.Zip.ZipFile())
					using (var memoryStream = new MemoryStream())
					{
						// Rezips the whole text on every non-empty set. Notifications use the
						// ImportedPayslipData name even though the compressed field is what
						// changes.
						zipFile.AddEntry("xml.zip", _importedPayslipData, System.Text.Encoding.UTF8);
						zipFile.Save(memoryStream);

						OnPropertyChanging("ImportedPayslipData");
						CompressedImportedPayslipData = memoryStream.ToArray();
						OnPropertyChanged("ImportedPayslipData");
					}
				}
			}
		}

		public string Import_EmailAddressType
		{
			get
			{
				// Returns the primary address's Type, or null when the employee has no email
				// addresses.
				return EmailAddresses.Count > 0 ? EmailAddresses.First(e => e.IsPrimary).Type : null;
			}
			set
			{
				// A primary address is created only when a non-empty value arrives and none
				// exists. A null or empty value on an existing primary address overwrites its
				// Type.
				var email = EmailAddresses.FirstOrDefault(e => e.IsPrimary);

				if (!string.IsNullOrEmpty(value) && email == null)
				{
					email = new EmailAddress { Employee = this, IsPrimary = true };
				}

				if (email != null)
				{
					email.Type = value;
				}
			}
		}

		public string Import_EmailAddress
		{
			get
			{
				return EmailAddresses.Count > 0 ? EmailAddresses.First(e => e.IsPrimary).Value : null;
			}
			set
			{
				// Null or empty values are ignored, so an existing address is never blanked by an
				// empty import cell.
				var email = EmailAddresses.FirstOrDefault(e => e.IsPrimary);

				if (!string.IsNullOrEmpty(value))
				{
					if (email == null)
					{
						email = new EmailAddress { Employee = this, IsPrimary = true };
					}

					email.Value = value;
				}
			}
		}

		public string Import_PhoneNumberType
		{
			get
			{
				return PhoneNumbers.Count > 0 ? PhoneNumbers.First(e => e.IsPrimary).Type : null;
			}
			set
			{
				// Follows the same rules as Import_EmailAddressType, applied to the primary phone
				// number.
				var phoneNumber = PhoneNumbers.FirstOrDefault(e => e.IsPrimary);

				if (!string.IsNullOrEmpty(value) && phoneNumber == null)
				{
					phoneNumber = new PhoneNumber {Employee = this, IsPrimary = true};
				}

				if (phoneNumber != null)
				{
					phoneNumber.Type = value;
				}
			}
		}

		public string Import_PhoneNumber
		{
			get
			{
				return PhoneNumbers.Count > 0 ? PhoneNumbers.First(e => e.IsPrimary).Value : null;
			}
			set
			{
				// Follows the same rules as Import_EmailAddress: an empty value leaves the stored
				// number untouched.
				var phoneNumber = PhoneNumbers.FirstOrDefault(e => e.IsPrimary);

				if (!string.IsNullOrEmpty(value))
				{
					if (phoneNumber == null)
					{
						phoneNumber = new PhoneNumber { Employee = this, IsPrimary = true };
					}

					phoneNumber.Value = value;
				}
			}
		}

		/// <summary>
		/// These Import_ values are plain in-memory holders with no backing entity field in this
		/// class. Setting them changes nothing else here.
		/// </summary>
		public string Import_EmploymentId { get; set; }

		public string Import_Department { get; set; }

		public bool? Import_HasPayeExclusionOrder { get; set; }
		public bool? Import_HasA1Certificate { get; set; }
		public bool? Import_IsExemptFromUsc { get; set; }
		public bool? Import_IsExemptFromPrsi { get; set; }

		public DateTime? Import_LeaveYearStartDate { get; set; }

		/// <summary>
		/// Up to four pairs of PRSI subclass and insurable-week count, carried for import.
		/// </summary>
		public string Import_PrsiSubclass1 { get; set; }
		public int Import_InsurableWeeks1 { get; set; }
		public string Import_PrsiSubclass2 { get; set; }
		public int Import_InsurableWeeks2 { get; set; }
		public string Import_PrsiSubclass3 { get; set; }
		public int Import_InsurableWeeks3 { get; set; }
		public string Import_PrsiSubclass4 { get; set; }
		public int Import_InsurableWeeks4 { get; set; }

		public DateTime Export_LeaveYearStartDate
		{
			// Recomputed by GetLeaveYearStartDate on each read.
			get { return GetLeaveYearStartDate(); }
		}

		public string GenderName
		{
			get { return Gender.GetDescription(); }
		}

		public string CountyName
		{
			get { return County.GetDescription(); }
		}

		public string PrimaryPhoneNumberValue 
		{
			// Sorting primary entries first means a non-primary number is returned when none is
			// marked primary, and null when the collection is empty. The same rule applies to the
			// email and emergency contact properties below.
			get { return PhoneNumbers.OrderByDescending(e => e.IsPrimary).FirstOrDefault()?.Value; }
		}

		public string PrimaryEmailAddressValue 
		{
			get { return EmailAddresses.OrderByDescending(e => e.IsPrimary).FirstOrDefault()?.Value; }
		}

		public string PrimaryEmergencyContactName 
		{
			get { return EmergencyContacts.OrderByDescending(e => e.IsPrimary).FirstOrDefault()?.Name; }
		}

		public string PrimaryEmergencyContactRelationship 
		{
			get { return EmergencyContacts.OrderByDescending(e => e.IsPrimary).FirstOrDefault()?.Relationship; }
		}

		public string PrimaryEmergencyContactPhoneNumber 
		{
			get { return EmergencyContacts.OrderByDescending(e => e.IsPrimary).FirstOrDefault()?.PhoneNumber; }
		}

		public string PrimaryEmergencyContactMobileNumber 
		{
			get { return EmergencyContacts.OrderByDescending(e => e.IsPrimary).FirstOrDefault()?.MobileNumber; }
		}

		public string PrimaryEmergencyContactAddress 
		{
			get { return EmergencyContacts.OrderByDescending(e => e.IsPrimary).FirstOrDefault()?.Address; }
		}

		public string PrimaryEmergencyContactNotes 
		{
			get { return EmergencyContacts.OrderByDescending(e => e.IsPrimary).FirstOrDefault()?.Notes; }
		}

		private bool _CloudIsSelfServiceEnabled = true;

		public Employee()
		{
			// The "N" format gives 32 hex digits with no hyphens, which are then upper-cased.
			Guid = System.Guid.NewGuid().ToString("N").ToUpper();
			Country = Country.IRL;
			Gender = Gender.Male;
			EmploymentStatus = EmploymentStatus.OnlyEmploymentInYear;
			EmploymentId = "1";
			Directorship = Directorship.None;
			CalculationBasis = CalculationBasis.Emergency;
			PayeStatus = PayeStatus.Ordinary;
			UscStatus = UscStatus.Ordinary;
			PeriodUscCutOffPoint2 = 0m;
			AnnualUscCutOffPoint2 = 0m;
			PeriodUscCutOffPoint3 = 0m;
			AnnualUscCutOffPoint3 = 0m;
			PrsiStatus = PrsiStatus.Ordinary;
			PrsiType = PrsiType.Employee;
			AscCalculationMethod = AscCalculationMethod.NotApplicable;
			AnnualLeaveEntitlementCalculationMethod = AnnualLeaveEntitlementCalculationMethod.NumberOfDaysPerYear;
			PaymentCalculationMethod = PaymentCalculationMethod.Periodly;
			PaymentMethod = PaymentMethod.CreditTransfer;
			StartingCumulativePensionSchemeType = PensionSchemeType.Prsa;
		}

		/// <summary>
		/// Creates a new hire, as opposed to a rehire, which takes the private path with isRehire
		/// true.
		/// </summary>
		public Employee(Entities context)
			: this(context, false)
		{ }

		/// <summary>
		/// Context has to be assigned before anything else, because the employer settings and works
		/// number generation both come through it.
		/// </summary>
		private Employee(Entities context, bool isRehire)
			: this()
		{
			Context = context;
			var employer = Context.Employer;

			if (employer.IsWorksNumbersGenerated)
			{
				// When the employer generates works numbers, this runs before any other employer
				// setting is copied.
				employer.GenerateWorksNumber(context, this);
			}

			IsMondayWorked = employer.IsMondayWorked;
			IsTuesdayWorked = employer.IsTuesdayWorked;
			IsWednesdayWorked = employer.IsWednesdayWorked;
			IsThursdayWorked = employer.IsThursdayWorked;
			IsFridayWorked = employer.IsFridayWorked;
			IsSaturdayWorked = employer.IsSaturdayWorked;
			IsSundayWorked = employer.IsSundayWorked;
			LeaveYearStartDay = employer.LeaveYearStartDay;
			IsAnnualLeaveCarriedOver = employer.IsAnnualLeaveCarriedOver;
			AnnualLeaveEntitlementCalculationMethod = employer.AnnualLeaveEntitlementCalculationMethod;
			NumberOfAnnualLeaveDaysInYear = employer.NumberOfAnnualLeaveDaysInYear;
			NumberOfAnnualLeaveDaysInMonth = employer.NumberOfAnnualLeaveDaysInMonth;
			NumberOfHoursInDay = employer.NumberOfHoursInDay;
			PeriodTypeId = employer.PeriodTypeId;
			PaymentCalculationMethod = employer.PaymentCalculationMethod;
			PaymentMethod = employer.PaymentMethod;

			// The entity is added to the context's Employees set before the child rows below are
			// added to its collections.
			context.Employees.AddObject(this);

			if (!isRehire)
			{
				// Only new hires get a blank primary email and phone row; a rehire gets neither.
				EmailAddresses.Add(new EmailAddress{IsPrimary = true});
				PhoneNumbers.Add(new PhoneNumber {IsPrimary = true});
			}

			if (context.Employer.Profile == EmployerProfile.ContinueMidYear)
			{
				// Employers set up to continue mid-year get one starting PRSI class row, "A1",
				// with zero weeks.
				StartingCumulativePrsiClasses.Add(new StartingCumulativePrsiClass { PrisSubclass = "A1", NumberOfWeeks = 0});
			}

			((IHasCollectionTracking)this).InitializeCollectionTracking();
		}

		internal bool IsUpdatePeriodPaymentsOnSwitch { get; set; }
	}
}
