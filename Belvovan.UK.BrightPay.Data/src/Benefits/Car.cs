/*
 * Holds a company car benefit for one employee and works out its taxable value from the car's
 * details. Each property keeps a private field in step with a named value on the underlying
 * Benefit record and raises change notifications around the write. Except for make and model, each
 * setter also recalculates the derived figures. The appropriate percentage comes from emissions,
 * zero emissions mileage, engine size, power type and first registration date. The car and fuel
 * cash equivalents scale that percentage, prorate it for the days the car is available within the
 * payroll year, and subtract employee contributions. Derived values are cached, and a car loaded
 * from a stored Benefit computes them on first read.
 */
using System;
using System.Linq;
using Belvovan.Utilities;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data.Benefits
{
	public class Car : BenefitWrapper
	{
		private string _makeAndModel;
		private string _vehicleRegistrationNumber;
		private DateTime? _dateFirstRegistered;
		/// <summary>
		/// Kept as text and parsed to an int only when the percentage is calculated; blank or
		/// non-numeric text counts as no emissions figure.
		/// </summary>
		private string _co2Emissions;
		/// <summary>
		/// Kept as text; blank or non-numeric text counts as zero mileage.
		/// </summary>
		private string _zeroEmissionsMileage;
		/// <summary>
		/// Non-numeric or missing text counts as engine size zero.
		/// </summary>
		private string _engineSize;
		/// <summary>
		/// Only the value "D" changes the calculation; it is passed to the percentage calculator as
		/// a true/false flag.
		/// </summary>
		private string _powerType;
		/// <summary>
		/// A null from date counts as available from the start of the payroll year, and a null to
		/// date counts as available to its end.
		/// </summary>
		private DateTime? _fromDate;
		private DateTime? _toDate;
		private decimal? _listPrice;
		private decimal? _accessoriesPrice;
		/// <summary>
		/// Reduces the car's value by at most 5,000.
		/// </summary>
		private decimal? _employeeCapitalContribution;
		/// <summary>
		/// Comes off the benefit after proration and is not prorated itself.
		/// </summary>
		private decimal? _employeePrivateContribution;
		private bool _isFuelProvided;
		private DateTime? _dateFreeFuelProvided;
		/// <summary>
		/// The withdrawal date is ignored for fuel while IsFreeFuelReinstated is true.
		/// </summary>
		private DateTime? _dateFreeFuelWithdrawn;
		private bool _isFreeFuelReinstated;

		public string MakeAndModel
		{
			get
			{
				return _makeAndModel;
			}
			set
			{
				// An equal value returns early, so there is no notification and no write.
				if (_makeAndModel == value)
				{
					return;
				}
				OnPropertyChanging("MakeAndModel");
				// The assignment inside the call updates the field first and then passes the same
				// value to the stored property, so the field and the Benefit record stay in step.
				SetPropertyValue("MakeAndModel", _makeAndModel = value);
				OnPropertyChanged("MakeAndModel");
			}
		}

		public string VehicleRegistrationNumber
		{
			get
			{
				return _vehicleRegistrationNumber;
			}
			set
			{
				if (_vehicleRegistrationNumber == value)
				{
					return;
				}
				OnPropertyChanging("VehicleRegistrationNumber");
				SetPropertyValue("VehicleRegistrationNumber", _vehicleRegistrationNumber = value);
				OnPropertyChanged("VehicleRegistrationNumber");
				// Setters from here on call Calculate so that the cached percentage and cash
				// equivalents, and their notifications, follow any edit; make and model above does
				// not feed the calculation.
				Calculate();
			}
		}

		public DateTime? DateFirstRegistered
		{
			get
			{
				return _dateFirstRegistered;
			}
			set
			{
				DateTime? currentValue = _dateFirstRegistered;
				DateTime? newValue = value;
				// Treats the dates as equal when both are null or when both are set to the same
				// value; any other pair counts as a change.
				if ((currentValue.HasValue == newValue.HasValue) ? (currentValue.HasValue ? (currentValue.GetValueOrDefault() == newValue.GetValueOrDefault()) : true) : false)
				{
					return;
				}
				OnPropertyChanging("DateFirstRegistered");
				SetPropertyValue("DateFirstRegistered", _dateFirstRegistered = value);
				OnPropertyChanged("DateFirstRegistered");
				Calculate();
			}
		}

		public string Co2Emissions
		{
			get
			{
				return _co2Emissions;
			}
			set
			{
				if (_co2Emissions == value)
				{
					return;
				}
				OnPropertyChanging("Co2Emissions");
				SetPropertyValue("Co2Emissions", _co2Emissions = value);
				OnPropertyChanged("Co2Emissions");
				Calculate();
			}
		}

		public string ZeroEmissionsMileage
		{
			get
			{
				return _zeroEmissionsMileage;
			}
			set
			{
				if (_zeroEmissionsMileage == value)
				{
					return;
				}
				OnPropertyChanging("ZeroEmissionsMileage");
				SetPropertyValue("ZeroEmissionsMileage", _zeroEmissionsMileage = value);
				OnPropertyChanged("ZeroEmissionsMileage");
				Calculate();
			}
		}

		public string EngineSize
		{
			get
			{
				return _engineSize;
			}
			set
			{
				if (_engineSize == value)
				{
					return;
				}
				OnPropertyChanging("EngineSize");
				SetPropertyValue("EngineSize", _engineSize = value);
				OnPropertyChanged("EngineSize");
				Calculate();
			}
		}

		public string PowerType
		{
			get
			{
				return _powerType;
			}
			set
			{
				if (_powerType == value)
				{
					return;
				}
				OnPropertyChanging("PowerType");
				SetPropertyValue("PowerType", _powerType = value);
				OnPropertyChanged("PowerType");
				Calculate();
			}
		}

		public DateTime? FromDate
		{
			get
			{
				return _fromDate;
			}
			set
			{
				DateTime? currentValue = _fromDate;
				DateTime? newValue = value;
				if ((currentValue.HasValue == newValue.HasValue) ? (currentValue.HasValue ? (currentValue.GetValueOrDefault() == newValue.GetValueOrDefault()) : true) : false)
				{
					return;
				}
				OnPropertyChanging("FromDate");
				SetPropertyValue("FromDate", _fromDate = value);
				OnPropertyChanged("FromDate");
				Calculate();
			}
		}

		public DateTime? ToDate
		{
			get
			{
				return _toDate;
			}
			set
			{
				DateTime? currentValue = _toDate;
				DateTime? newValue = value;
				if ((currentValue.HasValue == newValue.HasValue) ? (currentValue.HasValue ? (currentValue.GetValueOrDefault() == newValue.GetValueOrDefault()) : true) : false)
				{
					return;
				}
				OnPropertyChanging("ToDate");
				SetPropertyValue("ToDate", _toDate = value);
				OnPropertyChanged("ToDate");
				Calculate();
			}
		}

		public decimal? ListPrice
		{
			get
			{
				return _listPrice;
			}
			set
			{
				decimal? currentValue = _listPrice;
				decimal? newValue = value;
				// Checking HasValue as well as the value stops a change between null and 0 from
				// being skipped, since both give 0 from GetValueOrDefault.
				if (currentValue.GetValueOrDefault() == newValue.GetValueOrDefault() && currentValue.HasValue == newValue.HasValue)
				{
					return;
				}
				OnPropertyChanging("ListPrice");
				SetPropertyValue("ListPrice", _listPrice = value);
				OnPropertyChanged("ListPrice");
				Calculate();
			}
		}

		public decimal? AccessoriesPrice
		{
			get
			{
				return _accessoriesPrice;
			}
			set
			{
				decimal? currentValue = _accessoriesPrice;
				decimal? newValue = value;
				if (currentValue.GetValueOrDefault() == newValue.GetValueOrDefault() && currentValue.HasValue == newValue.HasValue)
				{
					return;
				}
				OnPropertyChanging("AccessoriesPrice");
				SetPropertyValue("AccessoriesPrice", _accessoriesPrice = value);
				OnPropertyChanged("AccessoriesPrice");
				Calculate();
			}
		}

		public decimal? EmployeeCapitalContribution
		{
			get
			{
				return _employeeCapitalContribution;
			}
			set
			{
				decimal? currentValue = _employeeCapitalContribution;
				decimal? newValue = value;
				if (currentValue.GetValueOrDefault() == newValue.GetValueOrDefault() && currentValue.HasValue == newValue.HasValue)
				{
					return;
				}
				OnPropertyChanging("EmployeeCapitalContribution");
				SetPropertyValue("EmployeeCapitalContribution", _employeeCapitalContribution = value);
				OnPropertyChanged("EmployeeCapitalContribution");
				Calculate();
			}
		}

		public decimal? EmployeePrivateContribution
		{
			get
			{
				return _employeePrivateContribution;
			}
			set
			{
				decimal? currentValue = _employeePrivateContribution;
				decimal? newValue = value;
				if (currentValue.GetValueOrDefault() == newValue.GetValueOrDefault() && currentValue.HasValue == newValue.HasValue)
				{
					return;
				}
				OnPropertyChanging("EmployeePrivateContribution");
				SetPropertyValue("EmployeePrivateContribution", _employeePrivateContribution = value);
				OnPropertyChanged("EmployeePrivateContribution");
				Calculate();
			}
		}

		public bool IsFuelProvided
		{
			get
			{
				return _isFuelProvided;
			}
			set
			{
				if (_isFuelProvided == value)
				{
					return;
				}
				OnPropertyChanging("IsFuelProvided");
				SetPropertyValue("IsFuelProvided", _isFuelProvided = value);
				OnPropertyChanged("IsFuelProvided");
				Calculate();
			}
		}

		public DateTime? DateFreeFuelProvided
		{
			get
			{
				return _dateFreeFuelProvided;
			}
			set
			{
				DateTime? currentValue = _dateFreeFuelProvided;
				DateTime? newValue = value;
				if ((currentValue.HasValue == newValue.HasValue) ? (currentValue.HasValue ? (currentValue.GetValueOrDefault() == newValue.GetValueOrDefault()) : true) : false)
				{
					return;
				}
				OnPropertyChanging("DateFreeFuelProvided");
				SetPropertyValue("DateFreeFuelProvided", _dateFreeFuelProvided = value);
				OnPropertyChanged("DateFreeFuelProvided");
				Calculate();
			}
		}

		public DateTime? DateFreeFuelWithdrawn
		{
			get
			{
				return _dateFreeFuelWithdrawn;
			}
			set
			{
				DateTime? currentValue = _dateFreeFuelWithdrawn;
				DateTime? newValue = value;
				if ((currentValue.HasValue == newValue.HasValue) ? (currentValue.HasValue ? (currentValue.GetValueOrDefault() == newValue.GetValueOrDefault()) : true) : false)
				{
					return;
				}
				OnPropertyChanging("DateFreeFuelWithdrawn");
				SetPropertyValue("DateFreeFuelWithdrawn", _dateFreeFuelWithdrawn = value);
				OnPropertyChanged("DateFreeFuelWithdrawn");
				Calculate();
			}
		}

		public bool IsFreeFuelReinstated
		{
			get
			{
				return _isFreeFuelReinstated;
			}
			set
			{
				if (_isFreeFuelReinstated == value)
				{
					return;
				}
				OnPropertyChanging("IsFreeFuelReinstated");
				SetPropertyValue("IsFreeFuelReinstated", _isFreeFuelReinstated = value);
				OnPropertyChanged("IsFreeFuelReinstated");
				Calculate();
			}
		}

		/// <summary>
		/// Fixed true for every car.
		/// </summary>
		public override bool IsPayrollable
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Creates a new Benefit of type Car that takes the employer's tax accounting method, and
		/// registers each named stored value, with zero or false defaults for accessories,
		/// contributions and the fuel flags. No calculation runs here.
		/// </summary>
		internal Car(Employee employee)
			: base(new Benefit
			{
				Type = BenefitType.Car,
				TaxAccountingMethod = employee.Context.Employer.BenefitTaxAccountingMethod
			})
		{
			// Car
			base.AddStringProperty("MakeAndModel");
			base.AddStringProperty("VehicleRegistrationNumber");
			base.AddDateTimeProperty("DateFirstRegistered");
			base.AddStringProperty("Co2Emissions");
			base.AddStringProperty("ZeroEmissionsMileage");
			base.AddStringProperty("EngineSize");
			base.AddStringProperty("PowerType");
			base.AddDateTimeProperty("FromDate");
			base.AddDateTimeProperty("ToDate");
			// CarDetails
			base.AddDecimalProperty("ListPrice");
			base.AddDecimalProperty("AccessoriesPrice", 0m);
			base.AddDecimalProperty("EmployeeCapitalContribution", 0m);
			base.AddDecimalProperty("EmployeePrivateContribution", 0m);
			base.AddBooleanProperty("IsFuelProvided", false);
			base.AddDateTimeProperty("DateFreeFuelProvided");
			base.AddDateTimeProperty("DateFreeFuelWithdrawn");
			base.AddBooleanProperty("IsFreeFuelReinstated", false);

			Employee = employee;
		}

		/// <summary>
		/// Reads each stored value straight into its field and bypasses the setters, so loading
		/// raises no notifications and runs no calculation; the derived values are filled on first
		/// read instead.
		/// </summary>
		public Car(Benefit benefit) : base(benefit)
		{
			// Car
			_makeAndModel                        = GetPropertyStringValue("MakeAndModel");
			_vehicleRegistrationNumber           = GetPropertyStringValue("VehicleRegistrationNumber");
			_dateFirstRegistered             = GetPropertyDateTimeValue("DateFirstRegistered");
			_co2Emissions                        = GetPropertyStringValue("Co2Emissions");
			_zeroEmissionsMileage                = GetPropertyStringValue("ZeroEmissionsMileage");
			_engineSize                          = GetPropertyStringValue("EngineSize");
			_powerType                           = GetPropertyStringValue("PowerType");
			_fromDate                            = GetPropertyDateTimeValue("FromDate");
			_toDate                              = GetPropertyDateTimeValue("ToDate");
			// CarDetails
			_listPrice                       = GetPropertyDecimalValue("ListPrice");
			_accessoriesPrice                = GetPropertyDecimalValue("AccessoriesPrice");
			_employeeCapitalContribution     = GetPropertyDecimalValue("EmployeeCapitalContribution");
			_employeePrivateContribution     = GetPropertyDecimalValue("EmployeePrivateContribution");
			_isFuelProvided                      = GetPropertyBooleanValue("IsFuelProvided");
			_dateFreeFuelProvided            = GetPropertyDateTimeValue("DateFreeFuelProvided");
			_dateFreeFuelWithdrawn           = GetPropertyDateTimeValue("DateFreeFuelWithdrawn");
			_isFreeFuelReinstated                = GetPropertyBooleanValue("IsFreeFuelReinstated");
		}

		/// <summary>
		/// Null means not yet calculated. Both cash equivalent calculations read this cached value
		/// instead of recomputing it.
		/// </summary>
		private decimal? _percentage;
		private decimal? _cashEquivalent;
		private decimal? _cashEquivalentOfFuel;

		public decimal? CashEquivalent
		{
			get
			{
				// Computed on first read. The percentage goes first only when missing, because
				// CalculateCashEquivalent reads the cached value.
				if (!_cashEquivalent.HasValue)
				{
					if (!_percentage.HasValue)
					{
						CalculatePercentage();
					}
					CalculateCashEquivalent();
				}

				return _cashEquivalent;
			}
		}

		public decimal? CashEquivalentOfFuel
		{
			get
			{
				// Same lazy fill as CashEquivalent, for the fuel figure.
				if (!_cashEquivalentOfFuel.HasValue)
				{
					if (!_percentage.HasValue)
					{
						CalculatePercentage();
					}
					CalculateCashEquivalentOfFuel();
				}

				return _cashEquivalentOfFuel;
			}
		}

		/// <summary>
		/// Recomputes in dependency order: the percentage first, then the two cash equivalents that
		/// read it. Each is wrapped in change notifications so listeners see the new totals.
		/// </summary>
		private void Calculate()
		{
			// refresh the calculated fields
			//
			CalculatePercentage();

			OnPropertyChanging("CashEquivalent");
			CalculateCashEquivalent();
			OnPropertyChanged("CashEquivalent");

			OnPropertyChanging("CashEquivalentOfFuel");
			CalculateCashEquivalentOfFuel();
			OnPropertyChanged("CashEquivalentOfFuel");
		}

		private void CalculatePercentage()
		{
			var emissions = Co2Emissions;
			var emissionsValue = -1;
			// Blank or non-numeric emissions become -1, and the call below passes any negative
			// value as null.
			if (string.IsNullOrEmpty(emissions) || !int.TryParse(emissions, out emissionsValue))
			{
				emissionsValue = -1;
			}

			var mileage = ZeroEmissionsMileage;
			var mileageValue = 0;
			if (string.IsNullOrEmpty(mileage) || !int.TryParse(mileage, out mileageValue))
			{
				mileageValue = 0;
			}

			var engineSize = EngineSize;
			var engineSizeValue = 0;
			// int.TryParse returns false for null, so a missing engine size also becomes zero
			// here.
			if (!int.TryParse(engineSize, out engineSizeValue))
			{
				engineSizeValue = 0;
			}

			// An unset first registration date falls back to today.
			var emissionsCompanyCarPercentage =
				Calculator.CalculateCompanyCarPercentage(
					emissionsValue >= 0 ? emissionsValue as int? : null,
					mileageValue,
					engineSizeValue,
					PowerType == "D",
					DateFirstRegistered ?? DateTime.Today);

			_percentage = emissionsCompanyCarPercentage;
		}

		private void CalculateCashEquivalent()
		{
			// If the car is not provided for the full year the benefit is prorated
			// based upon the number of weeks the benefit is provided for
			//
			var listPrice             = ListPrice;
			var percentage            = _percentage;
			var fromDate              = FromDate;
			var toDate                = ToDate;
			var accessoriesPrice      = AccessoriesPrice;
			var employeeContribution1 = EmployeeCapitalContribution;
			var employeeContribution2 = EmployeePrivateContribution;

			// Without both a list price and a percentage there is nothing to value, so the car
			// benefit is zero.
			if (!listPrice.HasValue || !percentage.HasValue)
			{
				_cashEquivalent = 0;
				return;
			}
			// A car starting on or after the next payroll year, or ending before this one, is not
			// available this year and carries no benefit.
			if (fromDate.HasValue && fromDate.Value >= Constants.StartOfFollowingPayrollCalendar)
			{
				_cashEquivalent = 0;
				return;
			}
			if (toDate.HasValue && toDate.Value < Constants.StartOfPayrollCalendar)
			{
				_cashEquivalent = 0;
				return;
			}

			// The revised taxable value of a car is as follows:
			//
			//		(List price + value of accessories -
			//		  capital contributions made by employee (up to 5,000)) x appropriate percentage
			//
			var allowanceCliff = new decimal(5000);

			// Example: a list price of 20,000 plus 1,000 of accessories, less a capital
			// contribution of 6,000 capped to 5,000, gives 16,000; at a 0.25 percentage that is
			// 4,000. A negative base is floored at zero before multiplying.
			var cashEquivalent =
				Math.Max(0, listPrice.Value + (accessoriesPrice ?? 0) - Math.Min(employeeContribution1 ?? 0, allowanceCliff))
									* percentage.Value;
			// Rounded down to the whole pound before proration.
			cashEquivalent = cashEquivalent.RoundDownPound();

			// daysInYear is the day count from the start of this payroll year to the start of the
			// next. daysInWeeks starts there and loses the days before FromDate and after ToDate,
			// so both dates count as available days.
			var start       = Constants.StartOfFollowingPayrollCalendar.Subtract(Constants.StartOfPayrollCalendar);
			var daysInYear  = start.Days;
			var daysInWeeks = daysInYear;
			if (fromDate.HasValue && fromDate.Value > Constants.StartOfPayrollCalendar)
			{
				daysInWeeks -= (fromDate.Value - Constants.StartOfPayrollCalendar).Days;
			}
			if (toDate.HasValue && toDate.Value < Constants.StartOfFollowingPayrollCalendar.AddDays(-1))
			{
				daysInWeeks -= (Constants.StartOfFollowingPayrollCalendar.AddDays(-1) - toDate.Value).Days;
			}
			// The unavailable share is worked out, rounded up and then subtracted. Example: with a
			// 365-day year and FromDate 73 days after the start, daysInWeeks is 292, the share is
			// 4,000 × 73 / 365 = 800, and the payroll figure is 3,200.
			var ceProrated = (cashEquivalent * Math.Max(0, daysInYear - daysInWeeks)) / daysInYear;
			ceProrated = ceProrated.RoundUpPound();

			var payrollCashEquivalent = cashEquivalent - ceProrated;

			// Employee contributions
			//
			if (employeeContribution2.HasValue)
			{
				// Private contributions come off the prorated amount in full; for example, 3,200
				// less 500 leaves 2,700. The result below is floored at zero.
				payrollCashEquivalent -= employeeContribution2.Value;
			}

			_cashEquivalent = Math.Max(0, payrollCashEquivalent);
		}

		private void CalculateCashEquivalentOfFuel()
		{
			// With no fuel provided or no percentage, there is no fuel benefit.
			if (!IsFuelProvided || !_percentage.HasValue)
			{
				_cashEquivalentOfFuel = 0;
				return;
			}

			var fromDate              = FromDate;
			var toDate                = ToDate;
			var percentage            = _percentage;
			var dateFreeFuelWithdrawn = DateFreeFuelWithdrawn;
			var isFreeFuelReinstated  = IsFreeFuelReinstated;

			// The same out-of-year checks as the car figure.
			if (fromDate.HasValue && fromDate.Value >= Constants.StartOfFollowingPayrollCalendar)
			{
				_cashEquivalentOfFuel = 0;
				return;
			}
			if (toDate.HasValue && toDate.Value < Constants.StartOfPayrollCalendar)
			{
				_cashEquivalentOfFuel = 0;
				return;
			}

			// A withdrawal counts only when fuel was not reinstated; otherwise fuel runs to the
			// end of the car's availability.
			var dateWithdrawn = dateFreeFuelWithdrawn.HasValue && !isFreeFuelReinstated
				? dateFreeFuelWithdrawn.Value as DateTime? : null;

			// Fuel withdrawn on or before the car's from date was never available, so its benefit
			// is zero.
			if (dateWithdrawn.HasValue && fromDate.HasValue && dateWithdrawn.Value <= fromDate.Value)
			{
				_cashEquivalentOfFuel = 0;
				return;
			}

			// If fuel is provided the cash equivalent is calculated as follows:
			//
			//		percentage x £28,200
			// where the percentage is that used to calculate the taxable value of that car (see above)
			//
			// If the car is not provided for the full year the benefit is prorated
			// based upon the number of weeks the benefit is provided for
			//
			var cashEquivalent = new decimal(28200) * percentage.Value;
		
			// Unlike the car figure, which rounds up the unavailable share and subtracts it, this
			// proration keeps the available share directly and rounds it up.
			var start       = Constants.StartOfFollowingPayrollCalendar.Subtract(Constants.StartOfPayrollCalendar);
			var daysInYear  = start.Days;
			var daysInWeeks = daysInYear;
			if (fromDate.HasValue && fromDate.Value > Constants.StartOfPayrollCalendar)
			{
				daysInWeeks -= (fromDate.Value - Constants.StartOfPayrollCalendar).Days;
			}

			DateTime? deregistrationDate;
			// Fuel ends at the earlier of the car's to date and the withdrawal date, using
			// whichever of them are set.
			if (toDate.HasValue && dateWithdrawn.HasValue)
			{
				deregistrationDate = DateTimeUtilities.Min(toDate.Value, dateWithdrawn.Value);
			}
			else if (toDate.HasValue)
			{
				deregistrationDate = toDate.Value;
			}
			else if (dateWithdrawn.HasValue)
			{
				deregistrationDate = dateWithdrawn.Value;
			}
			else
			{
				deregistrationDate = null;
			}

			if (deregistrationDate.HasValue && deregistrationDate.Value < Constants.StartOfFollowingPayrollCalendar.AddDays(-1))
			{
				daysInWeeks -= (Constants.StartOfFollowingPayrollCalendar.AddDays(-1) - deregistrationDate.Value).Days;
			}

			// Math.Max stops a negative day count, such as an end date before the from date, from
			// giving a negative benefit. Example: a 0.25 percentage gives 7,050 for the year; with
			// 292 of 365 days available it becomes 5,640.
			var ce = (cashEquivalent * ((decimal)Math.Max(0, daysInWeeks) / daysInYear)).RoundUpPound();
			_cashEquivalentOfFuel = ce;
		}

		public override decimal GetCashEquivalent()
		{
			// Adds the car and fuel figures, counting a missing one as zero. Reading the
			// properties triggers the calculation when no value is cached.
			return (CashEquivalent ?? 0m) + (CashEquivalentOfFuel ?? 0m);
		}

		/// <summary>
		/// Returns a title and message pair when CO2 is a whole number from 1 to 50 and the zero
		/// emissions mileage is not a whole number, blank included; otherwise it returns null.
		/// </summary>
		public override Tuple<string, string> GetValidationMessage()
		{
			int coz, val;
			return int.TryParse(Co2Emissions, out coz) && coz >= 1 && coz <= 50 && !int.TryParse(ZeroEmissionsMileage, out val)
				? new Tuple<string, string>("Please enter a zero emissions mileage figure.", "This field is required where CO2 emissions is between 1 and 50g/km. A value must be entered before the benefit details can be saved.")
				: null;
		}
	}
}
