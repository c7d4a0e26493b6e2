using System;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data.Benefits
{
	/// <summary>
	/// Interest-free and low-interest loans (P11D section H). The cash equivalent is worked out by
	/// the normal averaging method: the average of the balances at the start and end of the year
	/// (or when the loan was made or discharged), at the official rate of interest, for the
	/// complete tax months the loan was outstanding, less the interest the borrower paid. Loans
	/// whose balance never went above £10,000 give none.
	/// </summary>
	public class Loan : BenefitWrapper
	{
		private string _description;
		private string _numberOfJointBorrowers;
		private decimal? _balanceAtStartOfYear;
		private decimal? _balanceAtEndOfYear;
		private decimal? _maximumBalance;
		private decimal? _totalInterest;
		private DateTime? _fromDate;
		private DateTime? _toDate;

		public string Description
		{
			get { return _description; }
			set { SetValue("Description", ref _description, value); }
		}

		public string NumberOfJointBorrowers
		{
			get { return _numberOfJointBorrowers; }
			set { SetValue("NumberOfJointBorrowers", ref _numberOfJointBorrowers, value); }
		}

		/// <summary>
		/// The amount outstanding at the start of the year, or when the loan was made if later.
		/// </summary>
		public decimal? BalanceAtStartOfYear
		{
			get { return _balanceAtStartOfYear; }
			set { SetValue("BalanceAtStartOfYear", ref _balanceAtStartOfYear, value); }
		}

		/// <summary>
		/// The amount outstanding at the end of the year, or when the loan was discharged if earlier.
		/// </summary>
		public decimal? BalanceAtEndOfYear
		{
			get { return _balanceAtEndOfYear; }
			set { SetValue("BalanceAtEndOfYear", ref _balanceAtEndOfYear, value); }
		}

		public decimal? MaximumBalance
		{
			get { return _maximumBalance; }
			set { SetValue("MaximumBalance", ref _maximumBalance, value); }
		}

		/// <summary>
		/// The interest the borrower paid in the year.
		/// </summary>
		public decimal? TotalInterest
		{
			get { return _totalInterest; }
			set { SetValue("TotalInterest", ref _totalInterest, value); }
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
				var maximumBalance = _maximumBalance ?? Math.Max(_balanceAtStartOfYear ?? 0m, _balanceAtEndOfYear ?? 0m);
				if (maximumBalance <= Constants.Benefits.LoanExemptionThreshold)
				{
					return 0m;
				}

				// The loan's months in the year: from the start of the year (or the date it was
				// made) to the end (or the date it was discharged), complete tax months only (6th
				// to 5th). E.g. made on 20 May: the months from 6 June count.
				var start = _fromDate.HasValue && _fromDate.Value > Constants.StartOfPayrollCalendar ? _fromDate.Value : Constants.StartOfPayrollCalendar;
				var end = _toDate.HasValue && _toDate.Value < Constants.StartOfFollowingPayrollCalendar ? _toDate.Value : Constants.StartOfFollowingPayrollCalendar.AddDays(-1);
				var monthStart = Constants.StartOfPayrollCalendar;
				while (monthStart < start)
				{
					monthStart = monthStart.AddMonths(1);
				}
				var months = 0;
				while (monthStart.AddMonths(1).AddDays(-1) <= end)
				{
					months++;
					monthStart = monthStart.AddMonths(1);
				}

				// E.g. 20,000 at the start and 14,000 at the end, all year, 100 interest paid:
				// 17,000 x 3.75% x 12/12 - 100 = 537.50, rounded down to 537.
				var averageBalance = ((_balanceAtStartOfYear ?? 0m) + (_balanceAtEndOfYear ?? 0m)) / 2;
				var cashEquivalent = averageBalance * Constants.Benefits.OfficialRateOfInterest * months / 12 - (_totalInterest ?? 0m);
				return Math.Max(0m, cashEquivalent).RoundDownPound();
			}
		}

		/// <summary>
		/// Loans cannot be taxed through the payroll.
		/// </summary>
		public override bool IsPayrollable => false;

		public override decimal GetCashEquivalent()
		{
			return CashEquivalent ?? 0m;
		}

		/// <summary>
		/// Loads straight into the fields, so loading raises no events.
		/// </summary>
		public Loan(Benefit benefit) : base(benefit)
		{
			_description = GetPropertyStringValue("Description");
			_numberOfJointBorrowers = GetPropertyStringValue("NumberOfJointBorrowers");
			_balanceAtStartOfYear = GetPropertyDecimalValue("BalanceAtStartOfYear");
			_balanceAtEndOfYear = GetPropertyDecimalValue("BalanceAtEndOfYear");
			_maximumBalance = GetPropertyDecimalValue("MaximumBalance");
			_totalInterest = GetPropertyDecimalValue("TotalInterest");
			_fromDate = GetPropertyDateTimeValue("FromDate");
			_toDate = GetPropertyDateTimeValue("ToDate");
		}
	}
}
