using System;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data.Benefits
{
	/// <summary>
	/// Living accommodation (P11D section D). The cash equivalent is the greater of the annual
	/// value and the rent the employer pays, plus, for accommodation that cost more than £75,000,
	/// the excess at the official rate of interest; for the part of the year it is available,
	/// less the rent the employee pays.
	/// </summary>
	public class Accommodation : BenefitWrapper
	{
		private string _description;
		private decimal? _annualValue;
		private decimal? _rentPaidByEmployer;
		private decimal? _cost;
		private decimal? _employeeContribution;
		private DateTime? _fromDate;
		private DateTime? _toDate;

		public string Description
		{
			get { return _description; }
			set { SetValue("Description", ref _description, value); }
		}

		/// <summary>
		/// The annual rental value of the property.
		/// </summary>
		public decimal? AnnualValue
		{
			get { return _annualValue; }
			set { SetValue("AnnualValue", ref _annualValue, value); }
		}

		/// <summary>
		/// The rent the employer pays for the year, when it rents the property.
		/// </summary>
		public decimal? RentPaidByEmployer
		{
			get { return _rentPaidByEmployer; }
			set { SetValue("RentPaidByEmployer", ref _rentPaidByEmployer, value); }
		}

		/// <summary>
		/// What the property cost the employer, improvements included.
		/// </summary>
		public decimal? Cost
		{
			get { return _cost; }
			set { SetValue("Cost", ref _cost, value); }
		}

		/// <summary>
		/// The rent the employee pays for the year.
		/// </summary>
		public decimal? EmployeeContribution
		{
			get { return _employeeContribution; }
			set { SetValue("EmployeeContribution", ref _employeeContribution, value); }
		}

		public DateTime? FromDate
		{
			get { return _fromDate; }
			set { SetValue("FromDate", ref _fromDate, value); }
		}

		public DateTime? ToDate
		{
			get { return _toDate; }
			set { SetValue("ToDate", ref _toDate, value); }
		}

		public decimal? CashEquivalent
		{
			get
			{
				var start = _fromDate.HasValue && _fromDate.Value > Constants.StartOfPayrollCalendar ? _fromDate.Value : Constants.StartOfPayrollCalendar;
				var end = _toDate.HasValue && _toDate.Value < Constants.StartOfFollowingPayrollCalendar ? _toDate.Value : Constants.StartOfFollowingPayrollCalendar.AddDays(-1);
				if (end < start)
				{
					return 0m;
				}

				// E.g. annual value 6,000, cost 125,000, all year, employee rent 1,200:
				// 6,000 + 50,000 x 3.75% - 1,200 = 6,675.
				var daysInYear = (Constants.StartOfFollowingPayrollCalendar - Constants.StartOfPayrollCalendar).Days;
				var days = (end - start).Days + 1;
				var value = Math.Max(_annualValue ?? 0m, _rentPaidByEmployer ?? 0m)
					+ Math.Max(0m, (_cost ?? 0m) - Constants.Benefits.AccommodationCostThreshold) * Constants.Benefits.OfficialRateOfInterest;
				var cashEquivalent = value * days / daysInYear - (_employeeContribution ?? 0m);
				return Math.Max(0m, cashEquivalent).RoundDownPound();
			}
		}

		/// <summary>
		/// Living accommodation cannot be taxed through the payroll.
		/// </summary>
		public override bool IsPayrollable => false;

		public override decimal GetCashEquivalent()
		{
			return CashEquivalent ?? 0m;
		}

		/// <summary>
		/// Loads straight into the fields, so loading raises no events.
		/// </summary>
		public Accommodation(Benefit benefit) : base(benefit)
		{
			_description = GetPropertyStringValue("Description");
			_annualValue = GetPropertyDecimalValue("AnnualValue");
			_rentPaidByEmployer = GetPropertyDecimalValue("RentPaidByEmployer");
			_cost = GetPropertyDecimalValue("Cost");
			_employeeContribution = GetPropertyDecimalValue("EmployeeContribution");
			_fromDate = GetPropertyDateTimeValue("FromDate");
			_toDate = GetPropertyDateTimeValue("ToDate");
		}
	}
}
