/*
 * An Entity Framework entity for one payment line on a payslip. It holds per-deduction flags, an
 * amount, and a reverse-calculation target. Changes to the amount or to any deduction flag ask the
 * owning payslip to recalculate, but only while the entity is attached to a context.
 * ReverseCalculate adjusts Amount step by step, reading the recalculated payslip after each
 * change, until the chosen payslip total matches TargetAmount. It also stops if it detects an
 * oscillation or passes a time limit. Department weightings can be replaced with copies taken from
 * the payslip or from another payslip item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.Workings;
using Belvovan.Utilities.Importing;

namespace Belvovan.IE.BrightPay.Data
{
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PeriodPayment")]
	[Serializable()]
	[DataContractAttribute(IsReference=true)]
	public class PeriodPayment : EntityObject, ISchedulablePayslipItem, IPayslipItem, IEntity, IPayslipItemWithDepartmentAssociations, IEntityWithDepartmentAssociations, IImportablePayslipItem, IPostProcessImport
	{
		#region Primitive Properties
		/// <summary>
		/// No Metadata Documentation available.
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
				// The equality check means an assignment of the same value raises no change events
				// and records no modification. The Changing/Changed pair around the write is what
				// lets the context's change tracker see the new value.
				if (_Id != value)
				{
					ReportPropertyChanging("Id");
					_Id = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Id");
				}
			}
		}
		private long _Id;

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public long? PayslipId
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
		private long? _PayslipId;

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public decimal Amount
		{
			get
			{
				return _Amount;
			}
			set
			{
				if (_Amount != value)
				{
					ReportPropertyChanging("Amount");
					_Amount = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Amount");
					// Runs after ReportPropertyChanged, so the payslip recalculation it triggers
					// already sees the new amount.
					OnAmountChanged();
				}
			}
		}
		private decimal _Amount;

		private void OnAmountChanged()
		{
			// While detached, for example when freshly constructed, changes are stored but neither
			// the payslip nor UI listeners are notified.
			if (EntityState == EntityState.Detached)
			{
				return;
			}

			// EquivalentAnnualSalary is derived from Amount, so its listeners are told it changed
			// too.
			OnPropertyChanged("EquivalentAnnualSalary");
			OnChanged();
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsPayeDeducted
		{
			get
			{
				return _IsPayeDeducted;
			}
			set
			{
				if (_IsPayeDeducted != value)
				{
					ReportPropertyChanging("IsPayeDeducted");
					_IsPayeDeducted = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsPayeDeducted");
					OnIsPayeDeductedChanged();
				}
			}
		}
		private bool _IsPayeDeducted = true;

		private void OnIsPayeDeductedChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}

			// Each deduction flag changes what the payslip computes, so its handler recalculates
			// the payslip exactly as an amount change does.
			OnChanged();
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsEmployeePrsiDeducted
		{
			get
			{
				return _IsEmployeePrsiDeducted;
			}
			set
			{
				if (_IsEmployeePrsiDeducted != value)
				{
					ReportPropertyChanging("IsEmployeePrsiDeducted");
					_IsEmployeePrsiDeducted = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsEmployeePrsiDeducted");
					OnIsEmployeePrsiDeductedChanged();
				}
			}
		}
		private bool _IsEmployeePrsiDeducted = true;

		private void OnIsEmployeePrsiDeductedChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}

			OnChanged();
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsEmployerPrsiDeducted
		{
			get
			{
				return _IsEmployerPrsiDeducted;
			}
			set
			{
				if (_IsEmployerPrsiDeducted != value)
				{
					ReportPropertyChanging("IsEmployerPrsiDeducted");
					_IsEmployerPrsiDeducted = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsEmployerPrsiDeducted");
					OnIsEmployerPrsiDeductedChanged();
				}
			}
		}
		private bool _IsEmployerPrsiDeducted = true;

		private void OnIsEmployerPrsiDeductedChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}

			OnChanged();
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsUscDeducted
		{
			get
			{
				return _IsUscDeducted;
			}
			set
			{
				if (_IsUscDeducted != value)
				{
					ReportPropertyChanging("IsUscDeducted");
					_IsUscDeducted = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsUscDeducted");
					OnIsUscDeductedChanged();
				}
			}
		}
		private bool _IsUscDeducted = true;

		private void OnIsUscDeductedChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}

			OnChanged();
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsAscDeducted
		{
			get
			{
				return _IsAscDeducted;
			}
			set
			{
				if (_IsAscDeducted != value)
				{
					ReportPropertyChanging("IsAscDeducted");
					_IsAscDeducted = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsAscDeducted");
					OnIsAscDeductedChanged();
				}
			}
		}
		private bool _IsAscDeducted = true;

		private void OnIsAscDeductedChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}

			OnChanged();
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsPensionDeducted
		{
			get
			{
				return _IsPensionDeducted;
			}
			set
			{
				if (_IsPensionDeducted != value)
				{
					ReportPropertyChanging("IsPensionDeducted");
					_IsPensionDeducted = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsPensionDeducted");
					OnIsPensionDeductedChanged();
				}
			}
		}
		private bool _IsPensionDeducted = true;

		private void OnIsPensionDeductedChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}

			OnChanged();
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsVisibleOnPayslip
		{
			get
			{
				return _IsVisibleOnPayslip;
			}
			set
			{
				if (_IsVisibleOnPayslip != value)
				{
					ReportPropertyChanging("IsVisibleOnPayslip");
					_IsVisibleOnPayslip = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsVisibleOnPayslip");
				}
			}
		}
		private bool _IsVisibleOnPayslip = true;

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string DescriptionOnPayslip
		{
			get
			{
				return _DescriptionOnPayslip;
			}
			set
			{
				if (_DescriptionOnPayslip != value)
				{
					ReportPropertyChanging("DescriptionOnPayslip");
					// The second argument lets this property hold null, matching IsNullable=true
					// on the mapping.
					_DescriptionOnPayslip = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("DescriptionOnPayslip");
				}
			}
		}
		private string _DescriptionOnPayslip;

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public ReverseCalculationTarget ReverseCalculationTarget
		{
			get
			{
				return _ReverseCalculationTarget;
			}
			set
			{
				if (_ReverseCalculationTarget != value)
				{
					ReportPropertyChanging("ReverseCalculationTarget");
					// The enum is validated and stored through its int value.
					_ReverseCalculationTarget = (ReverseCalculationTarget)StructuralObject.SetValidValue((int)value);
					ReportPropertyChanged("ReverseCalculationTarget");
					OnReverseCalculationTargetChanged();
				}
			}
		}
		private ReverseCalculationTarget _ReverseCalculationTarget;

		private void OnReverseCalculationTargetChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}

			// A new target kind makes any previously reached target stale, so the persistent flag
			// is cleared.
			IsTargetAmountPersistent = false;
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public decimal? TargetAmount
		{
			get
			{
				return _TargetAmount;
			}
			set
			{
				if (_TargetAmount != value)
				{
					ReportPropertyChanging("TargetAmount");
					_TargetAmount = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("TargetAmount");
					OnTargetAmountChanged();
				}
			}
		}
		private decimal? _TargetAmount;

		private void OnTargetAmountChanged()
		{
			if (EntityState == EntityState.Detached)
			{
				return;
			}

			// Same rule as for the target kind: any new target value must be reached again before
			// it counts as persistent.
			IsTargetAmountPersistent = false;
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsTargetAmountPersistent
		{
			get
			{
				return _IsTargetAmountPersistent;
			}
			set
			{
				if (_IsTargetAmountPersistent != value)
				{
					ReportPropertyChanging("IsTargetAmountPersistent");
					_IsTargetAmountPersistent = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsTargetAmountPersistent");
				}
			}
		}
		private bool _IsTargetAmountPersistent;

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsZeroisedWhenRepeated
		{
			get
			{
				return _IsZeroisedWhenRepeated;
			}
			set
			{
				if (_IsZeroisedWhenRepeated != value)
				{
					ReportPropertyChanging("IsZeroisedWhenRepeated");
					_IsZeroisedWhenRepeated = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsZeroisedWhenRepeated");
				}
			}
		}
		private bool _IsZeroisedWhenRepeated;

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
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

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnoreAttribute()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PeriodPaymentPeriodPaymentDepartmentAssociation", "PeriodPaymentDepartmentAssociation")]
		public EntityCollection<PeriodPaymentDepartmentAssociation> DepartmentAssociations
		{
			get
			{
				// The collection is resolved through the relationship manager on every read, and
				// the setter only initialises it when given a non-null collection.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PeriodPaymentDepartmentAssociation>("BrightPayModel.PeriodPaymentPeriodPaymentDepartmentAssociation", "PeriodPaymentDepartmentAssociation");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PeriodPaymentDepartmentAssociation>("BrightPayModel.PeriodPaymentPeriodPaymentDepartmentAssociation", "PeriodPaymentDepartmentAssociation", value);
				}
			}
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnoreAttribute()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipPeriodPayment", "Payslip")]
		public Payslip Payslip
		{
			get
			{
				// Returns the referenced payslip, or null when the relationship has no value; most
				// methods below dereference it without a null check.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPeriodPayment", "Payslip").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPeriodPayment", "Payslip").Value = value;
			}
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[DataMemberAttribute()]
		[BrowsableAttribute(false)]
		public EntityReference<Payslip> PayslipReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPeriodPayment", "Payslip");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipPeriodPayment", "Payslip", value);
				}
			}
		}

		#endregion
		#region Value logic
		
		IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;

		/// <summary>
		/// The pension flag is not part of this test; only PAYE, both PRSI flags, USC and ASC
		/// count.
		/// </summary>
		public bool HasLiability => IsPayeDeducted || IsEmployeePrsiDeducted || IsEmployerPrsiDeducted || IsUscDeducted || IsAscDeducted;

		/// <summary>
		/// Scales the per-period amount by the number of periods in a year before rounding: an
		/// amount of 1000 on a period type with 12 in a year gives 12000. Payslip and its Period
		/// must be loaded.
		/// </summary>
		public decimal EquivalentAnnualSalary => (Amount * Payslip.Period.Type.NumberInYear).RoundToNearestPound();

		/// <summary>
		/// Set only for the duration of ReverseCalculate, so ValidateIsTargetAmountPersistent
		/// ignores the intermediate amounts the search passes through.
		/// </summary>
		private bool _isReverseCalculating;

		public event EventHandler DepartmentsChanged;

		public PeriodPayment()
		{
			// Runs while the new entity is still detached, so the change handler returns early and
			// IsTargetAmountPersistent is left untouched.
			ReverseCalculationTarget = ReverseCalculationTarget.NetPay;
		}

		/// <summary>
		/// Call this method if the state of the period payment changes so total net and paye gets recalculated
		/// </summary>
		public void OnChanged()
		{
			// Does nothing when no payslip is attached.
			Payslip?.Calculate(false, false, false);
		}

		public bool IsChanged()
		{
			// Detached entities also report true here, as do added, modified and deleted ones.
			return EntityState != EntityState.Unchanged;
		}

		/// <summary>
		/// Copy the department associations from the payslip to the period payment overriding
		/// any existing period payment department associations.
		/// </summary>
		public void CopyPayslipDepartmentAssociations()
		{
			// Requires Payslip to be set, since its context is used for the deletes.
			DeleteDepartmentAssociations(Payslip.Context);

			foreach (PayslipDepartmentAssociation payslipDepartmentAssociation in Payslip.DepartmentAssociations)
			{
				DepartmentAssociations.Add(new PeriodPaymentDepartmentAssociation
				{
					Department = payslipDepartmentAssociation.Department,
					Weighting = payslipDepartmentAssociation.Weighting
				});
			}

			// Only this copy raises DepartmentsChanged; CopyDepartmentAssociations below does not.
			DepartmentsChanged?.Invoke(this, EventArgs.Empty);
		}

		public void CopyDepartmentAssociations(Entities context, IPayslipItemWithDepartmentAssociations payslipItem)
		{
			// Existing associations are deleted first, so the result holds only the copies, each
			// with the source's department and weighting.
			DeleteDepartmentAssociations(context);

			foreach (IDepartmentAssociation departmentAssociation in payslipItem.DepartmentAssociations)
			{
				DepartmentAssociations.Add(new PeriodPaymentDepartmentAssociation
				{
					Department = departmentAssociation.Department,
					Weighting = departmentAssociation.Weighting
				});
			}
		}

		public void DeleteDepartmentAssociations(Entities context)
		{
			// ToList takes a snapshot, because deleting an association detaches it from
			// DepartmentAssociations and would otherwise change the collection during enumeration.
			foreach (PeriodPaymentDepartmentAssociation departmentAssociation in DepartmentAssociations.ToList())
			{
				context.DeleteObject(departmentAssociation);
			}
		}

		/// <summary>
		/// Returns false without touching anything when there is no target. Otherwise it returns
		/// true if the search ends by matching or by breaking out of an oscillation, and false if
		/// it timed out.
		/// </summary>
		public bool ReverseCalculate()
		{
			if (TargetAmount == null)
			{
				return false;
			}

			// Must be cleared again on every exit path; the loop below only leaves by break, so
			// the reset further down is always reached.
			_isReverseCalculating = true;

			// Set the amount to the difference in the target amount and the total of all other period payments
			decimal subtract = Payslip.PeriodPayments.Where(e => e.Id != Id).Sum(e => e.Amount);

			// Starting guess: the target scaled by a factor that depends on the target kind, minus
			// the amounts of every other payment on the payslip.
			decimal amount = TargetAmount.Value *
				(ReverseCalculationTarget == ReverseCalculationTarget.CostToEmployer ? 0.91m : 1.24m) - subtract;

			// Holds the last three amounts tried, not differences, and is used to detect
			// back-and-forth oscillation.
			var differences = new Queue<decimal>(3);
			bool timedOut = false;

			// Bounds the search at 2.5 seconds of wall-clock time, because each iteration
			// recalculates the whole payslip.
			var stopwatch = Stopwatch.StartNew();
			TimeSpan timeout = TimeSpan.FromMilliseconds(2500);

			bool amountHasChanged = false;
			do
			{
				if (stopwatch.Elapsed > timeout)
				{
					timedOut = true;
					break;
				}

				// Records whether any iteration gave the setter a different value. An unchanged
				// Amount raises no recalculation, which the check after the loop makes up for.
				if (!amountHasChanged && Amount != amount)
				{
					amountHasChanged = true;
				}

				// Setting Amount triggers the payslip recalculation through OnAmountChanged, so
				// the totals read on the next line reflect this guess.
				Amount = amount;

				// Positive when the chosen payslip total is below the target, negative when above.
				// TakeHomePay compares against Payslip.Pay.
				decimal difference = TargetAmount.Value -
				                     (ReverseCalculationTarget == ReverseCalculationTarget.NetPay
					                     ? Payslip.NetPay
					                     : ReverseCalculationTarget == ReverseCalculationTarget.TakeHomePay
						                     ? Payslip.Pay
						                     : Payslip.CostToEmployer);

				decimal proximity = Math.Abs(difference);
				// The match tolerance is a twentieth of a cent.
				if (proximity < 0.0005m)
				{
					break; // This is close enough to be considered a match
				}

				if (differences.Count == 3)
				{
					differences.Dequeue();
				}

				// The oldest amount is dropped first so the queue never holds more than three.
				differences.Enqueue(amount);

				// Oldest equal to newest, with the middle amount within about a euro, means the
				// search is alternating between two amounts. The larger of the two is kept and the
				// loop ends.
				if (differences.Count == 3 && differences.ElementAt(0) == differences.ElementAt(2) &&
				    Math.Abs(differences.ElementAt(2) - differences.ElementAt(1)) < 1.005m)
				{
					// Stuck in a loop. Go for the highest amount.

					// When the pensions deduction went aver 20% the tax started going down 4/5c, so it stuck in a loop
					Amount = Math.Max(differences.ElementAt(1), differences.ElementAt(2));
					break;
				}

				// The step is half of the smallest power-of-two multiple of 0.0005 that exceeds
				// the distance, signed toward the target. With a distance of 0.003, multiples 2
				// and 4 give 0.001 and 0.002, which are too small, and 8 gives 0.004, so the
				// amount moves by 0.002.
				for (long multiple = 2; multiple < int.MaxValue; multiple *= 2)
				{
					if (proximity < 0.0005m * multiple)
					{
						amount += 0.0005m * multiple / (difference < 0 ? -2 : 2);
						break;
					}
				}
			} while (true);

			// If every assignment matched the existing amount, no recalculation ever ran, so the
			// payslip is recalculated here to keep its totals current.
			if (!amountHasChanged)
			{
				// If the amount didn't change then force a recalculation of the payslip
				Payslip.Calculate(false, false, false);
			}

			_isReverseCalculating = false;

			// A timed-out search has not reached the target, so the target is no longer treated as
			// persistent.
			if (timedOut)
			{
				IsTargetAmountPersistent = false;
			}

			return !timedOut;
		}

		/// <summary>
		/// Keeps IsTargetAmountPersistent true only while the payslip total for the chosen target
		/// is still within one cent of TargetAmount. Returns early if the flag is already false or
		/// a reverse calculation is running.
		/// </summary>
		internal void ValidateIsTargetAmountPersistent()
		{
			// If the target amount is persistent check that the target amount still matches target property
			if (!IsTargetAmountPersistent || _isReverseCalculating)
			{
				return;
			}

			// A persistent target with no target amount cannot be met, so the flag is cleared.
			if (TargetAmount == null)
			{
				IsTargetAmountPersistent = false;
				return;
			}

			// Each target kind compares the same payslip total that ReverseCalculate aims at, with
			// the looser one-cent tolerance.
			if (ReverseCalculationTarget == ReverseCalculationTarget.NetPay)
			{
				if (Math.Abs(Payslip.NetPay - TargetAmount.Value) > 0.01m)
				{
					IsTargetAmountPersistent = false;
					return;
				}
			}

			if (ReverseCalculationTarget == ReverseCalculationTarget.TakeHomePay)
			{
				if (Math.Abs(Payslip.Pay - TargetAmount.Value) > 0.01m)
				{
					IsTargetAmountPersistent = false;
					return;
				}
			}

			if (ReverseCalculationTarget == ReverseCalculationTarget.CostToEmployer)
			{
				if (Math.Abs(Payslip.CostToEmployer - TargetAmount.Value) > 0.01m)
				{
					IsTargetAmountPersistent = false;
					return;
				}
			}
		}


		/// <summary>
		/// Implemented explicitly, so the line number is reachable only through IPostProcessImport.
		/// </summary>
		long IPostProcessImport.ImportLineNumber { get; set; }

		public Dictionary<string, object> ImportValues { get; set; }

		/// <summary>
		/// Exposes the base EntityObject state to code that sees this object only as an IEntity.
		/// </summary>
		EntityState IEntity.EntityState => base.EntityState;

		#endregion
	}
}
