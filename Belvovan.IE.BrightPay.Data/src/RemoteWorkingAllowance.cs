/*
 * Defines two Entity Framework entities for an employee's remote working allowance. One holds a
 * daily rate and a number of days, and splits their product into taxable and non-taxable amounts.
 * The other is a benefit row that links that allowance to a single payslip and passes the
 * allowance's amounts through. Changing the rate or the days of an attached allowance recalculates
 * both amounts. OnChanged then brings the benefit rows on the employee's open payslips in line,
 * adding or deleting rows as each payslip becomes relevant or stops being so. The payslip with the
 * earliest period end is then recalculated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using Belvovan.IE.Workings;
using Enumerable = System.Linq.Enumerable;

namespace Belvovan.IE.BrightPay.Data
{
	/// <summary>
	/// An allowance entered against one employee. Its taxable and non-taxable values are kept as
	/// stored columns, but are recomputed from DailyRate and NumberOfDays whenever either changes
	/// while the entity is tracked. Benefits holds the per-payslip rows that OnChanged creates and
	/// removes.
	/// </summary>
	[DataContract(IsReference = true)]
	[Serializable()]
	[EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="RemoteWorkingAllowance")]
	public class RemoteWorkingAllowance : EntityObject, ISubmittableBenefitableItem, IOneOffBenefitableItem, IBenefitableItem, IEmployeeItem, IEntity, INotifyAfterAdded, INotifyAfterDeleted
	{

		#region Primitive Properties
	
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
				// Assigning the current value again raises no change notifications, so the entity
				// is not marked modified. The same pattern applies to every scalar setter in both
				// classes.
				if (_Id != value)
				{
					ReportPropertyChanging("Id");
					_Id = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Id");
				}
			}
		}
		private long _Id;
	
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
					_Description = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("Description");
				}
			}
		}
		private string _Description;
	
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public decimal DailyRate
		{
			get
			{
				return _DailyRate;
			}
			set
			{
				if (_DailyRate != value)
				{
					ReportPropertyChanging("DailyRate");
					_DailyRate = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("DailyRate");
					// The hook runs after the change notifications, so CalculateValues reads the
					// new rate.
					OnDailyRateChanged();
				}
			}
		}
		private decimal _DailyRate;
		/// <summary>
		/// Skips recalculation while the entity is detached, so values materialised or set before
		/// attaching keep the stored TaxableValue and NonTaxableValue as they are.
		/// </summary>
		private void OnDailyRateChanged()
		{
			if (EntityState == EntityState.Detached)
				return;	// don't apply this logic when loading data
			CalculateValues();
		}
	
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public decimal NumberOfDays
		{
			get
			{
				return _NumberOfDays;
			}
			set
			{
				if (_NumberOfDays != value)
				{
					ReportPropertyChanging("NumberOfDays");
					_NumberOfDays = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("NumberOfDays");
					// Same detached guard as the rate hook; an attached entity gets its amounts
					// recomputed from the new day count.
					OnNumberOfDaysChanged();
				}
			}
		}
		private decimal _NumberOfDays;
		private void OnNumberOfDaysChanged()
		{
			if (EntityState == EntityState.Detached)
				return;	// don't apply this logic when loading data
			CalculateValues();
		}
	
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public decimal TaxableValue
		{
			get
			{
				return _TaxableValue;
			}
			set
			{
				if (_TaxableValue != value)
				{
					ReportPropertyChanging("TaxableValue");
					_TaxableValue = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("TaxableValue");
				}
			}
		}
		private decimal _TaxableValue;
	
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public decimal NonTaxableValue
		{
			get
			{
				return _NonTaxableValue;
			}
			set
			{
				if (_NonTaxableValue != value)
				{
					ReportPropertyChanging("NonTaxableValue");
					_NonTaxableValue = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("NonTaxableValue");
				}
			}
		}
		private decimal _NonTaxableValue;
	
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public System.DateTime Date
		{
			get
			{
				return _Date;
			}
			set
			{
				if (_Date != value)
				{
					ReportPropertyChanging("Date");
					_Date = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Date");
				}
			}
		}
		private System.DateTime _Date;
	
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<System.DateTime> OriginalDateSubmitted
		{
			get
			{
				return _OriginalDateSubmitted;
			}
			set
			{
				if (_OriginalDateSubmitted != value)
				{
					ReportPropertyChanging("OriginalDateSubmitted");
					_OriginalDateSubmitted = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("OriginalDateSubmitted");
				}
			}
		}
		private Nullable<System.DateTime> _OriginalDateSubmitted;
	
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<System.DateTime> MostRecentDateSubmitted
		{
			get
			{
				return _MostRecentDateSubmitted;
			}
			set
			{
				if (_MostRecentDateSubmitted != value)
				{
					ReportPropertyChanging("MostRecentDateSubmitted");
					_MostRecentDateSubmitted = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("MostRecentDateSubmitted");
				}
			}
		}
		private Nullable<System.DateTime> _MostRecentDateSubmitted;
	
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<BenefitableItemSubmissionMethod> MostRecentSubmissionMethod
		{
			get
			{
				return _MostRecentSubmissionMethod;
			}
			set
			{
				if (_MostRecentSubmissionMethod != value)
				{
					ReportPropertyChanging("MostRecentSubmissionMethod");
					// The nullable enum is passed through as a nullable int for validation and
					// then cast back, so null stays null.
					_MostRecentSubmissionMethod = (Nullable<BenefitableItemSubmissionMethod>)StructuralObject.SetValidValue((Nullable<int>)value);
					ReportPropertyChanged("MostRecentSubmissionMethod");
				}
			}
		}
		private Nullable<BenefitableItemSubmissionMethod> _MostRecentSubmissionMethod;

		#endregion


		#region Navigation Properties
	
		[XmlIgnore]
		[SoapIgnore]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeRemoteWorkingAllowance", "Employee")]
		public Employee Employee
		{
			get
			{
				// The navigation property resolves through the relationship manager each time it
				// is read, and gives null when no employee is related.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeRemoteWorkingAllowance", "Employee").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeRemoteWorkingAllowance", "Employee").Value = value;
			}
		}
		/// <summary>
		/// Deprecated Method for setting the related item 'Employee'. 
		///
		///Please use the navigation property, e.g. EmployeeReference.Value = relatedEmployee;
		/// </summary>
		[Browsable(false)]
		[DataMemberAttribute()]
		public EntityReference<Employee> EmployeeReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeRemoteWorkingAllowance", "Employee");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeRemoteWorkingAllowance", "Employee", value);
				}
			}
		}

		#endregion

		#region Navigation Properties
	
		[XmlIgnore]
		[SoapIgnore]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "RemoteWorkingAllowanceRemoteWorkingAllowanceBenefit", "RemoteWorkingAllowanceBenefit")]
		public EntityCollection<RemoteWorkingAllowanceBenefit> Benefits
		{
			get
			{
				// A live collection owned by the relationship manager. Deleting a benefit through
				// the context removes it from this collection, which is why Delete takes a copy
				// before looping.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<RemoteWorkingAllowanceBenefit>("BrightPayModel.RemoteWorkingAllowanceRemoteWorkingAllowanceBenefit", "RemoteWorkingAllowanceBenefit");
			}
			set
			{
			    if ((value != null))
			    {
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<RemoteWorkingAllowanceBenefit>("BrightPayModel.RemoteWorkingAllowanceRemoteWorkingAllowanceBenefit", "RemoteWorkingAllowanceBenefit", value);
				}
			}
		}

		#endregion

		string IBenefitableItem.TypeName
		{
		    get
		    {
		        return "Remote Working allowance";
		    }
		}

	    /// <summary>
	    /// Only the non-taxable part counts for submission. An allowance whose daily rate is zero
	    /// or below, or whose day count is zero, is never submittable.
	    /// </summary>
	    bool ISubmittableBenefitableItem.IsSubmittable => NonTaxableValue > 0;

	    decimal ISubmittableBenefitableItem.Value => NonTaxableValue;

	    /// <summary>
		/// Returns true if this Remote Working Allowance is submittable and has not yet been submitted.
		/// </summary>
		public bool IsFlagged
		{
			get
			{
				// An allowance in the Added state is never flagged, even when it is submittable,
				// so flagging applies only once it has been saved or loaded.
				return (EntityState != EntityState.Added)
					   && ((ISubmittableBenefitableItem)this).IsSubmittable
					   && !((ISubmittableBenefitableItem)this).OriginalDateSubmitted.HasValue;
			}
		}

		public RemoteWorkingAllowance()
		{
			// Every new allowance is dated today through the UTC-based utility, and callers may
			// then overwrite the date.
			this.Date = Utilities.DateTimeUtilities.UtcToday;
		}
		
		public RemoteWorkingAllowance( Employee employee )
			: this()
		{
			NumberOfDays = 0;
			// Setting the navigation property relates this allowance to the employee and makes
			// Employee available to OnChanged and Delete.
			this.Employee = employee;
		}

		/// <summary>
		/// Calculates the Remote Working Allowance taxable and non-taxable values using the current DailyRate and NumberOfDays.
		/// </summary>
		private void CalculateValues()
		{
			// Only the part of the daily rate above 3.20 is taxable. For example, a rate of 5.00
			// over 10 days gives (5.00 − 3.20) × 10 = 18.00, while a rate of 3.00 gives Max(0,
			// −0.20) = 0.
			TaxableValue = ( Math.Max( 0, DailyRate - 3.20m ) * NumberOfDays ).RoundToNearestPenny();
			// The non-taxable part is the rate capped at 3.20 and floored at zero. A rate of 5.00
			// over 10 days gives 3.20 × 10 = 32.00, and 3.00 gives 30.00. For any rate of zero or
			// above the two parts add up to rate × days before rounding.
			NonTaxableValue = ( Math.Max( 0, Math.Min( DailyRate, 3.20m ) ) * NumberOfDays ).RoundToNearestPenny();
			// Raises a notification under the name Value, which matches the submittable Value
			// member that mirrors NonTaxableValue.
			OnPropertyChanged( "Value" );
		}

		/// <summary>
		/// Returns whether any of the benefit items generated from this Remote Working Allowance belong to closed payslips.
		/// </summary>
		/// <returns>True if at least one benefit item is in a closed payslip; otherwise False.</returns>
		public bool HasBenefitsInClosedPayslips()
		{
			// Reads each benefit's Payslip, so each benefit is expected to have its payslip
			// related.
			return Benefits.Any( e => !e.Payslip.IsOpen );
		}

		/// <summary>
		/// Checks the current set of Remote Working Allowance values for differences with the underlying benefit items, creating or removing those items as appropriate for open payslips.
		/// </summary>
		public void OnChanged()
		{
			OnChanged(false);
		}

		/// <summary>
		/// Checks the current set of Remote Working Allowance values for differences with the underlying benefit items, creating or removing those items as appropriate for open payslips.
		/// </summary>
		public void OnChanged(bool disablePayslipCalculation)
		{
			// An allowance without an employee has no payslips to reconcile, so the method does
			// nothing.
			if (Employee == null)
				return;

			// Both open payslips that already carry a row for this allowance and open payslips it
			// is now relevant to are included, so stale rows can be removed as well as new ones
			// added. Closed payslips are filtered out and never altered. The list is sorted by
			// period end so that First() below is the earliest one.
			var relevantPayslips = Employee.Payslips.Where(e => e.IsOpen && (IsAppliedTo(e) || this.IsRelevantTo(e))).OrderBy(e => e.Period.EndDate).ToList();

			// This early return also ensures First() at the end never runs on an empty list.
			if (!relevantPayslips.Any())
				return;

			foreach (var payslip in relevantPayslips)
			{
				// Relevance is evaluated again for each payslip because the filter above also
				// admits payslips that only carry an existing row.
				bool isRelevantPayslip = this.IsRelevantTo(payslip);

				// At most one row per payslip is expected here, and only the first match is
				// considered.
				var benefit = Benefits.FirstOrDefault(e => e.PayslipId == payslip.Id);

				// Calculation is suspended while rows are added or removed, and the previous flag
				// is remembered. A payslip that the caller had already disabled stays disabled
				// afterwards.
				bool payslipWasDisabled = payslip.IsCalculationDisabled;
				if (!payslipWasDisabled)
					payslip.IsCalculationDisabled = true;

				// The new benefit is not stored in a variable. Setting both navigation properties
				// relates it to this allowance and to the payslip, which places it in Benefits and
				// in the payslip's collection.
				if (isRelevantPayslip && benefit == null)
				{   // if Remote Working Allowance is valid and is not yet processed into benefit item, then add
					// note that once payslip is closed, this must not be called again because items must remain valid
					new RemoteWorkingAllowanceBenefit { RemoteWorkingAllowance = this, Payslip = payslip };
				}
				else if (!isRelevantPayslip && benefit != null)
				{   // if Remote Working Allowance is invalid and is processed into benefit item, then remove
					// note that once payslip is closed, this must not be called again because items must remain valid
					Employee.Context.DeleteObject(benefit);
				}
				// Re-enabling happens only when this loop was the one that disabled the payslip,
				// so nesting inside a caller's own suspension is preserved.
				if (!payslipWasDisabled)
					payslip.IsCalculationDisabled = false;
			}

			// after all payslips have been setup and re-enabled, force at least one calculation so data is committed.
			if (!disablePayslipCalculation)
				relevantPayslips.First().Calculate(false, false, false);
		}

		/// <summary>
		/// Returns true if this Remote Working Allowance has a benefit item generated that applies to specified payslip.
		/// </summary>
		public bool IsAppliedTo(Payslip payslip)
		{
			// Matches on the foreign key rather than the navigation property, comparing each row's
			// RemoteWorkingAllowanceId with this Id.
			return payslip.RemoteWorkingAllowanceBenefits.Any(e => e.RemoteWorkingAllowanceId == Id);
		}

		public void Delete()
		{
			// ToList snapshots the benefits first, because each DeleteObject removes a row from
			// the live Benefits collection and changing it during enumeration would throw.
			foreach (var benefit in Benefits.ToList())
			{
				Employee.Context.DeleteObject(benefit);
			}

			// The child benefit rows are deleted before the allowance itself. Employee must be set
			// here, since both deletions go through the employee's context.
			Employee.Context.DeleteObject(this);
		}

	    /// <summary>
	    /// Exposes the entity state under the IEntity interface by forwarding to the EntityObject
	    /// state.
	    /// </summary>
	    EntityState IEntity.EntityState => EntityState;
	}

	/// <summary>
	/// One row per allowance per payslip, created and deleted by RemoteWorkingAllowance.OnChanged.
	/// Its reported amounts are not stored on the row but read from the parent allowance when asked
	/// for.
	/// </summary>
	[DataContract(IsReference = true)]
	[Serializable()]
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "RemoteWorkingAllowanceBenefit")]
	public class RemoteWorkingAllowanceBenefit : EntityObject, IOneOffBenefit, IBenefit, IPayslipItemWithDepartmentAssociations, IPayslipItem, IEntity, IEntityWithDepartmentAssociations
    {
		#region Primitive Properties
	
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
				if (_Id != value)
				{
					ReportPropertyChanging("Id");
					_Id = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Id");
				}
			}
		}
		private long _Id;
	
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public long RemoteWorkingAllowanceId
		{
			get
			{
				return _RemoteWorkingAllowanceId;
			}
			set
			{
				if (_RemoteWorkingAllowanceId != value)
				{
					ReportPropertyChanging("RemoteWorkingAllowanceId");
					_RemoteWorkingAllowanceId = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("RemoteWorkingAllowanceId");
				}
			}
		}
		private long _RemoteWorkingAllowanceId;
	
		/// <summary>
		/// Nullable at the model level, although OnChanged always creates rows with a payslip set.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<long> PayslipId
		{
			get
			{
				return _PayslipId;
			}
			set
			{
				if (_PayslipId != value)
				{
					ReportPropertyChanging("PayslipId");
					_PayslipId = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("PayslipId");
				}
			}
		}
		private Nullable<long> _PayslipId;
	
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public decimal NotionalPay
		{
			get
			{
				return _NotionalPay;
			}
			set
			{
				if (_NotionalPay != value)
				{
					ReportPropertyChanging("NotionalPay");
					_NotionalPay = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("NotionalPay");
				}
			}
		}
		private decimal _NotionalPay;
	
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public decimal NonTaxableNotionalPay
		{
			get
			{
				return _NonTaxableNotionalPay;
			}
			set
			{
				if (_NonTaxableNotionalPay != value)
				{
					ReportPropertyChanging("NonTaxableNotionalPay");
					_NonTaxableNotionalPay = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("NonTaxableNotionalPay");
				}
			}
		}
		private decimal _NonTaxableNotionalPay;
	
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public int Order
		{
			get
			{
				return _Order;
			}
			set
			{
				if (_Order != value)
				{
					ReportPropertyChanging("Order");
					_Order = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Order");
				}
			}
		}
		private int _Order;

		#endregion

		#region Navigation Properties
	
		[XmlIgnore]
		[SoapIgnore]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "RemoteWorkingAllowanceRemoteWorkingAllowanceBenefit", "RemoteWorkingAllowance")]
		public RemoteWorkingAllowance RemoteWorkingAllowance
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<RemoteWorkingAllowance>("BrightPayModel.RemoteWorkingAllowanceRemoteWorkingAllowanceBenefit", "RemoteWorkingAllowance").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<RemoteWorkingAllowance>("BrightPayModel.RemoteWorkingAllowanceRemoteWorkingAllowanceBenefit", "RemoteWorkingAllowance").Value = value;
			}
		}
		/// <summary>
		/// Deprecated Method for setting the related item 'RemoteWorkingAllowance'. 
		///
		///Please use the navigation property, e.g. RemoteWorkingAllowanceReference.Value = relatedRemoteWorkingAllowance;
		/// </summary>
		[Browsable(false)]
		[DataMemberAttribute()]
		public EntityReference<RemoteWorkingAllowance> RemoteWorkingAllowanceReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<RemoteWorkingAllowance>("BrightPayModel.RemoteWorkingAllowanceRemoteWorkingAllowanceBenefit", "RemoteWorkingAllowance");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<RemoteWorkingAllowance>("BrightPayModel.RemoteWorkingAllowanceRemoteWorkingAllowanceBenefit", "RemoteWorkingAllowance", value);
				}
			}
		}
	
		[XmlIgnore]
		[SoapIgnore]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipRemoteWorkingAllowanceBenefit", "Payslip")]
		public Payslip Payslip
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipRemoteWorkingAllowanceBenefit", "Payslip").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipRemoteWorkingAllowanceBenefit", "Payslip").Value = value;
			}
		}
		/// <summary>
		/// Deprecated Method for setting the related item 'Payslip'. 
		///
		///Please use the navigation property, e.g. PayslipReference.Value = relatedPayslip;
		/// </summary>
		[Browsable(false)]
		[DataMemberAttribute()]
		public EntityReference<Payslip> PayslipReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipRemoteWorkingAllowanceBenefit", "Payslip");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipRemoteWorkingAllowanceBenefit", "Payslip", value);
				}
			}
		}

		#endregion

		string IBenefit.TypeName
		{
			get { return "Remote Working Allowance"; }
		}

		/// <summary>
		/// Reads through to the parent allowance, so it requires RemoteWorkingAllowance to be
		/// related.
		/// </summary>
		string IBenefit.Description
		{
			get { return RemoteWorkingAllowance.Description; }
		}

		/// <summary>
		/// The one-off notional values are reported as zero regardless of the stored NotionalPay
		/// and NonTaxableNotionalPay columns.
		/// </summary>
		decimal IOneOffBenefit.NotionalValue
		{
			get { return 0; }
		}

		decimal IOneOffBenefit.NonTaxableNotionalValue
		{
			get { return 0; }
		}

		/// <summary>
		/// Both taxable amounts come live from the parent allowance. Editing the allowance's rate
		/// or days therefore changes what every linked payslip sees on its next calculation,
		/// without touching this row.
		/// </summary>
		decimal IOneOffBenefit.TaxableValue
		{
			get { return RemoteWorkingAllowance.TaxableValue; }
		}

		decimal IOneOffBenefit.NonTaxableValue
		{
			get { return RemoteWorkingAllowance.NonTaxableValue; }
		}

		decimal IOneOffBenefit.EmployeeContribution
		{
			get { return 0; }
		}

		bool IOneOffBenefit.IsMedicalInsurance
		{
			get { return false; }
		}

		bool IOneOffBenefit.IsShareBasedRemuneration
		{
			get { return false; }
		}

		/// <summary>
		/// Returns true if this object is not in an unchanged state.
		/// </summary>
		/// <returns>True if this object is not in an unchanged state; otherwise false.</returns>
		public bool IsChanged()
		{
			// True for Added, Modified and Deleted rows, and also for Detached ones, since only
			// Unchanged returns false.
			return EntityState != EntityState.Unchanged;
		}

		/// <summary>
		/// Recalculates the payslip this Remote Working Allowance Benefit belongs to.
		/// </summary>
		public void OnChanged()
		{
			// A row without a payslip triggers no calculation. The flags passed match those used
			// by RemoteWorkingAllowance.OnChanged.
			Payslip?.Calculate(false, false, false);
		}

        /// <summary>
        /// Indicates if departments/other associations have been changed.
        /// </summary>
        public event EventHandler DepartmentsChanged;

	    /// <summary>
	    /// This benefit reports no department associations, and a new empty array is returned on
	    /// each read.
	    /// </summary>
	    IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => new IDepartmentAssociation[0];

	    /// <summary>
	    /// Copying and deleting department associations do nothing for this benefit type,
	    /// consistent with the empty association list above.
	    /// </summary>
	    public void CopyPayslipDepartmentAssociations()
	    {
	    }

	    public void DeleteDepartmentAssociations(Data.Entities context)
	    {
	    }

	    EntityState IEntity.EntityState => EntityState;
	}
}
