/*
 * Records a statutory pay payment that ties one adoption leave to a payslip, stored as an Entity
 * Framework entity whose scalar setters raise change notifications and partial hooks. Calculate
 * first clamps StartDate and EndDate to the overlap of the leave and the payslip period. It then
 * keeps an overridden amount as it is, sets zero with an explanatory Description for scheduled
 * payslips or failed eligibility checks, or, for the pay-weeks method, sums a capped weekly rate
 * over each pay week. Changing Amount on an attached, overridden payment calls Calculate on the
 * payslip. Department associations are rebuilt from the payslip's own and announced through
 * DepartmentsChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities;
using Data = Belvovan.UK.BrightPay.Data;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Data.Entity.Core.Objects.DataClasses;

namespace Belvovan.UK.BrightPay.Data
{
 [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="AdditionalStatutoryPaternityPayForAdoptionPayment")]
 [Serializable()]
 [DataContractAttribute(IsReference=true)]
 public partial class AdditionalStatutoryPaternityPayForAdoptionPayment : EntityObject, IStatutoryParentingPayPayment, IEntity
 {
  #region Primitive Properties
    /// <summary>
    /// Gets or sets the id.
    /// </summary>
    /// <value>The id.</value>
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
    // The equality check means assigning the current value fires no hooks and no notifications.
    // When the value does change, the order is: the Changing hook, ReportPropertyChanging, the
    // assignment, ReportPropertyChanged, then the Changed hook. Every scalar property below
    // follows this pattern.
    if( _Id != value )
    {
     OnIdChanging(value);
     ReportPropertyChanging("Id");
     // Id is the entity key (EntityKeyProperty=true), so it identifies this row to the context.
     _Id = StructuralObject.SetValidValue(value);
     ReportPropertyChanged("Id");
     OnIdChanged();
    }
   }
  }
  private long _Id;
  partial void OnIdChanging(long value);
  partial void OnIdChanged();
    /// <summary>
    /// Gets or sets the additional paternity leave for adoption id.
    /// </summary>
    /// <value>The additional paternity leave for adoption id.</value>
  [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
  [DataMemberAttribute()]
  public long AdditionalPaternityLeaveForAdoptionId
  {
   get
   {
    return _AdditionalPaternityLeaveForAdoptionId;
   }
   set
   {
    if (_AdditionalPaternityLeaveForAdoptionId != value)
    {
     OnAdditionalPaternityLeaveForAdoptionIdChanging(value);
     ReportPropertyChanging("AdditionalPaternityLeaveForAdoptionId");
     _AdditionalPaternityLeaveForAdoptionId = StructuralObject.SetValidValue(value);
     ReportPropertyChanged("AdditionalPaternityLeaveForAdoptionId");
     OnAdditionalPaternityLeaveForAdoptionIdChanged();
    }
   }
  }
  private long _AdditionalPaternityLeaveForAdoptionId;
  partial void OnAdditionalPaternityLeaveForAdoptionIdChanging(long value);
  partial void OnAdditionalPaternityLeaveForAdoptionIdChanged();
    /// <summary>
    /// Gets or sets the payslip id.
    /// </summary>
    /// <value>The payslip id.</value>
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
     OnPayslipIdChanging(value);
     ReportPropertyChanging("PayslipId");
     // PayslipId is nullable, so a payment can exist without being attached to a payslip.
     _PayslipId = StructuralObject.SetValidValue(value);
     ReportPropertyChanged("PayslipId");
     OnPayslipIdChanged();
    }
   }
  }
  private Nullable<long> _PayslipId;
  partial void OnPayslipIdChanging(Nullable<long> value);
  partial void OnPayslipIdChanged();
    /// <summary>
    /// Gets or sets the start date.
    /// </summary>
    /// <value>The start date.</value>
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
     // Calculate overwrites this on every call with the later of the leave start and the payslip
     // period start.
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
    /// Gets or sets the end date.
    /// </summary>
    /// <value>The end date.</value>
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
     // Calculate overwrites this on every call with the earlier of the leave end and the payslip
     // period end.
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
    /// Gets or sets the description.
    /// </summary>
    /// <value>The description.</value>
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
     OnDescriptionChanging(value);
     ReportPropertyChanging("Description");
     // The second argument to SetValidValue marks the string as nullable, so null is stored rather
     // than rejected.
     _Description = StructuralObject.SetValidValue(value, true);
     ReportPropertyChanged("Description");
     OnDescriptionChanged();
    }
   }
  }
  private string _Description;
  partial void OnDescriptionChanging(string value);
  partial void OnDescriptionChanged();
    /// <summary>
    /// Gets or sets the order.
    /// </summary>
    /// <value>The order.</value>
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
     OnOrderChanging(value);
     ReportPropertyChanging("Order");
     // Order is stored and notified like the other scalars, but nothing in this class reads it.
     _Order = StructuralObject.SetValidValue(value);
     ReportPropertyChanged("Order");
     OnOrderChanged();
    }
   }
  }
  private int _Order;
  partial void OnOrderChanging(int value);
  partial void OnOrderChanged();
    /// <summary>
    /// Gets or sets the amount.
    /// </summary>
    /// <value>The amount.</value>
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
     OnAmountChanging(value);
     ReportPropertyChanging("Amount");
     // The assignment runs OnAmountChanged, which can call Calculate on the payslip.
     _Amount = StructuralObject.SetValidValue(value);
     ReportPropertyChanged("Amount");
     OnAmountChanged();
    }
   }
  }
  private decimal _Amount;
  partial void OnAmountChanging(decimal value);
  partial void OnAmountChanged();
    /// <summary>
    /// Gets or sets the is amount overridden.
    /// </summary>
    /// <value>The is amount overridden.</value>
  [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
  [DataMemberAttribute()]
  public bool IsAmountOverridden
  {
   get
   {
    return _IsAmountOverridden;
   }
   set
   {
    if (_IsAmountOverridden != value)
    {
     OnIsAmountOverriddenChanging(value);
     ReportPropertyChanging("IsAmountOverridden");
     // While this flag is true, Calculate refreshes only the dates and leaves Amount and
     // Description as they are.
     _IsAmountOverridden = StructuralObject.SetValidValue(value);
     ReportPropertyChanged("IsAmountOverridden");
     OnIsAmountOverriddenChanged();
    }
   }
  }
  private bool _IsAmountOverridden;
  partial void OnIsAmountOverriddenChanging(bool value);
  partial void OnIsAmountOverriddenChanged();
  #endregion
  #region Navigation Properties

  /// <summary>
  /// No Metadata Documentation available.
  /// </summary>
  [XmlIgnore]
  [SoapIgnore]
  [DataMemberAttribute()]
  [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AdditionalPaternityLeaveForAdoptionAdditionalStatutoryPaternityPayForAdoptionPayment", "AdditionalPaternityLeaveForAdoption")]
  public AdditionalPaternityLeaveForAdoption AdditionalPaternityLeaveForAdoption
  {
   get
   {
    // Reads the related leave through the relationship manager rather than a stored field, so the
    // value is null until the reference is loaded or assigned.
    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AdditionalPaternityLeaveForAdoption>("BrightPayModel.AdditionalPaternityLeaveForAdoptionAdditionalStatutoryPaternityPayForAdoptionPayment", "AdditionalPaternityLeaveForAdoption").Value;
   }
   set
   {
    ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AdditionalPaternityLeaveForAdoption>("BrightPayModel.AdditionalPaternityLeaveForAdoptionAdditionalStatutoryPaternityPayForAdoptionPayment", "AdditionalPaternityLeaveForAdoption").Value = value;
   }
  }
  /// <summary>
  /// No Metadata Documentation available.
  /// </summary>
  [BrowsableAttribute(false)]
  [DataMemberAttribute()]
  public EntityReference<AdditionalPaternityLeaveForAdoption> AdditionalPaternityLeaveForAdoptionReference
  {
   get
   {
    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AdditionalPaternityLeaveForAdoption>("BrightPayModel.AdditionalPaternityLeaveForAdoptionAdditionalStatutoryPaternityPayForAdoptionPayment", "AdditionalPaternityLeaveForAdoption");
   }
   set
   {
        // A null reference object is ignored rather than clearing the relationship; setting
        // AdditionalPaternityLeaveForAdoption to null is the way to clear it.
        if ((value != null))
        {
            ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<AdditionalPaternityLeaveForAdoption>("BrightPayModel.AdditionalPaternityLeaveForAdoptionAdditionalStatutoryPaternityPayForAdoptionPayment", "AdditionalPaternityLeaveForAdoption", value);
        }
   }
  }
  /// <summary>
  /// No Metadata Documentation available.
  /// </summary>
  [XmlIgnore]
  [SoapIgnore]
  [DataMemberAttribute()]
  [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AdditionalStatutoryPaternityPayForAdoptionPaymentAdditionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociation", "AdditionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociation")]
  public EntityCollection<AdditionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociation> DepartmentAssociations
  {
   get
   {
    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdditionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociation>("BrightPayModel.AdditionalStatutoryPaternityPayForAdoptionPaymentAdditionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociation", "AdditionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociation");
   }
   set
   {
        // As with the references, assigning null leaves the existing collection untouched.
        if ((value != null))
        {
            ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AdditionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociation>("BrightPayModel.AdditionalStatutoryPaternityPayForAdoptionPaymentAdditionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociation", "AdditionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociation", value);
        }
   }
  }

  /// <summary>
  /// No Metadata Documentation available.
  /// </summary>
  [XmlIgnore]
  [SoapIgnore]
  [DataMemberAttribute()]
  [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipAdditionalStatutoryPaternityPayForAdoptionPayment", "Payslip")]
  public Payslip Payslip
  {
   get
   {
    // Calculate and OnAmountChanged both dereference this, so the payslip must be set before
    // either runs.
    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAdditionalStatutoryPaternityPayForAdoptionPayment", "Payslip").Value;
   }
   set
   {
    ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAdditionalStatutoryPaternityPayForAdoptionPayment", "Payslip").Value = value;
   }
  }
  /// <summary>
  /// No Metadata Documentation available.
  /// </summary>
  [BrowsableAttribute(false)]
  [DataMemberAttribute()]
  public EntityReference<Payslip> PayslipReference
  {
   get
   {
    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAdditionalStatutoryPaternityPayForAdoptionPayment", "Payslip");
   }
   set
   {
        // A null value is ignored; setting Payslip to null clears the relationship instead.
        if ((value != null))
        {
            ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipAdditionalStatutoryPaternityPayForAdoptionPayment", "Payslip", value);
        }
   }
  }
  #endregion

  #region IDepartmentAssociations Members

  /// <summary>
  /// Raised only by CopyPayslipDepartmentAssociations, once all of the new associations have been
  /// added.
  /// </summary>
  public event EventHandler DepartmentsChanged;

  /// <summary>
  /// Gets the department associations.
  /// </summary>
  /// <value>The department associations.</value>
  public IEnumerable<IDepartmentAssociation> IDepartmentAssociations
  {
    get
    {
      // Returns the live entity collection typed as the interface, so callers see later additions
      // and deletions.
      return DepartmentAssociations;
    }
  }
  #endregion

  #region IStatutoryParentingPayPayment Members

  /// <summary>
  /// Gets or sets the parenting leave.
  /// </summary>
  /// <value>The parenting leave.</value>
  public IParentingLeave ParentingLeave
  {
    get
    {
      // Exposes the concrete leave through the interface, and Calculate relies on it for the
      // payment method and the leave dates.
      return AdditionalPaternityLeaveForAdoption;
    }
    set
    {
      // The cast throws InvalidCastException for any other IParentingLeave implementation. Null
      // passes through and clears the relationship.
      AdditionalPaternityLeaveForAdoption = (AdditionalPaternityLeaveForAdoption)value;
    }
  }

  public string Type
  {
    // A fixed label for this payment kind. It is not stored in the entity.
    get { return "Additional Statutory Paternity Pay (Adoption)"; }
  }

  /// <summary>
  /// Called when [amount changed].
  /// </summary>
  partial void OnAmountChanged()
  {
    // Detached entities return early, so values set before the entity joins a context never reach
    // the payslip.
    if (EntityState == System.Data.Entity.EntityState.Detached)
      return;
    // Calculate returns before assigning Amount when the amount is overridden, so this call runs
    // only when Amount is set from outside Calculate.
    if (IsAmountOverridden)
      Payslip.Calculate();
  }

  #endregion

  /// <summary>
  /// Has an empty body, so callers get no side effect from it.
  /// </summary>
  public void OnChanged()
  {
  }

  public bool IsChanged()
  {
    // Any state other than Unchanged counts as changed, including Added, Modified, Deleted and
    // Detached.
    return EntityState != System.Data.Entity.EntityState.Unchanged;
  }

  /// <summary>
  /// Existing associations are deleted through the payslip's context before any copies are added,
  /// so the payment ends up with exactly the payslip's departments and weightings.
  /// </summary>
  public void CopyPayslipDepartmentAssociations()
  {
    // Delete itself's existing department associations.
    DeleteDepartmentAssociations(Payslip.Context);
    // Create new department associations.
    foreach (var item in Payslip.DepartmentAssociations)
    {
      // Only Department and Weighting are copied. The new association is linked to this payment by
      // being added to its collection.
      DepartmentAssociations.Add(new AdditionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociation() { Department = item.Department, Weighting = item.Weighting });
    }
    // Raised only when a handler is attached, and only once per copy rather than once per
    // association.
    if (DepartmentsChanged != null) DepartmentsChanged(this, EventArgs.Empty);
  }

  public void DeleteDepartmentAssociations(Entities context)
  {
    // ToList takes a snapshot, so deleting objects through the context does not change the
    // sequence being iterated.
    foreach (var item in DepartmentAssociations.ToList())
    {
      context.DeleteObject(item);
    }
  }

  public void Calculate(bool calculateIfInScheduledPayslip = false)
  {
    // The dates are clamped before the override check so they stay current even when Amount is
    // fixed by hand. For example, leave from 1 March to 30 June with a payslip period of 1 to 31
    // March gives 1 March to 31 March.
    StartDate = Belvovan.Utilities.DateTimeUtilities.Max(AdditionalPaternityLeaveForAdoption.StartDate, Payslip.Period.StartDate);
    EndDate = Belvovan.Utilities.DateTimeUtilities.Min(AdditionalPaternityLeaveForAdoption.EndDate, Payslip.Period.EndDate);

    if (IsAmountOverridden)
      return;

    // A scheduled payslip gets a zero amount unless the caller sets calculateIfInScheduledPayslip.
    // This branch leaves Description unchanged.
    if (!calculateIfInScheduledPayslip && Payslip.IsScheduled)
    {
      Amount = 0;
      return;
    }

    // 175 days is 25 weeks. For example, an employee who started on 1 January reaches 25 June
    // after adding 175 days, so any matching week that ends on or after 25 June passes this check,
    // and an earlier one fails it. A null start date skips the test.
    if (AdditionalPaternityLeaveForAdoption.Employee.StartDate != null && AdditionalPaternityLeaveForAdoption.Employee.StartDate.Value.AddDays(175) > AdditionalPaternityLeaveForAdoption.MatchingWeek.AddDays(6))
    {
      Description = String.Format("The employee is not entitled to ASPP because {0} has not been in employment for long enough (the 26th week of employment must be in or before the matching week).", Payslip.Employee.GetHeOrShe());
      Amount = 0;
      return;
    }

    if (AdditionalPaternityLeaveForAdoption.Employee.LeaveDate != null)
    {
      // Eligibility fails only when the leave date falls more than six days before the Saturday
      // returned for the statutory pay period. A null leave date skips the test.
      if (AdditionalPaternityLeaveForAdoption.Employee.LeaveDate.Value < AdditionalPaternityLeaveForAdoption.GetSaturdayBeforeStatutoryPayPeriod().AddDays(-6))
      {
        Description = String.Format("The employee is not entitled to ASPP because {0} employment ceased in the week before ASPP was due to start.", Payslip.Employee.GetHisOrHer());
        Amount = 0;
        return;
      }
    }

    // The same weekly figure is used for the qualifying test and as the base for the 90% rate.
    decimal employeeWeeklyPay = AdditionalPaternityLeaveForAdoption.GetUsedAverageWeeklyEarnings();

    // Each failed check sets Description and zeroes Amount before returning, so later checks never
    // overwrite the reason.
    if (!AdditionalPaternityLeaveForAdoption.IsQualifyingAverageWeeklyEarnings(employeeWeeklyPay, AdditionalPaternityLeaveForAdoption.MatchingDate))
    {
      Description = String.Format("The employee is not entitled to ASPP because {0} average weekly earnings are not high enough (sufficient historical data to calculate average weekly earnings may not be available).", Payslip.Employee.GetHisOrHer());
      Amount = 0;
      return;
    }

    // Only the pay-weeks method computes an amount here. For any other method, Amount and
    // Description keep their earlier values after the dates are refreshed. The 90% figure is
    // rounded up to the penny, so average weekly earnings of 200.00 give 180.00.
    if (this.ParentingLeave.StatutoryPaymentMethodId == Data.StatutoryPaymentMethodId.UsePayWeeks)
    {
      // 90% of the employee's average weekly earnings up to the ASPP weekly rate.

      decimal employeeWeeklyPayStatutory = (employeeWeeklyPay * .9M).RoundUpPenny();

      // periodDate marks the last day of each seven-day pay week counted from the leave start. It
      // steps forward until it reaches the payslip period. For example, a leave starting 1 March
      // gives 7 March, then 14 and 21, and stops at 21 March when the period starts on 20 March.
      var periodDate = this.ParentingLeave.StartDate.AddDays(6);
      while (periodDate < Payslip.Period.StartDate)
      {
        periodDate = periodDate.AddDays(7);
      }

      int payPeriod = 0;
      int rightToKeepInTouchWithoutChangingEntitlement = 0;
      int sspWeeks = 0;
      bool isPartWeek = false;
      decimal amount = 0M;

      // A week is counted only if it ends inside both the payslip period and the leave, and starts
      // on or before the last day of the adoption pay period.
      while (periodDate <= Payslip.Period.EndDate && periodDate <= ParentingLeave.EndDate && periodDate.AddDays(-6) <= this.AdditionalPaternityLeaveForAdoption.LastDayOfApp)
      {
        // Takes the rate with the latest key on or before the week's first day, so the rate in
        // force when the week began applies. First throws InvalidOperationException if no key is
        // that early.
        var rate = Constants.Aspp.WeeklyRates.OrderByDescending(e => e.Key).First(e => e.Key <= periodDate.AddDays(-6));

        // The weekly amount is 90% of earnings, capped at the applicable rate. For example, 180.00
        // against a rate of 150.00 gives 150.00.
        decimal reducedEmployeePayStatutory = Math.Min(rate.Value, employeeWeeklyPayStatutory);

        // The SSP clash is tested first, so a week that both clashes with SSP and exceeds the
        // keep-in-touch allowance is counted only as an SSP week. Neither kind of week adds to the
        // amount.
        if (AdditionalPaternityLeaveForAdoption.IsClashingWithSspPayDays(periodDate))
          sspWeeks++;
        else if (AdditionalPaternityLeaveForAdoption.IsOverKeepInTouchAllowance(periodDate))
          rightToKeepInTouchWithoutChangingEntitlement++;
        else
        {
          payPeriod++;
          if (periodDate > AdditionalPaternityLeaveForAdoption.LastDayOfApp)
          {
            // A week that starts before the last day of the adoption pay period but ends after it
            // is prorated. For example, a week running 1 to 7 June with a last day of 3 June pays
            // (3 - 1 + 1) = 3 days, so 3/7 of the weekly amount, rounded up to the penny.
            amount += (reducedEmployeePayStatutory * (decimal)(AdditionalPaternityLeaveForAdoption.LastDayOfApp.Subtract(periodDate.AddDays(-6)).Days + 1) / 7).RoundUpPenny();
            isPartWeek = true;
          }
          else
            amount += reducedEmployeePayStatutory;
        }

        // Advances to the end of the next pay week. The loop stops at the first week that fails
        // any of the three bounds.
        periodDate = periodDate.AddDays(7);
      }

      // The second format argument drops the plural "s" only when exactly one week was paid.
      Description = String.Format("{0} pay week{1}", payPeriod.ToWordString(true), payPeriod == 1 ? "" : "s");

      // The notes below are appended in a fixed order: part week, then SSP weeks, then
      // keep-in-touch weeks.
      if (isPartWeek)
        Description = Description + " (includes a part week payment due to end date of the Adoption Pay Period)";

      if (sspWeeks > 0)
        Description = Description + String.Format(" (employee was not entitled to ASPP in {0} week{1} due to receiving SSP in the same week)", sspWeeks.ToWordString(false), sspWeeks == 1 ? "" : "s");

      if (rightToKeepInTouchWithoutChangingEntitlement > 0)
        Description = Description + String.Format(" (employee was not entitled to ASPP in {0} week{1} due to having taken more than 10 Keep In Touch days by then)", rightToKeepInTouchWithoutChangingEntitlement.ToWordString(false), rightToKeepInTouchWithoutChangingEntitlement == 1 ? "" : "s", Payslip.Employee.GetHisOrHer());

      // The total is assigned once, after the loop, so OnAmountChanged runs at most once per
      // calculation.
      Amount = amount;

    }
  }

  /// <summary>
  /// Exposes the inherited EntityState through IEntity without hiding the public base member.
  /// </summary>
  System.Data.Entity.EntityState IEntity.EntityState
  {
    get
    {
      return EntityState;
    }
  }
 }
}
