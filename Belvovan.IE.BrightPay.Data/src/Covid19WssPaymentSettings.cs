/*
 * Holds the top-up and subsidy amounts for one payslip under the COVID-19 wage subsidy scheme,
 * recomputes the subsidy whenever the top-up changes, and notifies bound listeners of property
 * changes. The constructor reads both amounts from the payslip and looks up the employee's tier
 * figures by PPS number and employment ID. Tier calculations run in weekly terms and the results
 * are converted back to the payslip's period. Apply writes the amounts into the payslip; Unapply
 * restores the PRSI type and removes the subsidy addition.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Belvovan.IE.BrightPay.Data.Annotations;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data
{
	public class Covid19WssPaymentSettings : INotifyPropertyChanged, IDisposable
	{
		public Payslip				Payslip { get; set; }
		public Covid19WssCsvEmployee Employee { get; set; }
		public decimal				TransposedTier1MWWS { get; set; }
		public decimal				TransposedTier1MWEPBT { get; set; }
		private decimal				_topUpAmount;
		public decimal				TopUpAmount
		{
			get
			{
				return this._topUpAmount;
			}
			set
			{
				// Setting an equal value raises no notification and skips recalculating the
				// subsidy.
				if(value == this._topUpAmount)
					return;

				this._topUpAmount = value;
				OnPropertyChanged();

				// Any top-up change overwrites SubsidyAmount, including a value the caller set by
				// hand.
				Calculate();
			}
		}

		private decimal				_subsidyAmount;
		public decimal				SubsidyAmount
		{
			get
			{
				return this._subsidyAmount;
			}
			set
			{
				if(value == this._subsidyAmount)
					return;

				this._subsidyAmount = value;
				OnPropertyChanged();
			}
		}

		public Covid19WssPaymentSettings(Payslip payslip)
		{
			this.Payslip = payslip;

			// While Employee is still null, this setter's Calculate call returns early, so
			// Calculate is called again at the end of the constructor.
			this.TopUpAmount = this.Payslip.Covid19WssGetTotalTopUpAmount();
			this.SubsidyAmount = this.Payslip.Covid19WssGetSubsidyAmount();

			this.Employee = payslip.Context.Employer.Covid19WssGetEmployee(payslip.Employee.PpsNumber, payslip.Employee.EmploymentId);
			if(this.Employee != null)
			{
				this.TransposedTier1MWWS = Calculator.ConvertPeriodAmount(this.Employee.Tier1MWWS, Belvovan.IE.Workings.PeriodType.Week, ((Belvovan.IE.Workings.IPayslipOrEmployee)this.Payslip).PeriodType, false);
				// Rounded down to the penny, this becomes the top-up that UseMaxTopUp sets.
				this.TransposedTier1MWEPBT = Calculator.ConvertPeriodAmount(this.Employee.Tier1MWEPBT, Belvovan.IE.Workings.PeriodType.Week, ((Belvovan.IE.Workings.IPayslipOrEmployee)this.Payslip).PeriodType, true).RoundDownPenny();
			}

			Calculate();
		}

		void Calculate()
		{
			// With no matching employee, the subsidy stays as read from the payslip.
			if(this.Employee == null) return;
			this.SubsidyAmount = CalculateSubsidy(this.Employee, this.TopUpAmount, ((Belvovan.IE.Workings.IPayslipOrEmployee)this.Payslip).PeriodType);
		}

		public static decimal CalculateSubsidy(Covid19WssCsvEmployee employee, decimal topUpAmount, Belvovan.IE.Workings.PeriodType periodType)
		{
			if(employee == null) throw new ArgumentNullException(nameof(employee));
			var transposedTopUpAmount = Calculator.ConvertPeriodAmount(topUpAmount, periodType, Belvovan.IE.Workings.PeriodType.Week, true);
			decimal SubsidyAmount;
			// A zero Tier1 always takes the first band. Example: with Tier1 400, Tier1MWWS 350,
			// Tier1MWEPBT 100 and a weekly top-up of 150, 150 is below 400.01, so the subsidy is
			// 350 - (150 - 100) = 300.
			if(employee.Tier1 == 0 || transposedTopUpAmount < employee.Tier1 + 0.01M)
				SubsidyAmount = employee.Tier1MWWS - (transposedTopUpAmount > employee.Tier1MWEPBT ? transposedTopUpAmount - employee.Tier1MWEPBT : 0);
			else if(transposedTopUpAmount <= employee.Tier2 + 0.01M)
				SubsidyAmount = employee.Tier2MWWS - (transposedTopUpAmount > employee.Tier2MWEPBT ? transposedTopUpAmount - employee.Tier2MWEPBT : 0);
			else
				SubsidyAmount = employee.Tier3MWWS;
			// Tapering can push the subsidy below zero, so it is clamped to zero.
			if(SubsidyAmount < 0) SubsidyAmount = 0;
			return Calculator.ConvertPeriodAmount(SubsidyAmount, Belvovan.IE.Workings.PeriodType.Week, periodType, false);
		}

		public static bool IsTapered(Covid19WssCsvEmployee employee, decimal topUpAmount, Belvovan.IE.Workings.PeriodType periodType)
		{
			if(employee == null) throw new ArgumentNullException(nameof(employee));
			var transposedTopUpAmount = Calculator.ConvertPeriodAmount(topUpAmount, periodType, Belvovan.IE.Workings.PeriodType.Week, true);
			// Only the first band can be untapered, and only when the top-up is at or below the
			// rounded period EPBT; any higher band returns true.
			if(employee.Tier1 == 0 || transposedTopUpAmount < employee.Tier1 + 0.01M)
				return topUpAmount > Calculator.ConvertPeriodAmount(employee.Tier1MWEPBT, Belvovan.IE.Workings.PeriodType.Week, periodType, true).RoundDownPenny();
			return true;
		}

		public void UseMaxTopUp()
		{
			this.TopUpAmount = this.TransposedTier1MWEPBT;
		}

		public void UseMinTopUp()
		{
			// Going through the property recalculates the subsidy for a one-penny top-up.
			this.TopUpAmount = 0.01M;
		}

		public void Apply()
		{
			// Payslips without a PPS number are left untouched.
			if(string.IsNullOrEmpty(this.Payslip?.Employee?.PpsNumber))
				return;

			// Automatic calculation stays off during the edits and runs once at the end.
			this.Payslip.IsCalculationDisabled = true;
			this.Payslip.PrsiType = PrsiType.Covid19Jobseeker;
			
			// The payslip is only zeroised and its payment rebuilt when the top-up differs from
			// its current total.
			if(this.Payslip.Covid19WssGetTotalTopUpAmount() != this.TopUpAmount)
			{
				this.Payslip.Zeroise(true, true, true, true, true, true, true, true, true, true);
				foreach(var deduction in this.Payslip.NeciDeductions)
					deduction.Zeroise();

				PeriodPayment periodPayment;
				// The first period payment is reused; otherwise a new one is ordered after the
				// highest existing item.
				if((periodPayment = this.Payslip.PeriodPayments.FirstOrDefault()) == null)
					periodPayment = new PeriodPayment { Order = this.Payslip.GetItemsMaxOrder(typeof(PeriodPayment)) + 1, Payslip = this.Payslip };

				periodPayment.IsPayeDeducted = true;
				periodPayment.IsUscDeducted = true;
				periodPayment.IsEmployeePrsiDeducted = true;
				periodPayment.IsEmployerPrsiDeducted = true;
				periodPayment.IsPensionDeducted = false;
				periodPayment.IsAscDeducted = false;
				periodPayment.Amount = this.TopUpAmount;
			}
			// The subsidy is written even when the top-up is unchanged.
			this.Payslip.Covid19WssSetSubsidyAmount(this.SubsidyAmount);

			this.Payslip.IsCalculationDisabled = false;

			this.Payslip.Calculate(false, false, false);
		}

		public void Unapply()
		{
			Unapply(this.Payslip, false);
		}

		public static void Unapply(Payslip payslip, bool isPayslipSettingsAlreadyChanged = false)
		{
			if(string.IsNullOrEmpty(payslip?.Employee?.PpsNumber))
				return;

			payslip.IsCalculationDisabled = true;
			if(payslip.PrsiType == PrsiType.Covid19Jobseeker)
			{
				// Takes the PRSI type of the latest closed, dated payslip not on the COVID-19
				// type, falling back to Employee.
				var prsiType = payslip.Employee.Payslips.Where(e => !e.IsOpen && e.PayDate != null && e.PrsiType != PrsiType.Covid19Jobseeker).OrderByDescending(e => e.PayDate).FirstOrDefault()?.PrsiType;
				payslip.PrsiType = prsiType ?? PrsiType.Employee;
			}
			// The subsidy addition is found by its description, ignoring case, and deleted with
			// its department associations.
			var wssAddition = payslip.Additions.FirstOrDefault(e => string.Equals(e.Description, "COVID-19 Wage Subsidy Scheme Payment", StringComparison.OrdinalIgnoreCase));
			if(wssAddition != null)
			{
				wssAddition.DeleteDepartmentAssociations(payslip.Context);
				payslip.Context.DeleteObject(wssAddition);
			}

			payslip.IsCalculationDisabled = false;
			payslip.Calculate(false, false, false);
			// Callers that already raised the settings change pass true to avoid raising it twice.
			if(!isPayslipSettingsAlreadyChanged)
				payslip.OnSettingsChanged();
		}

		public event PropertyChangedEventHandler PropertyChanged;

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public void Dispose()
		{
			// Only drops references; nothing is unsubscribed.
			this.Payslip = null;
			this.Employee = null;
		}
	}
}
