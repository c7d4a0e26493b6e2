/*
 * Holds one employee's annual leave entitlement figures in days and hours, as filled in by the
 * calling code, together with the leave periods already taken and still upcoming. Each settable
 * property raises PropertyChanging before and PropertyChanged after storing its value, so bound
 * views can follow updates. The leave year end is derived from the start date rather than stored,
 * and the calculation method is fixed when the object is built.
 */
using System;
using Belvovan.Utilities;
using System.Collections.Generic;
using System.ComponentModel;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data
{
	public class AnnualLeaveEntitlement : INotifyPropertyChanged, INotifyPropertyChanging
	{
		#region Public Events
		public event PropertyChangedEventHandler PropertyChanged;
		public event PropertyChangingEventHandler PropertyChanging;
		#endregion

		#region Private Fields
		private DateTime _leaveYearStartDate;
		private DateTime _toDate;
		private decimal _numberOfDaysEntitled;
		private decimal _numberOfDaysUsed;
		private decimal _numberOfDaysRemaining;
		private decimal _numberOfDaysBooked;
		private decimal _numberOfHoursEntitled;
		private decimal _numberOfHoursUsed;
		private decimal _numberOfHoursRemaining;
		private decimal _numberOfHoursBooked;
		private List<DateRange> _annualLeaves;
		private List<DateRange> _upcomingAnnualLeaves;
		#endregion

		#region Public Properties
		/// <summary>
		/// Set only in the constructor, as are the calculation method and its display name.
		/// </summary>
		public string EmployeeName { get; }
		public AnnualLeaveEntitlementCalculationMethod AnnualLeaveEntitlementCalculationMethod { get; }
		/// <summary>
		/// Cached from GetDescription once at construction; it stays in step because the method it
		/// describes cannot change afterwards.
		/// </summary>
		public string AnnualLeaveEntitlementCalculationMethodName { get; }
		public DateTime LeaveYearStartDate
		{
			get { return _leaveYearStartDate; }
			// Also raises events for LeaveYearEndDate, because that value is computed from this
			// one and would otherwise go stale in bound views.
			set
			{
				OnPropertyChanging(nameof(LeaveYearStartDate));
				OnPropertyChanging(nameof(LeaveYearEndDate));

				_leaveYearStartDate = value;

				OnPropertyChanged(nameof(LeaveYearStartDate));
				OnPropertyChanged(nameof(LeaveYearEndDate));
			}
		}
		/// <summary>
		/// The day before the same date one year later, so a 1 January start ends on 31 December.
		/// For a 29 February start, AddYears gives 28 February and the result is 27 February.
		/// </summary>
		public DateTime LeaveYearEndDate { get { return LeaveYearStartDate.AddYears(1).AddDays(-1d); } }
		public DateTime ToDate
		{
			get { return _toDate; }
			// Events are raised even when the new value equals the old one.
			set { OnPropertyChanging(nameof(ToDate)); _toDate = value; OnPropertyChanged(nameof(ToDate)); }
		}
		public decimal NumberOfDaysEntitled
		{
			get { return _numberOfDaysEntitled; }
			set { OnPropertyChanging(nameof(NumberOfDaysEntitled)); _numberOfDaysEntitled = value; OnPropertyChanged(nameof(NumberOfDaysEntitled)); }
		}
		public decimal NumberOfDaysUsed
		{
			get { return _numberOfDaysUsed; }
			set { OnPropertyChanging(nameof(NumberOfDaysUsed)); _numberOfDaysUsed = value; OnPropertyChanged(nameof(NumberOfDaysUsed)); }
		}
		public decimal NumberOfDaysRemaining
		{
			get { return _numberOfDaysRemaining; }
			set { OnPropertyChanging(nameof(NumberOfDaysRemaining)); _numberOfDaysRemaining = value; OnPropertyChanged(nameof(NumberOfDaysRemaining)); }
		}
		public decimal NumberOfDaysBooked
		{
			get { return _numberOfDaysBooked; }
			set { OnPropertyChanging(nameof(NumberOfDaysBooked)); _numberOfDaysBooked = value; OnPropertyChanged(nameof(NumberOfDaysBooked)); }
		}
		public decimal NumberOfHoursEntitled
		{
			get { return _numberOfHoursEntitled; }
			set { OnPropertyChanging(nameof(NumberOfHoursEntitled)); _numberOfHoursEntitled = value; OnPropertyChanged(nameof(NumberOfHoursEntitled)); }
		}
		public decimal NumberOfHoursUsed
		{
			get { return _numberOfHoursUsed; }
			set { OnPropertyChanging(nameof(NumberOfHoursUsed)); _numberOfHoursUsed = value; OnPropertyChanged(nameof(NumberOfHoursUsed)); }
		}
		public decimal NumberOfHoursRemaining
		{
			get { return _numberOfHoursRemaining; }
			set { OnPropertyChanging(nameof(NumberOfHoursRemaining)); _numberOfHoursRemaining = value; OnPropertyChanged(nameof(NumberOfHoursRemaining)); }
		}
		public decimal NumberOfHoursBooked
		{
			get { return _numberOfHoursBooked; }
			set { OnPropertyChanging(nameof(NumberOfHoursBooked)); _numberOfHoursBooked = value; OnPropertyChanged(nameof(NumberOfHoursBooked)); }
		}
		/// <summary>
		/// Created on first read, so it is never null; with no setter, callers add periods to this
		/// same list.
		/// </summary>
		public List<DateRange> AnnualLeaves { get { return _annualLeaves ?? (_annualLeaves = new List<DateRange>()); } }
		public List<DateRange> UpcomingAnnualLeaves { get { return _upcomingAnnualLeaves ?? (_upcomingAnnualLeaves = new List<DateRange>()); } }
		/// <summary>
		/// Null when the constructor was asked to disable instructions, so users must check before
		/// adding steps.
		/// </summary>
		public StepByStepInstructionSet InstructionSet { get; }
		#endregion

		#region Constructor
		public AnnualLeaveEntitlement(string employeeName, AnnualLeaveEntitlementCalculationMethod calculationMethod, bool disableInstructions = false)
		{
			EmployeeName = employeeName;
			AnnualLeaveEntitlementCalculationMethod = calculationMethod;
			AnnualLeaveEntitlementCalculationMethodName = calculationMethod.GetDescription();

			if (disableInstructions == false)
				InstructionSet = new StepByStepInstructionSet();
		}
		#endregion

		#region Public Methods Used
		public bool IsHourlyBased()
		{
			// True only for the two hours-worked methods, including or excluding overtime; every
			// other method gives false.
			return AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfHoursWorkedByHourIncludingOvertime || AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfHoursWorkedByHourExcludingOvertime;
		}
		#endregion

		#region Private Methods
		private void OnPropertyChanged(string propertyName)
		{
			// Does nothing when no handler is attached.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		private void OnPropertyChanging(string propertyName)
		{
			// Raised before the field changes, so handlers can still read the old value.
			PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
		}
		#endregion
	}
}
