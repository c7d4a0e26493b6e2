/*
 * Holds a van benefit whose cash equivalents are entered directly and never calculated. Each
 * property keeps a private field in step with a named value on the underlying Benefit record and
 * raises change notifications around the write. GetCashEquivalent adds the van and fuel figures,
 * counting a missing one as zero. One constructor creates a new Benefit of type Van for an
 * employee and registers the stored values, and the other reads them back from an existing
 * Benefit.
 */
using System;
using Belvovan.Utilities;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data.Benefits
{
	// Vans
	//
	public class Vans : BenefitWrapper
	{
		private string _description;
		private decimal? _cashEquivalent;
		private decimal? _cashEquivalentOfFuel;

		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				if (_description == value)
				{
					return;
				}
				OnPropertyChanging("Description");
				// The assignment updates the field and passes the same value to the stored
				// property.
				SetPropertyValue("Description", _description = value);
				OnPropertyChanged("Description");
			}
		}

		public decimal? CashEquivalent
		{
			get
			{
				return _cashEquivalent;
			}
			set
			{
				decimal? currentValue = _cashEquivalent;
				decimal? newValue = value;
				// Comparing HasValue as well as the value keeps a change between null and 0 from
				// being skipped.
				if (currentValue.GetValueOrDefault() == newValue.GetValueOrDefault() && currentValue.HasValue == newValue.HasValue)
				{
					return;
				}
				OnPropertyChanging("CashEquivalent");
				SetPropertyValue("CashEquivalent", _cashEquivalent = value);
				OnPropertyChanged("CashEquivalent");
			}
		}

		public decimal? CashEquivalentOfFuel
		{
			get
			{
				return _cashEquivalentOfFuel;
			}
			set
			{
				decimal? currentValue = _cashEquivalentOfFuel;
				decimal? newValue = value;
				if (currentValue.GetValueOrDefault() == newValue.GetValueOrDefault() && currentValue.HasValue == newValue.HasValue)
				{
					return;
				}
				OnPropertyChanging("CashEquivalentOfFuel");
				SetPropertyValue("CashEquivalentOfFuel", _cashEquivalentOfFuel = value);
				OnPropertyChanged("CashEquivalentOfFuel");
			}
		}

		public override bool IsPayrollable
		{
			get
			{
				return true;
			}
		}

		public override decimal GetCashEquivalent()
		{
			return (CashEquivalent ?? 0m) + (CashEquivalentOfFuel ?? 0m);
		}

		internal Vans(Employee employee)
			: base(new Benefit
			{
				Type = BenefitType.Van,
				TaxAccountingMethod = employee.Context.Employer.BenefitTaxAccountingMethod
			})
		{
			//
			// Properties
			//
			base.AddStringProperty("Description");
			base.AddDecimalProperty("CashEquivalent");
			base.AddDecimalProperty("CashEquivalentOfFuel");

			Employee = employee;
		}

		/// <summary>
		/// Reads stored values straight into the fields and bypasses the setters, so loading raises
		/// no notifications.
		/// </summary>
		public Vans(Benefit benefit) : base(benefit)
		{
			//
			// Properties
			//
			_description                 = GetPropertyStringValue("Description");
			_cashEquivalent              = GetPropertyDecimalValue("CashEquivalent");
			_cashEquivalentOfFuel        = GetPropertyDecimalValue("CashEquivalentOfFuel");
		}
	}
}
