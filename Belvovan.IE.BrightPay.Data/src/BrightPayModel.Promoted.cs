/*
 * Adds persisted scalar properties to the Payslip entity: PRSI subclass names, LPT, ASC, SSP
 * inputs and results, zero-pay refund handling, daily and hourly rates, previous-employment totals
 * and CSO fields, each paired with a flag whose name ends in Persistent. Every setter follows one
 * pattern: compare with the current value, call ReportPropertyChanging, store the value through
 * StructuralObject.SetValidValue, then call ReportPropertyChanged, so Entity Framework change
 * tracking records the edit. A few setters then run a hook. Once the entity is attached to a
 * context, that hook either raises a notification for a derived property or reruns CalculateSsp.
 */
namespace Belvovan.IE.BrightPay.Data
{
	using System.Data.Entity;
	using System.Data.Entity.Core.Objects.DataClasses;
	using System.Runtime.Serialization;
	using Belvovan.IE.Workings;

	public partial class Payslip : EntityObject, IPayslip, Belvovan.BrightPay.Cloud.Data.ICloudPayslip
	{
		/// <summary>
		/// DataMember lets DataContractSerializer read and write this property, and it does so
		/// through the setter. IsNullable = true here matches the second argument of SetValidValue
		/// below, which lets a null string through.
		/// </summary>
		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		public string EmployeePrsiSubclassName
		{
			get { return this._EmployeePrsiSubclassName; }
			set
			{
				// Assigning the value the property already holds is a no-op: no change events are
				// raised and the entity is not marked modified. The string != compares contents,
				// not references.
				if (this._EmployeePrsiSubclassName != value)
				{
					// Changing must be reported before the field is overwritten, because the state
					// manager reads the original value at this point. Changed is reported only
					// after the new value is stored.
					this.ReportPropertyChanging("EmployeePrsiSubclassName");
					// Passing true tells SetValidValue that null is allowed. With false, a null
					// string would throw instead of being stored.
					this._EmployeePrsiSubclassName = StructuralObject.SetValidValue(value, true);
					this.ReportPropertyChanged("EmployeePrsiSubclassName");
					// The hook runs after change tracking has fully recorded the new value, so
					// anything it notifies sees the updated name.
					OnEmployeePrsiSubclassNameChanged();
				}
			}
		}

		/// <summary>
		/// Raises PropertyChanged for EmployeePrsiSubclassDisplayName, so bound views re-read that
		/// value when the underlying name changes. StructuralObject.OnPropertyChanged only
		/// notifies; it does not report a tracked change or mark the entity modified.
		/// </summary>
		private void OnEmployeePrsiSubclassNameChanged()
		{
			// ignore for new objects
			if (EntityState == EntityState.Detached)
			{
				// A Detached entity is not yet in a context, for example while it is being
				// constructed or deserialized through these setters. In that state the
				// notification is skipped.
				return;
			}

			this.OnPropertyChanged("EmployeePrsiSubclassDisplayName");
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		public string EmployerPrsiSubclassName
		{
			get { return this._EmployerPrsiSubclassName; }
			set
			{
				// Unlike the employee name, this setter calls no hook, so no display-name
				// notification follows a change here.
				if (this._EmployerPrsiSubclassName != value)
				{
					this.ReportPropertyChanging("EmployerPrsiSubclassName");
					this._EmployerPrsiSubclassName = StructuralObject.SetValidValue(value, true);
					this.ReportPropertyChanged("EmployerPrsiSubclassName");
				}
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public bool IsPrsiSettingsPersistent
		{
			get { return this._IsPrsiSettingsPersistent; }
			set
			{
				if (this._IsPrsiSettingsPersistent != value)
				{
					this.ReportPropertyChanging("IsPrsiSettingsPersistent");
					// For non-nullable value types, SetValidValue returns its argument unchanged,
					// so the flag is stored exactly as given.
					this._IsPrsiSettingsPersistent = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("IsPrsiSettingsPersistent");
				}
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public decimal AnnualLpt
		{
			get { return this._AnnualLpt; }
			set
			{
				if (this._AnnualLpt != value)
				{
					this.ReportPropertyChanging("AnnualLpt");
					// A plain decimal column that cannot be null; any decimal value, including
					// zero or a negative, is stored without checks.
					this._AnnualLpt = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("AnnualLpt");
				}
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public bool IsLptSettingsPersistent
		{
			get { return this._IsLptSettingsPersistent; }
			set
			{
				if (this._IsLptSettingsPersistent != value)
				{
					this.ReportPropertyChanging("IsLptSettingsPersistent");
					this._IsLptSettingsPersistent = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("IsLptSettingsPersistent");
				}
			}
		}

		/// <summary>
		/// The enum is mapped as an integer column, as the cast to int in the setter shows.
		/// </summary>
		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public AscCalculationMethod AscCalculationMethod
		{
			get { return this._AscCalculationMethod; }
			set
			{
				if (this._AscCalculationMethod != value)
				{
					this.ReportPropertyChanging("AscCalculationMethod");
					// The enum is cast to int for SetValidValue and cast back. Any integer is
					// accepted, so a value with no named member is stored as is; there is no range
					// check.
					this._AscCalculationMethod = (AscCalculationMethod)StructuralObject.SetValidValue((int)value);
					this.ReportPropertyChanged("AscCalculationMethod");
				}
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public bool IsAscSettingsPersistent
		{
			get { return this._IsAscSettingsPersistent; }
			set
			{
				if (this._IsAscSettingsPersistent != value)
				{
					this.ReportPropertyChanging("IsAscSettingsPersistent");
					this._IsAscSettingsPersistent = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("IsAscSettingsPersistent");
				}
			}
		}

		/// <summary>
		/// This is one of four SSP inputs whose setters trigger CalculateSsp. The others are
		/// SspTypicalWeeklyPay, SspTypicalWorkingDaysPerWeek and SspRequestedDays.
		/// </summary>
		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public bool SspIsEligible
		{
			get { return this._SspIsEligible; }
			set
			{
				if (this._SspIsEligible != value)
				{
					this.ReportPropertyChanging("SspIsEligible");
					this._SspIsEligible = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("SspIsEligible");
					// Recalculation runs only when the value actually changed, because the
					// equality check above returns early otherwise.
					OnSspIsEligibleChanged();
				}
			}
		}

		/// <summary>
		/// Skipped while Detached, so setting several SSP inputs on a new or deserialized payslip
		/// does not recalculate after each one. Once the payslip is attached, every single input
		/// change triggers a full CalculateSsp.
		/// </summary>
		private void OnSspIsEligibleChanged()
		{
			// ignore for new objects
			if (EntityState == EntityState.Detached) return;
			CalculateSsp();
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public decimal SspTypicalWeeklyPay
		{
			get { return this._SspTypicalWeeklyPay; }
			set
			{
				if (this._SspTypicalWeeklyPay != value)
				{
					this.ReportPropertyChanging("SspTypicalWeeklyPay");
					this._SspTypicalWeeklyPay = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("SspTypicalWeeklyPay");
					// The hook follows ReportPropertyChanged, so CalculateSsp reads the new weekly
					// pay.
					OnSspTypicalWeeklyPayChanged();
				}
			}
		}

		private void OnSspTypicalWeeklyPayChanged()
		{
			// ignore for new objects
			if (EntityState == EntityState.Detached) return;
			CalculateSsp();
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public decimal SspTypicalWorkingDaysPerWeek
		{
			get { return this._SspTypicalWorkingDaysPerWeek; }
			set
			{
				if (this._SspTypicalWorkingDaysPerWeek != value)
				{
					this.ReportPropertyChanging("SspTypicalWorkingDaysPerWeek");
					this._SspTypicalWorkingDaysPerWeek = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("SspTypicalWorkingDaysPerWeek");
					// As with the other SSP inputs, the recalculation sees the already-stored
					// days-per-week value.
					OnSspTypicalWorkingDaysPerWeekChanged();
				}
			}
		}

		private void OnSspTypicalWorkingDaysPerWeekChanged()
		{
			// ignore for new objects
			if (EntityState == EntityState.Detached) return;
			CalculateSsp();
		}

		/// <summary>
		/// Null is a distinct value from zero here: with lifted comparison, null != 0m is true.
		/// Moving from null to 0 therefore counts as a change and reruns CalculateSsp.
		/// </summary>
		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		public decimal? SspRequestedDays
		{
			get { return this._SspRequestedDays; }
			set
			{
				if (this._SspRequestedDays != value)
				{
					this.ReportPropertyChanging("SspRequestedDays");
					// SetValidValue for decimal? returns its argument unchanged, so null is stored
					// as null.
					this._SspRequestedDays = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("SspRequestedDays");
					OnSspRequestedDaysChanged();
				}
			}
		}

		private void OnSspRequestedDaysChanged()
		{
			// ignore for new objects
			if (EntityState == EntityState.Detached) return;
			CalculateSsp();
		}

		/// <summary>
		/// SspAllowedDays and Ssp call no hook in their setters, so assigning them cannot loop back
		/// into CalculateSsp.
		/// </summary>
		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public decimal SspAllowedDays
		{
			get { return this._SspAllowedDays; }
			set
			{
				if (this._SspAllowedDays != value)
				{
					this.ReportPropertyChanging("SspAllowedDays");
					this._SspAllowedDays = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("SspAllowedDays");
				}
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public decimal Ssp
		{
			get { return this._Ssp; }
			set
			{
				if (this._Ssp != value)
				{
					this.ReportPropertyChanging("Ssp");
					// Ssp still goes through change tracking, so a changed amount marks an
					// attached entity modified and raises PropertyChanged.
					this._Ssp = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("Ssp");
				}
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public bool IsSspSettingsPersistent
		{
			get { return this._IsSspSettingsPersistent; }
			set
			{
				if (this._IsSspSettingsPersistent != value)
				{
					this.ReportPropertyChanging("IsSspSettingsPersistent");
					this._IsSspSettingsPersistent = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("IsSspSettingsPersistent");
				}
			}
		}

		/// <summary>
		/// The pair below follows the same pattern as the other Persistent pairs: a value plus a
		/// flag, each tracked independently.
		/// </summary>
		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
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

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public bool IsZeroPaySettingsPersistent
		{
			get { return this._IsZeroPaySettingsPersistent; }
			set
			{
				if (this._IsZeroPaySettingsPersistent != value)
				{
					this.ReportPropertyChanging("IsZeroPaySettingsPersistent");
					this._IsZeroPaySettingsPersistent = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("IsZeroPaySettingsPersistent");
				}
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public decimal DailyRate
		{
			get { return this._DailyRate; }
			set
			{
				if (this._DailyRate != value)
				{
					this.ReportPropertyChanging("DailyRate");
					// No recalculation is triggered here; a change to DailyRate only raises change
					// tracking and notifications.
					this._DailyRate = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("DailyRate");
				}
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public bool IsDailyRatePersistent
		{
			get { return this._IsDailyRatePersistent; }
			set
			{
				if (this._IsDailyRatePersistent != value)
				{
					this.ReportPropertyChanging("IsDailyRatePersistent");
					this._IsDailyRatePersistent = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("IsDailyRatePersistent");
				}
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public decimal HourlyRate
		{
			get { return this._HourlyRate; }
			set
			{
				if (this._HourlyRate != value)
				{
					this.ReportPropertyChanging("HourlyRate");
					// HourlyRate is handled like DailyRate: changing one does not update the
					// other.
					this._HourlyRate = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("HourlyRate");
				}
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public bool IsHourlyRatePersistent
		{
			get { return this._IsHourlyRatePersistent; }
			set
			{
				if (this._IsHourlyRatePersistent != value)
				{
					this.ReportPropertyChanging("IsHourlyRatePersistent");
					this._IsHourlyRatePersistent = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("IsHourlyRatePersistent");
				}
			}
		}

		/// <summary>
		/// This flag has no matching value property in this class; it is a plain tracked boolean.
		/// </summary>
		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public bool IsDepartmentAssociationsPersistent
		{
			get { return this._IsDepartmentAssociationsPersistent; }
			set
			{
				if (this._IsDepartmentAssociationsPersistent != value)
				{
					this.ReportPropertyChanging("IsDepartmentAssociationsPersistent");
					this._IsDepartmentAssociationsPersistent = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("IsDepartmentAssociationsPersistent");
				}
			}
		}

		/// <summary>
		/// The previous-employment totals that follow are plain decimal columns with no hooks.
		/// Changing one does not recalculate anything in this class.
		/// </summary>
		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public decimal PreviousEmploymentPayeablePay
		{
			get { return this._PreviousEmploymentPayeablePay; }
			set
			{
				if (this._PreviousEmploymentPayeablePay != value)
				{
					this.ReportPropertyChanging("PreviousEmploymentPayeablePay");
					this._PreviousEmploymentPayeablePay = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("PreviousEmploymentPayeablePay");
				}
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public decimal PreviousEmploymentPaye
		{
			get { return this._PreviousEmploymentPaye; }
			set
			{
				if (this._PreviousEmploymentPaye != value)
				{
					this.ReportPropertyChanging("PreviousEmploymentPaye");
					this._PreviousEmploymentPaye = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("PreviousEmploymentPaye");
				}
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public decimal PreviousEmploymentUscablePay
		{
			get { return this._PreviousEmploymentUscablePay; }
			set
			{
				if (this._PreviousEmploymentUscablePay != value)
				{
					this.ReportPropertyChanging("PreviousEmploymentUscablePay");
					this._PreviousEmploymentUscablePay = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("PreviousEmploymentUscablePay");
				}
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public decimal PreviousEmploymentUsc
		{
			get { return this._PreviousEmploymentUsc; }
			set
			{
				if (this._PreviousEmploymentUsc != value)
				{
					this.ReportPropertyChanging("PreviousEmploymentUsc");
					this._PreviousEmploymentUsc = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("PreviousEmploymentUsc");
				}
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public decimal PreviousEmploymentAscablePay
		{
			get { return this._PreviousEmploymentAscablePay; }
			set
			{
				if (this._PreviousEmploymentAscablePay != value)
				{
					this.ReportPropertyChanging("PreviousEmploymentAscablePay");
					this._PreviousEmploymentAscablePay = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("PreviousEmploymentAscablePay");
				}
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public decimal PreviousEmploymentAsc
		{
			get { return this._PreviousEmploymentAsc; }
			set
			{
				if (this._PreviousEmploymentAsc != value)
				{
					this.ReportPropertyChanging("PreviousEmploymentAsc");
					this._PreviousEmploymentAsc = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("PreviousEmploymentAsc");
				}
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public decimal PreviousEmploymentSspAllowedDays
		{
			get { return this._PreviousEmploymentSspAllowedDays; }
			set
			{
				if (this._PreviousEmploymentSspAllowedDays != value)
				{
					this.ReportPropertyChanging("PreviousEmploymentSspAllowedDays");
					this._PreviousEmploymentSspAllowedDays = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("PreviousEmploymentSspAllowedDays");
				}
			}
		}

		/// <summary>
		/// Stored as an int; SetValidValue returns it unchanged, so negative counts are not
		/// rejected.
		/// </summary>
		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public int PreviousEmploymentEmergencyWeeks
		{
			get { return this._PreviousEmploymentEmergencyWeeks; }
			set
			{
				if (this._PreviousEmploymentEmergencyWeeks != value)
				{
					this.ReportPropertyChanging("PreviousEmploymentEmergencyWeeks");
					this._PreviousEmploymentEmergencyWeeks = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("PreviousEmploymentEmergencyWeeks");
				}
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public bool IsPreviousEmploymentPersistent
		{
			get { return this._IsPreviousEmploymentPersistent; }
			set
			{
				if (this._IsPreviousEmploymentPersistent != value)
				{
					this.ReportPropertyChanging("IsPreviousEmploymentPersistent");
					this._IsPreviousEmploymentPersistent = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("IsPreviousEmploymentPersistent");
				}
			}
		}

		/// <summary>
		/// A nullable enum mapped as a nullable integer column; null is stored as null.
		/// </summary>
		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		public CsoRole? CsoRole
		{
			get { return this._CsoRole; }
			set
			{
				// Lifted comparison means null versus any value counts as a change, and null
				// versus null does not.
				if (this._CsoRole != value)
				{
					this.ReportPropertyChanging("CsoRole");
					// The value is converted to int?, passed through SetValidValue, and cast back
					// to CsoRole?. For example, null gives default(int?), so null is stored; a
					// role whose underlying value is 2 becomes (int?)2 and then (CsoRole?)2.
					// SetValidValue is called twice with the same input, once for the null test
					// and once for the result.
					this._CsoRole = StructuralObject.SetValidValue(value.HasValue ? (int?)value.GetValueOrDefault() : default(int?)) == null ? null : (CsoRole?)StructuralObject.SetValidValue(value.HasValue ? (int?)value.GetValueOrDefault() : default(int?));
					this.ReportPropertyChanged("CsoRole");
				}
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
		public CsoJobType? CsoJobType
		{
			get { return this._CsoJobType; }
			set
			{
				if (this._CsoJobType != value)
				{
					this.ReportPropertyChanging("CsoJobType");
					// Same conversion as CsoRole: null stays null, and any other value round-trips
					// through int? without a range check.
					this._CsoJobType = StructuralObject.SetValidValue(value.HasValue ? (int?)value.GetValueOrDefault() : default(int?)) == null ? null : (CsoJobType?)StructuralObject.SetValidValue(value.HasValue ? (int?)value.GetValueOrDefault() : default(int?));
					this.ReportPropertyChanged("CsoJobType");
				}
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public decimal CsoHoursPerWeek
		{
			get { return this._CsoHoursPerWeek; }
			set
			{
				if (this._CsoHoursPerWeek != value)
				{
					this.ReportPropertyChanging("CsoHoursPerWeek");
					// Hours per week are stored as given; no recalculation or validation happens
					// in this setter.
					this._CsoHoursPerWeek = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("CsoHoursPerWeek");
				}
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public bool CsoIsMinimumWage
		{
			get { return this._CsoIsMinimumWage; }
			set
			{
				if (this._CsoIsMinimumWage != value)
				{
					// The last CSO field follows the standard tracked-setter pattern with no hook.
					this.ReportPropertyChanging("CsoIsMinimumWage");
					this._CsoIsMinimumWage = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("CsoIsMinimumWage");
				}
			}
		}
	}
}
