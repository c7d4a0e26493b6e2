/*
 * Defines Entity Framework ObjectContext entities for a parent's benefit payment line on a payslip
 * and for that payment's per-department weighting rows. Each mapped scalar setter runs the same
 * steps: return if the value is unchanged, call the partial Changing hook, report the change to
 * the tracker, store the value through SetValidValue, report it changed, then call the Changed
 * hook. ParentsLeavePayment.Calculate clips the leave dates to the payslip period and, when the
 * employer pays the benefit, totals the weekly payments that fall in the period.
 * CalculateTopUpAmount then works out the employer top-up from totals the caller passes in. A
 * weighting change on an attached, owned association row triggers UpdateOtherWeightings unless
 * IsUpdating is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
	#region Entities

	[EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="ParentsLeavePayment")]
	[Serializable()]
	[DataContractAttribute(IsReference=true)]
	public partial class ParentsLeavePayment : EntityObject, IParentingLeavePayment, IDspBenefitPayment, IPayslipItem, IEntity, IPayslipItemWithDepartmentAssociations, IEntityWithDepartmentAssociations
	{
    	#region Primitive Properties
	
    	/// <summary>
    	/// Entity key. Like every setter here, the equality check stops a same-value assignment
    	/// from calling the hooks or marking the entity modified.
    	/// </summary>
    	[EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    	[DataMemberAttribute()]
    	public global::System.Int64 Id
    	{
        	get
        	{
        	    return _Id;
        	}
        	set
        	{
            	if (_Id != value)
            	{
                	OnIdChanging(value);
                	ReportPropertyChanging("Id");
                	_Id = StructuralObject.SetValidValue(value);
                	ReportPropertyChanged("Id");
                	OnIdChanged();
            	}
        	}
    	}
    	private global::System.Int64 _Id;
    	partial void OnIdChanging(global::System.Int64 value);
    	partial void OnIdChanged();
	
    	/// <summary>
    	/// Scalar key of the owning leave record, mapped next to the ParentsLeave navigation
    	/// property.
    	/// </summary>
    	[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    	[DataMemberAttribute()]
    	public global::System.Int64 ParentsLeaveId
    	{
        	get
        	{
        	    return _ParentsLeaveId;
        	}
        	set
        	{
            	if (_ParentsLeaveId != value)
            	{
                	OnParentsLeaveIdChanging(value);
                	ReportPropertyChanging("ParentsLeaveId");
                	_ParentsLeaveId = StructuralObject.SetValidValue(value);
                	ReportPropertyChanged("ParentsLeaveId");
                	OnParentsLeaveIdChanged();
            	}
        	}
    	}
    	private global::System.Int64 _ParentsLeaveId;
    	partial void OnParentsLeaveIdChanging(global::System.Int64 value);
    	partial void OnParentsLeaveIdChanged();
	
    	/// <summary>
    	/// May be null, but Calculate, CalculateTopUpAmount and CopyPayslipDepartmentAssociations
    	/// all dereference Payslip, so they need the payslip to be present.
    	/// </summary>
    	[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    	[DataMemberAttribute()]
    	public Nullable<global::System.Int64> PayslipId
    	{
        	get
        	{
        	    return _PayslipId;
        	}
        	set
        	{
            	if (_PayslipId != value)
            	{
                	OnPayslipIdChanging(value);
                	ReportPropertyChanging("PayslipId");
                	_PayslipId = StructuralObject.SetValidValue(value);
                	ReportPropertyChanged("PayslipId");
                	OnPayslipIdChanged();
            	}
        	}
    	}
    	private Nullable<global::System.Int64> _PayslipId;
    	partial void OnPayslipIdChanging(Nullable<global::System.Int64> value);
    	partial void OnPayslipIdChanged();
	
    	/// <summary>
    	/// Calculate overwrites this from the leave and payslip-period start dates.
    	/// </summary>
    	[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    	[DataMemberAttribute()]
    	public global::System.DateTime StartDate
    	{
        	get
        	{
        	    return _StartDate;
        	}
        	set
        	{
            	if (_StartDate != value)
            	{
                	OnStartDateChanging(value);
                	ReportPropertyChanging("StartDate");
                	_StartDate = StructuralObject.SetValidValue(value);
                	ReportPropertyChanged("StartDate");
                	OnStartDateChanged();
            	}
        	}
    	}
    	private global::System.DateTime _StartDate;
    	partial void OnStartDateChanging(global::System.DateTime value);
    	partial void OnStartDateChanged();
	
    	/// <summary>
    	/// Calculate overwrites this from the leave and payslip-period end dates.
    	/// </summary>
    	[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    	[DataMemberAttribute()]
    	public global::System.DateTime EndDate
    	{
        	get
        	{
        	    return _EndDate;
        	}
        	set
        	{
            	if (_EndDate != value)
            	{
                	OnEndDateChanging(value);
                	ReportPropertyChanging("EndDate");
                	_EndDate = StructuralObject.SetValidValue(value);
                	ReportPropertyChanged("EndDate");
                	OnEndDateChanged();
            	}
        	}
    	}
    	private global::System.DateTime _EndDate;
    	partial void OnEndDateChanging(global::System.DateTime value);
    	partial void OnEndDateChanged();
	
    	/// <summary>
    	/// Stored on the payment row. Calculate reads the flag from ParentsLeave, not from this
    	/// property.
    	/// </summary>
    	[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    	[DataMemberAttribute()]
    	public global::System.Boolean IsEmployerPayingBenefit
    	{
        	get
        	{
        	    return _IsEmployerPayingBenefit;
        	}
        	set
        	{
            	if (_IsEmployerPayingBenefit != value)
            	{
                	OnIsEmployerPayingBenefitChanging(value);
                	ReportPropertyChanging("IsEmployerPayingBenefit");
                	_IsEmployerPayingBenefit = StructuralObject.SetValidValue(value);
                	ReportPropertyChanged("IsEmployerPayingBenefit");
                	OnIsEmployerPayingBenefitChanged();
            	}
        	}
    	}
    	private global::System.Boolean _IsEmployerPayingBenefit;
    	partial void OnIsEmployerPayingBenefitChanging(global::System.Boolean value);
    	partial void OnIsEmployerPayingBenefitChanged();
	
    	/// <summary>
    	/// Total set by Calculate. It is zero for a scheduled payslip that is not forced, and when
    	/// the benefit is not applicable.
    	/// </summary>
    	[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    	[DataMemberAttribute()]
    	public global::System.Decimal BenefitAmount
    	{
        	get
        	{
        	    return _BenefitAmount;
        	}
        	set
        	{
            	if (_BenefitAmount != value)
            	{
                	OnBenefitAmountChanging(value);
                	ReportPropertyChanging("BenefitAmount");
                	_BenefitAmount = StructuralObject.SetValidValue(value);
                	ReportPropertyChanged("BenefitAmount");
                	OnBenefitAmountChanged();
            	}
        	}
    	}
    	private global::System.Decimal _BenefitAmount;
    	partial void OnBenefitAmountChanging(global::System.Decimal value);
    	partial void OnBenefitAmountChanged();
	
    	[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    	[DataMemberAttribute()]
    	public global::System.String BenefitDescription
    	{
        	get
        	{
        	    return _BenefitDescription;
        	}
        	set
        	{
            	if (_BenefitDescription != value)
            	{
                	OnBenefitDescriptionChanging(value);
                	ReportPropertyChanging("BenefitDescription");
                	// The true argument lets SetValidValue accept null, which matches
                	// IsNullable=true on this column.
                	_BenefitDescription = StructuralObject.SetValidValue(value, true);
                	ReportPropertyChanged("BenefitDescription");
                	OnBenefitDescriptionChanged();
            	}
        	}
    	}
    	private global::System.String _BenefitDescription;
    	partial void OnBenefitDescriptionChanging(global::System.String value);
    	partial void OnBenefitDescriptionChanged();
	
    	/// <summary>
    	/// Stored on the payment row. CalculateTopUpAmount decides using ParentsLeave.TopUpMethod
    	/// instead.
    	/// </summary>
    	[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    	[DataMemberAttribute()]
    	public global::Belvovan.IE.BrightPay.Data.TopUpMethod TopUpMethod
    	{
        	get
        	{
        	    return _TopUpMethod;
        	}
        	set
        	{
            	if (_TopUpMethod != value)
            	{
                	OnTopUpMethodChanging(value);
                	ReportPropertyChanging("TopUpMethod");
                	// The enum is validated through the int overload and cast back, so the stored
                	// value is the same enum member that was passed in.
                	_TopUpMethod = (global::Belvovan.IE.BrightPay.Data.TopUpMethod)StructuralObject.SetValidValue((int)value);
                	ReportPropertyChanged("TopUpMethod");
                	OnTopUpMethodChanged();
            	}
        	}
    	}
    	private global::Belvovan.IE.BrightPay.Data.TopUpMethod _TopUpMethod;
    	partial void OnTopUpMethodChanging(global::Belvovan.IE.BrightPay.Data.TopUpMethod value);
    	partial void OnTopUpMethodChanged();
	
    	/// <summary>
    	/// Stored on the payment row. CalculateTopUpAmount uses ParentsLeave.TopUp as the amount or
    	/// target.
    	/// </summary>
    	[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    	[DataMemberAttribute()]
    	public global::System.Decimal TopUp
    	{
        	get
        	{
        	    return _TopUp;
        	}
        	set
        	{
            	if (_TopUp != value)
            	{
                	OnTopUpChanging(value);
                	ReportPropertyChanging("TopUp");
                	_TopUp = StructuralObject.SetValidValue(value);
                	ReportPropertyChanged("TopUp");
                	OnTopUpChanged();
            	}
        	}
    	}
    	private global::System.Decimal _TopUp;
    	partial void OnTopUpChanging(global::System.Decimal value);
    	partial void OnTopUpChanged();
	
    	/// <summary>
    	/// Result written by CalculateTopUpAmount.
    	/// </summary>
    	[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    	[DataMemberAttribute()]
    	public global::System.Decimal TopUpAmount
    	{
        	get
        	{
        	    return _TopUpAmount;
        	}
        	set
        	{
            	if (_TopUpAmount != value)
            	{
                	OnTopUpAmountChanging(value);
                	ReportPropertyChanging("TopUpAmount");
                	_TopUpAmount = StructuralObject.SetValidValue(value);
                	ReportPropertyChanged("TopUpAmount");
                	OnTopUpAmountChanged();
            	}
        	}
    	}
    	private global::System.Decimal _TopUpAmount;
    	partial void OnTopUpAmountChanging(global::System.Decimal value);
    	partial void OnTopUpAmountChanged();
	
    	/// <summary>
    	/// Nullable. CalculateTopUpAmount sets it to null whenever no top-up applies.
    	/// </summary>
    	[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
    	[DataMemberAttribute()]
    	public global::System.String TopUpDescription
    	{
        	get
        	{
        	    return _TopUpDescription;
        	}
        	set
        	{
            	if (_TopUpDescription != value)
            	{
                	OnTopUpDescriptionChanging(value);
                	ReportPropertyChanging("TopUpDescription");
                	_TopUpDescription = StructuralObject.SetValidValue(value, true);
                	ReportPropertyChanged("TopUpDescription");
                	OnTopUpDescriptionChanged();
            	}
        	}
    	}
    	private global::System.String _TopUpDescription;
    	partial void OnTopUpDescriptionChanging(global::System.String value);
    	partial void OnTopUpDescriptionChanged();

    	/// <summary>
    	/// Integer ordering value. The calculations in this class do not read it.
    	/// </summary>
    	[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    	[DataMemberAttribute()]
    	public global::System.Int32 Order
    	{
        	get
        	{
        	    return _Order;
        	}
        	set
        	{
            	if (_Order != value)
            	{
                	OnOrderChanging(value);
                	ReportPropertyChanging("Order");
                	_Order = StructuralObject.SetValidValue(value);
                	ReportPropertyChanged("Order");
                	OnOrderChanged();
            	}
        	}
    	}
    	private global::System.Int32 _Order;
    	partial void OnOrderChanging(global::System.Int32 value);
    	partial void OnOrderChanged();

    	#endregion
    	
    	#region Navigation Properties
	
    	/// <summary>
    	/// Each access goes through the RelationshipManager using the relationship name and the
    	/// "ParentsLeave" role. Value is null when the related leave is not loaded or attached, and
    	/// Calculate would then fail.
    	/// </summary>
    	[XmlIgnoreAttribute()]
    	[SoapIgnoreAttribute()]
    	[DataMemberAttribute()]
    	[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "ParentsLeaveParentsLeavePayment", "ParentsLeave")]
    	public global::Belvovan.IE.BrightPay.Data.ParentsLeave ParentsLeave
    	{
        	get
        	{
        	    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.IE.BrightPay.Data.ParentsLeave>("BrightPayModel.ParentsLeaveParentsLeavePayment", "ParentsLeave").Value;
        	}
        	set
        	{
            	((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.IE.BrightPay.Data.ParentsLeave>("BrightPayModel.ParentsLeaveParentsLeavePayment", "ParentsLeave").Value = value;
        	}
    	}

    	/// <summary>
    	/// Exposes the EntityReference itself, for loading and inspection. Assigning null is
    	/// ignored, and a non-null value only initializes the reference.
    	/// </summary>
    	[BrowsableAttribute(false)]
    	[DataMemberAttribute()]
    	public EntityReference<global::Belvovan.IE.BrightPay.Data.ParentsLeave> ParentsLeaveReference
    	{
    		get
    		{
        		return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.IE.BrightPay.Data.ParentsLeave>("BrightPayModel.ParentsLeaveParentsLeavePayment", "ParentsLeave");
    		}
    		set
    		{
    			if ((value != null))
        		{
                	((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Belvovan.IE.BrightPay.Data.ParentsLeave>("BrightPayModel.ParentsLeaveParentsLeavePayment", "ParentsLeave", value);
            	}
    		}
    	}
	
    	/// <summary>
    	/// The payslip this payment appears on. Its Period and IsScheduled drive both calculation
    	/// methods.
    	/// </summary>
    	[XmlIgnoreAttribute()]
    	[SoapIgnoreAttribute()]
    	[DataMemberAttribute()]
    	[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipParentsLeavePayment", "Payslip")]
    	public global::Belvovan.IE.BrightPay.Data.Payslip Payslip
    	{
        	get
        	{
        	    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.IE.BrightPay.Data.Payslip>("BrightPayModel.PayslipParentsLeavePayment", "Payslip").Value;
        	}
        	set
        	{
            	((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.IE.BrightPay.Data.Payslip>("BrightPayModel.PayslipParentsLeavePayment", "Payslip").Value = value;
        	}
    	}

    	[BrowsableAttribute(false)]
    	[DataMemberAttribute()]
    	public EntityReference<global::Belvovan.IE.BrightPay.Data.Payslip> PayslipReference
    	{
    		get
    		{
        		return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.IE.BrightPay.Data.Payslip>("BrightPayModel.PayslipParentsLeavePayment", "Payslip");
    		}
    		set
    		{
    			if ((value != null))
        		{
                	((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Belvovan.IE.BrightPay.Data.Payslip>("BrightPayModel.PayslipParentsLeavePayment", "Payslip", value);
            	}
    		}
    	}
	
    	/// <summary>
    	/// Department weighting rows owned by this payment. As with the references, assigning null
    	/// is ignored.
    	/// </summary>
    	[XmlIgnoreAttribute()]
    	[SoapIgnoreAttribute()]
    	[DataMemberAttribute()]
    	[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "ParentsLeavePaymentParentsLeavePaymentDepartmentAssociation", "ParentsLeavePaymentDepartmentAssociation")]
    	public EntityCollection<global::Belvovan.IE.BrightPay.Data.ParentsLeavePaymentDepartmentAssociation> DepartmentAssociations
    	{
        	get
        	{
        	    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::Belvovan.IE.BrightPay.Data.ParentsLeavePaymentDepartmentAssociation>("BrightPayModel.ParentsLeavePaymentParentsLeavePaymentDepartmentAssociation", "ParentsLeavePaymentDepartmentAssociation");
        	}
        	set
        	{
            	if ((value != null))
            	{
                	((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::Belvovan.IE.BrightPay.Data.ParentsLeavePaymentDepartmentAssociation>("BrightPayModel.ParentsLeavePaymentParentsLeavePaymentDepartmentAssociation", "ParentsLeavePaymentDepartmentAssociation", value);
            	}
        	}
    	}

    	#endregion
    
    	/// <summary>
    	/// Raised at the end of CopyPayslipDepartmentAssociations, after the old rows are deleted
    	/// and the copies are added.
    	/// </summary>
    	public event EventHandler DepartmentsChanged;
    	/// <summary>
    	/// Presents the typed EntityCollection as IEnumerable&lt;IDepartmentAssociation&gt; for
    	/// interface consumers.
    	/// </summary>
    	IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;

    	/// <summary>
    	/// Adapts ParentsLeave to the IParentingLeave interface. The setter casts, so assigning an
    	/// IParentingLeave of another concrete type throws InvalidCastException, while null passes
    	/// through.
    	/// </summary>
    	public IParentingLeave ParentingLeave
    	{
    		get => ParentsLeave;
    		set => ParentsLeave = (ParentsLeave)value;
    	}
    	
    	/// <summary>
    	/// Fixed display label returned for every instance.
    	/// </summary>
    	public string Type => "Parent’s Benefit";

    	public void OnChanged()
    	{
		}
		
		/// <summary>
		/// Compares against Unchanged only, so Added, Modified, Deleted and also Detached all count
		/// as changed.
		/// </summary>
		public bool IsChanged()
		{
			return EntityState != EntityState.Unchanged;
		}

		/// <summary>
		/// Deletes first, then copies. Each new association gets the payslip row's Department and
		/// Weighting, and adding it to DepartmentAssociations links it to this payment. Weighting
		/// is assigned in the object initializer while the new row is still detached and has no
		/// owner, so OnWeightingChanged returns early and UpdateOtherWeightings is not called
		/// during the copy. This requires Payslip to be non-null.
		/// </summary>
		public void CopyPayslipDepartmentAssociations()
		{
			DeleteDepartmentAssociations(Payslip.Context);

			foreach (PayslipDepartmentAssociation association in Payslip.DepartmentAssociations)
			{
				DepartmentAssociations.Add(new ParentsLeavePaymentDepartmentAssociation
				{
					Department = association.Department,
					Weighting = association.Weighting
				});
			}
			
			DepartmentsChanged?.Invoke(this, EventArgs.Empty);
		}

		public void DeleteDepartmentAssociations(Entities context)
		{
			// ToList takes a snapshot first. DeleteObject removes each deleted entity from this
			// related collection, which would break a live enumeration of DepartmentAssociations.
			foreach (ParentsLeavePaymentDepartmentAssociation association in DepartmentAssociations.ToList())
			{
				context.DeleteObject(association);
			}
		}

		/// <summary>
		/// Fills StartDate, EndDate, BenefitAmount and BenefitDescription from ParentsLeave and
		/// Payslip.Period. The benefit is paid on dates spaced 7 days apart from
		/// BenefitFirstPaymentDate to BenefitLastPaymentDate, and each payment is treated as
		/// covering six days.
		/// </summary>
		public void Calculate(bool calculateIfInScheduledPayslip = false)
		{
			// The dates come from DateTimeUtilities.Max and Min of the leave and period bounds.
			// They are set before the scheduled-payslip check, so they are updated even when the
			// amounts are zeroed.
			StartDate = DateTimeUtilities.Max(ParentsLeave.StartDate, Payslip.Period.StartDate);
			EndDate = DateTimeUtilities.Min(ParentsLeave.EndDate, Payslip.Period.EndDate);
			
			// A scheduled payslip gets no benefit unless the caller passes
			// calculateIfInScheduledPayslip as true.
			if (!calculateIfInScheduledPayslip && Payslip.IsScheduled)
			{
				BenefitAmount = 0;
				BenefitDescription = string.Empty;
				return;
			}

			// A benefit is computed only when the leave is flagged employer-paid and has a nonzero
			// weekly amount. Otherwise the else branch marks it not applicable.
			if (ParentsLeave.IsEmployerPayingBenefit && ParentsLeave.BenefitAmount != 0)
			{
				// Steps forward in whole weeks to the first payment date on or after the period
				// start. For example, a first payment on 4 Jan with a period starting 15 Jan goes
				// 4 → 11 → 18 Jan.
				DateTime nextDate = ParentingLeave.BenefitFirstPaymentDate;

				while (nextDate < Payslip.Period.StartDate)
				{
					nextDate = nextDate.AddDays(7);
				}

				decimal benefit = 0;
				int weeks = 0;
				int proRataWeeks = 0;
				DateTime leaveEndDate = ParentsLeave.EndDate;

				// Visits each payment date that is inside the period and not after
				// BenefitLastPaymentDate. If none qualify, benefit and weeks both stay 0.
				for (; nextDate <= Payslip.Period.EndDate && nextDate <= ParentingLeave.BenefitLastPaymentDate; nextDate = nextDate.AddDays(7))
				{
					// The leave starts after this payment date, so only part of the six days is
					// paid. proRata = 6 − gap in days; for example, a leave starting 2 days after
					// the date gives 4, which pays 4/6 of the weekly amount. A gap of 6 gives 0,
					// and continue then skips weeks++, so that week is not counted.
					if (ParentsLeave.StartDate > nextDate)
					{
						int proRata = 7 - ParentsLeave.StartDate.Subtract(nextDate).Days - 1;
						if (proRata == 0)
							continue;

						// Dividing by 6m keeps the division in decimal. Integer division would
						// make 4/6 equal 0.
						benefit += ParentsLeave.BenefitAmount * (proRata / 6m);

						// Only a week paid for fewer than six days counts as pro rata.
						if (proRata < 6)
							proRataWeeks++;

					}
					else if (leaveEndDate < nextDate.AddDays(6))
					{
						// The leave ends before the sixth day after this payment date. proRata =
						// days from the date to the leave end + 1, capped at 6. For example, an
						// end 2 days after the date gives 3/6, and an end on the date itself gives
						// 1/6. An end one day before the date gives 0 and the week is skipped.
						int proRata = Math.Min(6, leaveEndDate.Subtract(nextDate).Days + 1);
						if (proRata == 0)
							continue;

						benefit += ParentsLeave.BenefitAmount * (proRata / 6m);

						if (proRata < 6)
							proRataWeeks++;
					}
					else
					{
						// Leave covers the whole six days, so the full weekly amount is added.
						benefit += ParentsLeave.BenefitAmount;
					}

					// Counts every paid week, full or partial. Skipped zero-day weeks never reach
					// this line.
					weeks++;
				}

				// When both a starting and an ending partial week fall in one period, one week is
				// dropped from the count and the pro rata note is cleared. The summed benefit is
				// not changed. For example, 3 weeks with 2 partial are described as 2 weeks.
				if (proRataWeeks == 2)
				{
					weeks--;
					proRataWeeks = 0;
				}

				BenefitAmount = benefit;
				// The description is the ToWordString of the week count, then "week" or "weeks",
				// the weekly amount formatted N02, and "per week". The suffix is "(pro rata)" for
				// a single pro-rata week and "(one week pro rata)" when there are more weeks.
				// Concatenating the null alternative adds nothing.
				BenefitDescription = weeks.ToWordString(true) + " week" +
				                     (weeks == 1 ? "" : "s") + " at €" +
				                     ParentsLeave.BenefitAmount.ToString("N02") + " per week" +
				                     (proRataWeeks > 0
					                     ? (weeks == 1 ? " (pro rata)" : " (one week pro rata)")
					                     : null);
			}
			else
			{
				// Not employer-paid, or a zero weekly amount, so the amount is zero and the
				// description is a fixed text.
				BenefitAmount = 0;
				BenefitDescription = "Not applicable";
			}
		}

		/// <summary>
		/// Sets TopUpAmount and TopUpDescription from ParentsLeave's top-up settings. The two sums
		/// come from the caller and are used only by the gross-pay method.
		/// </summary>
		public void CalculateTopUpAmount(decimal sumOfPayments, decimal sumOfDspBenefitPayments, bool calculateIfInScheduledPayslip = false)
		{
			// Same scheduled-payslip rule as in Calculate. The top-up is cleared unless the caller
			// forces calculation.
			if (!calculateIfInScheduledPayslip && Payslip.IsScheduled)
			{
				TopUpAmount = 0;
				TopUpDescription = null;
				return;
			}
			
			// No method, or a zero top-up value, means no top-up.
			if (ParentsLeave.TopUpMethod == TopUpMethod.None || ParentsLeave.TopUp == 0)
			{
				TopUpAmount = 0;
				TopUpDescription = null;
				return;
			}
			
			// The top-up is paid as a flat amount, whatever the other payments are.
			if (ParentsLeave.TopUpMethod == TopUpMethod.FixedAmount)
			{
				TopUpAmount = ParentsLeave.TopUp;
				TopUpDescription = $"Fixed amount of €{TopUpAmount:N02}.";
			}
			else if (ParentsLeave.TopUpMethod == TopUpMethod.GrossPay)
			{
				// Tops the payments and benefit up to a gross target, with a floor of zero. For
				// example, a target of 800 with payments of 500 and benefit of 262 gives 38, and
				// payments of 850 give 0. Any method value other than the three checked leaves
				// TopUpAmount and TopUpDescription as they were.
				TopUpAmount = Math.Max(0, ParentsLeave.TopUp - sumOfPayments - sumOfDspBenefitPayments);
				TopUpDescription =
					$"To achieve gross earnings of €{ParentsLeave.TopUp:N02}";
			}
		}

		/// <summary>
		/// Explicit IEntity implementation that returns the EntityObject's own state.
		/// </summary>
		EntityState IEntity.EntityState => base.EntityState;
	}

	#endregion

}

namespace Belvovan.IE.BrightPay.Data
{
    #region EntityObjects
    
	[EdmEntityType(NamespaceName="BrightPayModel", Name="ParentsLeavePaymentDepartmentAssociation")]
	[Serializable()]
	[DataContractAttribute(IsReference=true)]
	public partial class ParentsLeavePaymentDepartmentAssociation : EntityObject, IDepartmentAssociation
    {
    	#region Primitive Properties
    	/// <summary>
    	/// One half of the composite key, with DepartmentId. Only one row per payment and
    	/// department can exist.
    	/// </summary>
    	[EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    	[DataMemberAttribute()]
    	public global::System.Int64 ParentsLeavePaymentId
    	{
        	get
        	{
        	    return _ParentsLeavePaymentId;
        	}
        	set
        	{
            	if (_ParentsLeavePaymentId != value)
            	{
                	OnParentsLeavePaymentIdChanging(value);
                	ReportPropertyChanging("ParentsLeavePaymentId");
                	_ParentsLeavePaymentId = StructuralObject.SetValidValue(value);
                	ReportPropertyChanged("ParentsLeavePaymentId");
                	OnParentsLeavePaymentIdChanged();
            	}
        	}
    	}
    	private global::System.Int64 _ParentsLeavePaymentId;
    	partial void OnParentsLeavePaymentIdChanging(global::System.Int64 value);
    	partial void OnParentsLeavePaymentIdChanged();
	
    	[EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
    	[DataMemberAttribute()]
    	public global::System.Int64 DepartmentId
    	{
        	get
        	{
        	    return _DepartmentId;
        	}
        	set
        	{
            	if (_DepartmentId != value)
            	{
                	OnDepartmentIdChanging(value);
                	ReportPropertyChanging("DepartmentId");
                	_DepartmentId = StructuralObject.SetValidValue(value);
                	ReportPropertyChanged("DepartmentId");
                	OnDepartmentIdChanged();
            	}
        	}
    	}
    	private global::System.Int64 _DepartmentId;
    	partial void OnDepartmentIdChanging(global::System.Int64 value);
    	partial void OnDepartmentIdChanged();
	
    	/// <summary>
    	/// This department's share of the payment. A change reaches OnWeightingChanged below after
    	/// the new value is stored and reported.
    	/// </summary>
    	[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
    	[DataMemberAttribute()]
    	public global::System.Decimal Weighting
    	{
        	get
        	{
        	    return _Weighting;
        	}
        	set
        	{
            	if (_Weighting != value)
            	{
                	OnWeightingChanging(value);
                	ReportPropertyChanging("Weighting");
                	_Weighting = StructuralObject.SetValidValue(value);
                	ReportPropertyChanged("Weighting");
                	OnWeightingChanged();
            	}
        	}
    	}
    	private global::System.Decimal _Weighting;
    	partial void OnWeightingChanging(global::System.Decimal value);
    	partial void OnWeightingChanged();

    	/// <summary>
    	/// Runs after the new weighting is stored, so UpdateOtherWeightings sees the new value. It
    	/// returns early while IsUpdating is set, while the row is detached, or while it has no
    	/// owning payment. A caller that sets IsUpdating can therefore assign several weightings
    	/// without each one triggering the call.
    	/// </summary>
    	partial void OnWeightingChanged()
    	{
        	if (IsUpdating || EntityState == EntityState.Detached || Entity == null)
            	return;
        	    
        	this.UpdateOtherWeightings();
		}
		
    	#endregion
    	
    	#region Navigation Properties
	
    	/// <summary>
    	/// The department this weighting applies to, resolved through the RelationshipManager on
    	/// each access.
    	/// </summary>
    	[XmlIgnoreAttribute()]
    	[SoapIgnoreAttribute()]
    	[DataMemberAttribute()]
    	[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentParentsLeavePaymentDepartmentAssociation", "Department")]
    	public global::Belvovan.IE.BrightPay.Data.Department Department
    	{
        	get
        	{
        	    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.IE.BrightPay.Data.Department>("BrightPayModel.DepartmentParentsLeavePaymentDepartmentAssociation", "Department").Value;
        	}
        	set
        	{
            	((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.IE.BrightPay.Data.Department>("BrightPayModel.DepartmentParentsLeavePaymentDepartmentAssociation", "Department").Value = value;
        	}
    	}

    	[BrowsableAttribute(false)]
    	[DataMemberAttribute()]
    	public EntityReference<global::Belvovan.IE.BrightPay.Data.Department> DepartmentReference
    	{
    		get
    		{
        		return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.IE.BrightPay.Data.Department>("BrightPayModel.DepartmentParentsLeavePaymentDepartmentAssociation", "Department");
    		}
    		set
    		{
    			if ((value != null))
        		{
                	((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Belvovan.IE.BrightPay.Data.Department>("BrightPayModel.DepartmentParentsLeavePaymentDepartmentAssociation", "Department", value);
            	}
    		}
    	}
	
    	/// <summary>
    	/// The owning payment. It stays null until the row is added to a payment's
    	/// DepartmentAssociations, and OnWeightingChanged checks for that through Entity.
    	/// </summary>
    	[XmlIgnoreAttribute()]
    	[SoapIgnoreAttribute()]
    	[DataMemberAttribute()]
    	[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "ParentsLeavePaymentParentsLeavePaymentDepartmentAssociation", "ParentsLeavePayment")]
    	public global::Belvovan.IE.BrightPay.Data.ParentsLeavePayment ParentsLeavePayment
    	{
        	get
        	{
        	    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.IE.BrightPay.Data.ParentsLeavePayment>("BrightPayModel.ParentsLeavePaymentParentsLeavePaymentDepartmentAssociation", "ParentsLeavePayment").Value;
        	}
        	set
        	{
            	((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.IE.BrightPay.Data.ParentsLeavePayment>("BrightPayModel.ParentsLeavePaymentParentsLeavePaymentDepartmentAssociation", "ParentsLeavePayment").Value = value;
        	}
    	}

    	[BrowsableAttribute(false)]
    	[DataMemberAttribute()]
    	public EntityReference<global::Belvovan.IE.BrightPay.Data.ParentsLeavePayment> ParentsLeavePaymentReference
    	{
    		get
    		{
        		return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.IE.BrightPay.Data.ParentsLeavePayment>("BrightPayModel.ParentsLeavePaymentParentsLeavePaymentDepartmentAssociation", "ParentsLeavePayment");
    		}
    		set
    		{
    			if ((value != null))
        		{
                	((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Belvovan.IE.BrightPay.Data.ParentsLeavePayment>("BrightPayModel.ParentsLeavePaymentParentsLeavePaymentDepartmentAssociation", "ParentsLeavePayment", value);
            	}
    		}
    	}

    	#endregion

    	/// <summary>
    	/// The owner seen through the interface. It is null for a row that is not yet linked.
    	/// </summary>
    	public IEntityWithDepartmentAssociations Entity => ParentsLeavePayment;
    	
    	/// <summary>
    	/// Plain in-memory flag with no mapping or data-member attribute, so it is not stored or
    	/// serialized. It defaults to false.
    	/// </summary>
    	public bool IsUpdating { get; set; }
    
    }	
    #endregion
    
}
