/*
 * Holds one ordinary statutory paternity pay line on a payslip as an Entity Framework entity
 * linked to a paternity leave record, a payslip and a set of weighted department associations.
 * Calculate first clips the payment's dates to the overlap of the leave and the payslip period.
 * Unless the amount is overridden or the payslip is scheduled, it then checks service length,
 * leaving date and average weekly earnings. For the pay-weeks method it adds up a weekly rate for
 * each eligible week. Setting Amount on an attached, overridden payment recalculates the whole
 * payslip, and CopyPayslipDepartmentAssociations replaces this payment's departments with copies
 * of the payslip's and then raises DepartmentsChanged.
 */
namespace Belvovan.UK.BrightPay.Data {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Entity;
	using System.Linq;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	using System.Data.Entity.Core.Objects.DataClasses;
	using Belvovan.Utilities;
	using System.Xml.Serialization;

	[Serializable]
	[EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "OrdinaryStatutoryPaternityPayPayment")]
	[DataContractAttribute(IsReference = true)]
	public partial class OrdinaryStatutoryPaternityPayPayment : EntityObject, IStatutoryParentingPayPayment, IStatutoryPayPayment, IPayslipItem, IEntityWithDepartmentAssociations, IEntity {

		/// <summary>
		/// Raised only at the end of CopyPayslipDepartmentAssociations, after the collection has
		/// been rebuilt.
		/// </summary>
		public event EventHandler DepartmentsChanged;

		/// <summary>
		/// Exposes the typed entity collection through the interface type, so callers need not know
		/// the concrete association class.
		/// </summary>
		public IEnumerable<IDepartmentAssociation> IDepartmentAssociations {
			get {
				return DepartmentAssociations;
			}
		}

		/// <summary>
		/// Interface-level view of OrdinaryPaternityLeave; the setter casts, so a non-null value of
		/// any other IParentingLeave type throws InvalidCastException.
		/// </summary>
		public IParentingLeave ParentingLeave {
			get {
				return OrdinaryPaternityLeave;
			}
			set {
				OrdinaryPaternityLeave = (OrdinaryPaternityLeave)value;
			}
		}

		public string Type {
			get {
				return "Ordinary Statutory Paternity Pay";
			}
		}

		/// <summary>
		/// Called from the Amount setter only after a real change has been reported. Calculate
		/// writes Amount only when the amount is not overridden, so its own writes never reach
		/// Payslip.Calculate; only an overridden amount set on an attached entity does.
		/// </summary>
		private void OnAmountChanged() {
			if (EntityState == EntityState.Detached) {
				return;
			}

			if (IsAmountOverridden) {
				Payslip.Calculate();
			}
		}

		public void OnChanged() {

		}

		/// <summary>
		/// Added, Modified, Deleted and Detached all count as changed; only Unchanged does not.
		/// </summary>
		public bool IsChanged() {
			return EntityState != EntityState.Unchanged;
		}

		/// <summary>
		/// Existing associations are deleted first through the payslip's context, so the copies
		/// replace the old set rather than add to it; each copy takes the payslip row's department
		/// and weighting.
		/// </summary>
		public void CopyPayslipDepartmentAssociations() {
			DeleteDepartmentAssociations(Payslip.Context);

			foreach (var payslipDepartmentAssociation in Payslip.DepartmentAssociations) {
				DepartmentAssociations.Add(new OrdinaryStatutoryPaternityPayPaymentDepartmentAssociation {
					Department = payslipDepartmentAssociation.Department,
					Weighting = payslipDepartmentAssociation.Weighting
				});
			}

			// The handler is read into a local first, so a subscriber removed between the null
			// test and the call cannot cause a null invocation.
			var eh = DepartmentsChanged;
			if (eh != null) {
				eh(this, EventArgs.Empty);
			}
		}

		public void DeleteDepartmentAssociations(Entities context) {
			// ToList takes a snapshot, so the loop keeps working while deletions change the live
			// collection.
			foreach (var departmentAssociation in DepartmentAssociations.ToList()) {
				context.DeleteObject(departmentAssociation);
			}
		}

		/// <summary>
		/// StartDate and EndDate are refreshed on every call, even for overridden or scheduled
		/// payments; the later branches only decide Amount and Description.
		/// </summary>
		public void Calculate(bool calculateIfInScheduledPayslip = false) {
			// The later of the two starts and the earlier of the two ends give the overlap; for
			// leave on days 10–37 and a period on days 1–31 the result is days 10–31.
			StartDate = DateTimeUtilities.Max(OrdinaryPaternityLeave.StartDate, Payslip.Period.StartDate);
			EndDate = DateTimeUtilities.Min(OrdinaryPaternityLeave.EndDate, Payslip.Period.EndDate);

			// An overridden amount and its description are kept as they are.
			if (IsAmountOverridden) {
				return;
			}

			// On a scheduled payslip the amount is zeroed unless the caller passes true;
			// Description keeps its previous text.
			if (!calculateIfInScheduledPayslip && Payslip.IsScheduled) {
				Amount = 0;
				return;
			}

			// Service test: start date plus 175 days must not fall after the last day of the
			// qualifying week (QualifyingWeek + 6). For a start on day 0 (day 175) and a
			// qualifying week starting on day 170 (last day 176) the employee passes; with a week
			// starting on day 168 (last day 174) the employee fails. A null start date skips the
			// test.
			if ((OrdinaryPaternityLeave.Employee.StartDate != null) && (OrdinaryPaternityLeave.Employee.StartDate.Value.AddDays(175) > OrdinaryPaternityLeave.QualifyingWeek.AddDays(6))) {
				Description = string.Format(@"The employee is not entitled to OSPP because {0} has not been in employment for long enough (the 26th week of employment must be in or before the qualifying week).", Payslip.Employee.GetHeOrShe());
				Amount = 0;
				return;
			}

			// Only leaving strictly before the birth date disqualifies; leaving on the birth date
			// itself passes, and a null leave date skips the test.
			if ((OrdinaryPaternityLeave.Employee.LeaveDate != null) && (OrdinaryPaternityLeave.Employee.LeaveDate.Value < OrdinaryPaternityLeave.BirthDate)) {
				Description = string.Format(@"The employee is not entitled to OSPP because {0} employment ceased before the birth date.", Payslip.Employee.GetHisOrHer());
				Amount = 0;
				return;
			}

			// The same figure is used below for both the earnings threshold and the 90% rate.
			var averageWeeklyEarnings = OrdinaryPaternityLeave.GetUsedAverageWeeklyEarnings();

			if (!OrdinaryPaternityLeave.IsQualifyingAverageWeeklyEarnings(averageWeeklyEarnings, OrdinaryPaternityLeave.BirthDate)) {
				Description = string.Format(@"The employee is not entitled to OSPP because {0} average weekly earnings are not high enough (sufficient historical data to calculate average weekly earnings may not be available).", Payslip.Employee.GetHisOrHer());
				Amount = 0;
				return;
			}

			// Only the pay-weeks method computes an amount here; for any other method Amount and
			// Description keep their existing values.
			if (ParentingLeave.StatutoryPaymentMethodId == Data.StatutoryPaymentMethodId.UsePayWeeks) {
				// Ninety percent of average weekly earnings, passed through RoundUpPenny; for
				// earnings of 200 this is 180.00.
				var normalRate = (averageWeeklyEarnings * 0.9m).RoundUpPenny();
				var current = 1;
				// Pay weeks run in 7-day blocks from the leave start, and date holds each week's
				// last day. Weeks ending before the period are skipped: for a leave starting on
				// day 0 and a period starting on day 14, date moves 6, 13, 20 and stops at 20.
				var date = ParentingLeave.StartDate.AddDays(6);
				while (date < Payslip.Period.StartDate) {
					current++;
					date = date.AddDays(7);
				}

				var numberOfPayWeeks = 0;
				var numberOfWeeksInRange = 0;
				var numberOfDaysClashing = 0;
				var amount = 0m;

				// A week is counted only when its last day lies within both the payslip period and
				// the leave.
				while (date <= Payslip.Period.EndDate && date <= ParentingLeave.EndDate) {
					// Newest rate first, so First picks the latest rate in force on or before the
					// week's first day (date − 6). It throws InvalidOperationException if no rate
					// is that old. The result is capped at normalRate, so a rate of 150 against
					// 180.00 pays 150.
					var rates = Constants.Ospp.WeeklyRates.OrderByDescending(e => e.Key);

					var generalRate = Math.Min(rates.First(e => (e.Key <= date.AddDays(-6))).Value, normalRate);

					// SSP clashes are checked before the keep-in-touch allowance, so each week
					// falls into exactly one bucket; only the final branch adds money. Both
					// exclusion counters count weeks.
					if (OrdinaryPaternityLeave.IsClashingWithSspPayDays(date)) {
						numberOfDaysClashing += 1;
					}
					else if (OrdinaryPaternityLeave.IsOverKeepInTouchAllowance(date)) {
						numberOfWeeksInRange += 1;
					}
					else {
						numberOfPayWeeks += 1;
						amount += generalRate;
					}

					current++;
					date = date.AddDays(7);
				}

				// The plural suffix is dropped only when the count is exactly 1, so zero pay weeks
				// reads as plural.
				Description = string.Format("{0} pay week{1}", numberOfPayWeeks.ToWordString(true), numberOfPayWeeks == 1 ? "" : "s");

				if (numberOfDaysClashing > 0) {
					Description += string.Format(@" (employee was not entitled to OSPP in {0} week{1} due to receiving SSP in the same week)", numberOfDaysClashing.ToWordString(), numberOfDaysClashing == 1 ? "" : "s");
				}

				if (numberOfWeeksInRange > 0) {
					Description += string.Format(@" (employee was not entitled to OSPP in {0} week{1} due to having returned to work for one or more days)", numberOfWeeksInRange.ToWordString(), numberOfWeeksInRange == 1 ? "" : "s", Payslip.Employee.GetHisOrHer());
				}

				// Goes through OnAmountChanged, but this branch runs only when not overridden, so
				// no payslip recalculation follows.
				Amount = amount;
			}
		}
	}

	public partial class OrdinaryStatutoryPaternityPayPayment {

		private long _Id;
		private long _OrdinaryPaternityLeaveId;
		private long? _PayslipId;
		private DateTime _StartDate;
		private DateTime _EndDate;
		private string _Description;
		private int _Order;
		private decimal _Amount;
		private bool _IsAmountOverridden;

		[EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
		[DataMemberAttribute]
		public long Id {
			get {
				return _Id;
			}
			set {
				// Each setter compares first, so assigning the current value raises no change
				// notifications and does not mark the entity modified.
				if (_Id != value) {
					ReportPropertyChanging("Id");
					_Id = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Id");
				}
			}
		}

		[EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
		[DataMemberAttribute]
		public long OrdinaryPaternityLeaveId {
			get {
				return _OrdinaryPaternityLeaveId;
			}
			set {
				if (_OrdinaryPaternityLeaveId != value) {
					ReportPropertyChanging("OrdinaryPaternityLeaveId");
					_OrdinaryPaternityLeaveId = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("OrdinaryPaternityLeaveId");
				}
			}
		}

		/// <summary>
		/// The only nullable foreign key here; Calculate and CopyPayslipDepartmentAssociations
		/// still dereference Payslip and need it loaded.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
		[DataMemberAttribute]
		public long? PayslipId {
			get {
				return _PayslipId;
			}
			set {
				if (_PayslipId != value) {
					ReportPropertyChanging("PayslipId");
					_PayslipId = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("PayslipId");
				}
			}
		}

		[EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
		[DataMemberAttribute]
		public DateTime StartDate {
			get {
				return _StartDate;
			}
			set {
				if (_StartDate != value) {
					ReportPropertyChanging("StartDate");
					_StartDate = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("StartDate");
				}
			}
		}

		[EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
		[DataMemberAttribute]
		public DateTime EndDate {
			get {
				return _EndDate;
			}
			set {
				if (_EndDate != value) {
					ReportPropertyChanging("EndDate");
					_EndDate = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("EndDate");
				}
			}
		}

		[EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
		[DataMemberAttribute]
		public string Description {
			get {
				return _Description;
			}
			set {
				if (_Description != value) {
					ReportPropertyChanging("Description");
					// The true argument lets Description be null, in line with IsNullable = true
					// above.
					_Description = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("Description");
				}
			}
		}

		[EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
		[DataMemberAttribute]
		public int Order {
			get {
				return _Order;
			}
			set {
				if (_Order != value) {
					ReportPropertyChanging("Order");
					_Order = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Order");
				}
			}
		}

		[EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
		[DataMemberAttribute]
		public decimal Amount {
			get {
				return _Amount;
			}
			set {
				if (_Amount != value) {
					ReportPropertyChanging("Amount");
					_Amount = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Amount");
					// Runs after ReportPropertyChanged, so any payslip recalculation sees the new
					// value already stored.
					OnAmountChanged();
				}
			}
		}

		[EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
		[DataMemberAttribute]
		public bool IsAmountOverridden {
			get {
				return _IsAmountOverridden;
			}
			set {
				if (_IsAmountOverridden != value) {
					ReportPropertyChanging("IsAmountOverridden");
					_IsAmountOverridden = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsAmountOverridden");
				}
			}
		}

		[XmlIgnoreAttribute]
		[SoapIgnoreAttribute]
		[DataMemberAttribute]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "OrdinaryStatutoryPaternityPayPaymentOrdinaryStatutoryPaternityPayPaymentDepartmentAssociation", "OrdinaryStatutoryPaternityPayPaymentDepartmentAssociation")]
		public EntityCollection<OrdinaryStatutoryPaternityPayPaymentDepartmentAssociation> DepartmentAssociations {
			get {
				// The relationship and role names must match the model's association exactly, or
				// the relationship manager cannot resolve the collection.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<OrdinaryStatutoryPaternityPayPaymentDepartmentAssociation>("BrightPayModel.OrdinaryStatutoryPaternityPayPaymentOrdinaryStatutoryPaternityPayPaymentDepartmentAssociation", "OrdinaryStatutoryPaternityPayPaymentDepartmentAssociation");
			}
			set {
				// Null assignments are ignored, leaving the existing related collection in place.
				if (value != null) {
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<OrdinaryStatutoryPaternityPayPaymentDepartmentAssociation>("BrightPayModel.OrdinaryStatutoryPaternityPayPaymentOrdinaryStatutoryPaternityPayPaymentDepartmentAssociation", "OrdinaryStatutoryPaternityPayPaymentDepartmentAssociation", value);
				}
			}
		}

		[XmlIgnoreAttribute]
		[SoapIgnoreAttribute]
		[DataMemberAttribute]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "OrdinaryPaternityLeaveOrdinaryStatutoryPaternityPayPayment", "OrdinaryPaternityLeave")]
		public OrdinaryPaternityLeave OrdinaryPaternityLeave {
			get {
				// Returns null when the reference has not been set or loaded.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrdinaryPaternityLeave>("BrightPayModel.OrdinaryPaternityLeaveOrdinaryStatutoryPaternityPayPayment", "OrdinaryPaternityLeave").Value;
			}
			set {
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrdinaryPaternityLeave>("BrightPayModel.OrdinaryPaternityLeaveOrdinaryStatutoryPaternityPayPayment", "OrdinaryPaternityLeave").Value = value;
			}
		}

		[BrowsableAttribute(false)]
		[DataMemberAttribute]
		public EntityReference<OrdinaryPaternityLeave> OrdinaryPaternityLeaveReference {
			get {
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrdinaryPaternityLeave>("BrightPayModel.OrdinaryPaternityLeaveOrdinaryStatutoryPaternityPayPayment", "OrdinaryPaternityLeave");
			}
			set {
				if (value != null) {
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<OrdinaryPaternityLeave>("BrightPayModel.OrdinaryPaternityLeaveOrdinaryStatutoryPaternityPayPayment", "OrdinaryPaternityLeave", value);
				}
			}
		}

		[XmlIgnoreAttribute]
		[SoapIgnoreAttribute]
		[DataMemberAttribute]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipOrdinaryStatutoryPaternityPayPayment", "Payslip")]
		public Payslip Payslip {
			get {
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipOrdinaryStatutoryPaternityPayPayment", "Payslip").Value;
			}
			set {
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipOrdinaryStatutoryPaternityPayPayment", "Payslip").Value = value;
			}
		}

		[BrowsableAttribute(false)]
		[DataMemberAttribute]
		public EntityReference<Payslip> PayslipReference {
			get {
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipOrdinaryStatutoryPaternityPayPayment", "Payslip");
			}
			set {
				if (value != null) {
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipOrdinaryStatutoryPaternityPayPayment", "Payslip", value);
				}
			}
		}

		/// <summary>
		/// Explicit implementation, so IEntity exposes the state inherited from EntityObject
		/// without a second public member.
		/// </summary>
		System.Data.Entity.EntityState IEntity.EntityState { get { return EntityState; } }
	}
}
