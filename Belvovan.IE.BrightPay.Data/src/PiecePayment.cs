using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Belvovan.Utilities.Importing;

namespace Belvovan.IE.BrightPay.Data
{
	/// <summary>
	/// Change tracking and department associations of a PiecePayment, as for PeriodPayment.
	/// </summary>
	public partial class PiecePayment
	{
		IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;

		public PiecePayment()
		{
		}

		/// <summary>
		/// A payment at the piece rate's default rate and with its deduction settings.
		/// </summary>
		public PiecePayment(PieceRate pieceRate)
		{
		    PieceRate = pieceRate;
		    Rate = pieceRate.DefaultRate;
		    IsPayeDeducted = pieceRate.IsPayeDeducted;
		    IsEmployeePrsiDeducted = pieceRate.IsEmployeePrsiDeducted;
		    IsEmployerPrsiDeducted = pieceRate.IsEmployerPrsiDeducted;
		    IsUscDeducted = pieceRate.IsUscDeducted;
		    IsAscDeducted = pieceRate.IsAscDeducted;
		    IsPensionDeducted = pieceRate.IsPensionDeducted;
		}

		public bool DisableCalculation { get; set; }

		/// <summary>
		/// Works out the amount: the units at the rate, to the cent.
		/// </summary>
		public void Calculate()
		{
		    if (DisableCalculation)
		    {
		        return;
		    }

		    Amount = Math.Round(Units * Rate, 2, MidpointRounding.AwayFromZero);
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

		partial void OnUnitsChanged() { OnValueChanged(); }
		partial void OnRateChanged() { OnValueChanged(); }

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
				DepartmentAssociations.Add(new PiecePaymentDepartmentAssociation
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
				DepartmentAssociations.Add(new PiecePaymentDepartmentAssociation
				{
					Department = departmentAssociation.Department,
					Weighting = departmentAssociation.Weighting
				});
			}
		}

		public void DeleteDepartmentAssociations(Entities context)
		{
			foreach (PiecePaymentDepartmentAssociation departmentAssociation in DepartmentAssociations.ToList())
			{
				context.DeleteObject(departmentAssociation);
			}
		}

		long IPostProcessImport.ImportLineNumber { get; set; }

		public Dictionary<string, object> ImportValues { get; set; }
	}
}
