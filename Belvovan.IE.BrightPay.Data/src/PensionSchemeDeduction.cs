using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Belvovan.Utilities.Importing;

namespace Belvovan.IE.BrightPay.Data
{
	/// <summary>
	/// Change tracking and department associations of a PensionSchemeDeduction, as for PeriodPayment.
	/// </summary>
	public partial class PensionSchemeDeduction
	{
		IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;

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
				DepartmentAssociations.Add(new PensionSchemeDeductionDepartmentAssociation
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
				DepartmentAssociations.Add(new PensionSchemeDeductionDepartmentAssociation
				{
					Department = departmentAssociation.Department,
					Weighting = departmentAssociation.Weighting
				});
			}
		}

		public decimal TotalEmployeeContributionAmount => EmployeeContributionAmount + EmployeeAdditionalVoluntaryContributionAmount;

		public decimal TotalContributionAmount => TotalEmployeeContributionAmount + EmployerContributionAmount;

		/// <summary>
		/// Works out the contribution amounts from the pensionable pay, as a savings scheme transaction
		/// does: an amount is taken as it is, a percentage of the pensionable pay is rounded to the
		/// cent. The additional voluntary contribution counts only when it is enabled.
		/// </summary>
		internal void Calculate(decimal pensionablePay)
		{
			EmployeeContributionAmount = GetAmount(EmployeeContributionType, EmployeeContribution, pensionablePay);
			EmployeeAdditionalVoluntaryContributionAmount = IsAdditionalVoluntaryContributionEnabled
				? GetAmount(EmployeeAdditionalVoluntaryContributionType, EmployeeAdditionalVoluntaryContribution, pensionablePay)
				: 0m;
			EmployerContributionAmount = GetAmount(EmployerContributionType, EmployerContribution, pensionablePay);
		}

		private static decimal GetAmount(ContributionType contributionType, decimal contribution, decimal pensionablePay)
		{
			return Workings.Extensions.RoundToNearestPenny(contributionType == ContributionType.Amount ? contribution : contribution * 0.01m * pensionablePay);
		}

		/// <summary>
		/// The repeated deduction keeps the scheme and contributions; the additional voluntary
		/// contribution goes with it only when it is enabled and set to repeat.
		/// </summary>
		IRepeatablePayslipItem IRepeatablePayslipItem.Clone()
		{
			return new PensionSchemeDeduction
			{
				PensionScheme = PensionScheme,
				EmployeeContributionType = EmployeeContributionType,
				EmployeeContribution = EmployeeContribution,
				EmployeeAdditionalVoluntaryContributionType = EmployeeAdditionalVoluntaryContributionType,
				EmployeeAdditionalVoluntaryContribution = IsAdditionalVoluntaryContributionEnabled && IsAdditionalVoluntaryContributionRepeated ? EmployeeAdditionalVoluntaryContribution : 0m,
				IsAdditionalVoluntaryContributionEnabled = IsAdditionalVoluntaryContributionEnabled,
				IsAdditionalVoluntaryContributionRepeated = IsAdditionalVoluntaryContributionRepeated,
				EmployerContributionType = EmployerContributionType,
				EmployerContribution = EmployerContribution,
				PensionTracingNumber = PensionTracingNumber,
				Order = Order,
				RepetitionMethod = RepetitionMethod,
				RepeatToDate = RepeatToDate
			};
		}

		public void DeleteDepartmentAssociations(Entities context)
		{
			foreach (PensionSchemeDeductionDepartmentAssociation departmentAssociation in DepartmentAssociations.ToList())
			{
				context.DeleteObject(departmentAssociation);
			}
		}
	}
}
