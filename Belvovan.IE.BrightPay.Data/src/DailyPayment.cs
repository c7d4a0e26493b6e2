using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Belvovan.Utilities.Importing;

namespace Belvovan.IE.BrightPay.Data
{
	/// <summary>
	/// Change tracking and department associations of a DailyPayment, as for PeriodPayment.
	/// </summary>
	public partial class DailyPayment
	{
		IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;

		public DailyPayment()
		{
		    Multiplier = 1M;
		}

		/// <summary>
		/// Set while several values are changed together, so the amount and the payslip are worked out
		/// once at the end by Calculate.
		/// </summary>
		public bool DisableCalculation { get; set; }

		/// <summary>
		/// The rate paid per day: the payslip's standard dayly rate, else the custom rate, else
		/// the chosen DailyRate's rate, times the multiplier.
		/// </summary>
		public decimal Rate => (IsUsingStandardRate ? (Payslip?.DailyRate ?? 0M) : CustomRate ?? DailyRate?.Rate ?? 0M) * Multiplier;

		public string Description => IsUsingStandardRate ? null : CustomDescription ?? DailyRate?.Description;

		/// <summary>
		/// Overtime is the standard rate at a multiplier above one, or a rate marked as overtime.
		/// </summary>
		public bool IsOvertime => (IsUsingStandardRate && Multiplier > 1M) || CustomIsOvertime == true || DailyRate?.IsOvertime == true;

		/// <summary>
		/// Takes the deduction settings of the chosen rate.
		/// </summary>
		public void UseRateSettings(DailyRate rate)
		{
		    IsPayeDeducted = rate.IsPayeDeducted;
		    IsEmployeePrsiDeducted = rate.IsEmployeePrsiDeducted;
		    IsEmployerPrsiDeducted = rate.IsEmployerPrsiDeducted;
		    IsUscDeducted = rate.IsUscDeducted;
		    IsAscDeducted = rate.IsAscDeducted;
		    IsPensionDeducted = rate.IsPensionDeducted;
		}

		/// <summary>
		/// Works out the amount: Days at the rate, to the cent.
		/// </summary>
		public void Calculate()
		{
		    if (DisableCalculation)
		    {
		        return;
		    }

		    Amount = Math.Round(Days * Rate, 2, MidpointRounding.AwayFromZero);
		}

		private void OnValueChanged()
		{
		    if (EntityState == EntityState.Detached || DisableCalculation)
		    {
		        return;
		    }

		    Calculate();
		}

		partial void OnAmountChanged()
		{
		    if (EntityState == EntityState.Detached || DisableCalculation)
		    {
		        return;
		    }

		    OnChanged();
		}

		partial void OnDaysChanged() { OnValueChanged(); }
		partial void OnMultiplierChanged() { OnValueChanged(); }
		partial void OnCustomRateChanged() { OnValueChanged(); }
		partial void OnIsUsingStandardRateChanged() { OnValueChanged(); }
		partial void OnDailyRateIdChanged() { OnValueChanged(); }

		/// <summary>
		/// A payment by working days takes the number of days the employee works in the period, annual
		/// leave counting as worked.
		/// </summary>
		public void CheckWorkingDays()
		{
		    if (!IsUsingWorkingDays || Payslip == null)
		    {
		        return;
		    }

		    Days = Payslip.Employee.CountWorkingDaysInRange(Payslip.Period.StartDate, Payslip.Period.EndDate, e => e == LeaveType.AnnualLeave);
		}

		public event EventHandler DepartmentsChanged;

		/// <summary>
		/// Recalculates the payslip the item is on; does nothing when there is none.
		/// </summary>
		public void OnChanged()
		{
			Payslip?.Calculate(false, false, false);
		}

		public bool IsChanged()
		{
			return EntityState != EntityState.Unchanged;
		}

		/// <summary>
		/// Replaces the item's department associations by copies of the payslip's.
		/// </summary>
		public void CopyPayslipDepartmentAssociations()
		{
			DeleteDepartmentAssociations(Payslip.Context);

			foreach (PayslipDepartmentAssociation payslipDepartmentAssociation in Payslip.DepartmentAssociations)
			{
				DepartmentAssociations.Add(new DailyPaymentDepartmentAssociation
				{
					Department = payslipDepartmentAssociation.Department,
					Weighting = payslipDepartmentAssociation.Weighting
				});
			}

			DepartmentsChanged?.Invoke(this, EventArgs.Empty);
		}

		public void CopyDepartmentAssociations(Entities context, IPayslipItemWithDepartmentAssociations payslipItem)
		{
			DeleteDepartmentAssociations(context);

			foreach (IDepartmentAssociation departmentAssociation in payslipItem.DepartmentAssociations)
			{
				DepartmentAssociations.Add(new DailyPaymentDepartmentAssociation
				{
					Department = departmentAssociation.Department,
					Weighting = departmentAssociation.Weighting
				});
			}
		}

		public void DeleteDepartmentAssociations(Entities context)
		{
			foreach (DailyPaymentDepartmentAssociation departmentAssociation in DepartmentAssociations.ToList())
			{
				context.DeleteObject(departmentAssociation);
			}
		}

		long IPostProcessImport.ImportLineNumber { get; set; }

		public Dictionary<string, object> ImportValues { get; set; }
	}
}
