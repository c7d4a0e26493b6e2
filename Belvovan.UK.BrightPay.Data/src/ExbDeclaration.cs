using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Belvovan.UK.BrightPay.Data.Benefits;
using Belvovan.UK.Payroll._2016;

namespace Belvovan.UK.BrightPay.Data
{
	/// <summary>
	/// Represents a declaration of benefits for the purposes of P11D works.
	/// </summary>
	public class ExbDeclaration
		: INotifyPropertyChanging, INotifyPropertyChanged
	{
		private int _p11DRecordCount;
		private decimal _totalBenefits;
		private bool _isAdjustmentRequired;
		private decimal _amountToBeAdded;
		private string _amountToBeAddedDescription;
		private decimal _amountToBeDeducted;
		private string _amountToBeDeductedDescription;
		private decimal _totalBenefitsAfterAdjustment;
		private decimal _class1ANicsPayable;

		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Gets the employees which were subject to P11D works.
		/// </summary>
		internal IEnumerable<Employee> Employees { get; private set; }

		/// <summary>
		/// Initialises a new instance of the <see cref="ExbDeclaration" /> class.
		/// </summary>
		/// <param name="context">The data entities.</param>
		public ExbDeclaration(Entities context)
			: this(context, false)
		{
		}

		/// <summary>
		/// Initialises a new instance of the <see cref="ExbDeclaration" /> class.
		/// </summary>
		/// <param name="useLocalEntities">
		/// Sets a value indicating whether to retrieve the ODATA entities or the local cache ones.
		/// </param>
		/// <param name="context">The data entities.</param>
		internal ExbDeclaration(Entities context, bool useLocalEntities)
		{
			// Local<T>() forces the use of the local cache entities.
			IEnumerable<Employee> entities = useLocalEntities
				? context.Local<Employee>()
				: (IEnumerable<Employee>)context.Employees;

			// Where is deferred, so each enumeration of Employees re-runs this filter against the
			// source. Withheld employees, and employees with no benefit accounted for via P11D,
			// are left out.
			this.Employees = entities.Where(e => !e.IsP11DWithheld && e.Benefits.Any(f => f
				.TaxAccountingMethod == BenefitTaxAccountingMethod.P11d));

			// No handler can be attached yet, so the notifications raised from the constructor
			// reach nobody.
			this.P11DRecordCount = this.Employees.Count();

			// This reads from context.Benefits whatever useLocalEntities says, and it is not
			// limited to the employees counted above. ToList loads the benefits first, so the
			// Class 1A filter runs in memory.
			var benefits = context.Benefits
				.ToList()
				.Where(e => e.IsClass1ANicable)
				.Select(BenefitWrapper.Create);

			// The benefits are wrapped lazily and enumerated only here. With none, the total is 0.
			this.TotalBenefits = benefits.Sum(
				e => e.GetCashEquivalent());

			// Carry on with the rest of the explicit calculations. This way we can be
			// sure we'll have the "base" figure data prepared before we go ahead and
			// calculate the rest.
			this.Calculate();
		}

		/// <summary>
		/// Gets or sets the P11D record count.
		/// </summary>
		/// <value>
		/// The P11D record count. This defaults to <c>0</c>.
		/// </value>
		public int P11DRecordCount
		{
			get
			{
				return _p11DRecordCount;
			}
			set
			{
				if (_p11DRecordCount != value)
				{
					this.OnPropertyChanging("P11DRecordCount");
					_p11DRecordCount = value;
					this.OnPropertyChanged("P11DRecordCount");
				}
			}
		}

		/// <summary>
		/// Gets or sets the total benefits.
		/// </summary>
		/// <value>
		/// The total benefits. This defaults to <c>0.00</c>.
		/// </value>
		public decimal TotalBenefits
		{
			get
			{
				return _totalBenefits;
			}
			set
			{
				// Setting this does not recalculate. The constructor calls Calculate itself once
				// this has been assigned.
				if (_totalBenefits != value)
				{
					this.OnPropertyChanging("TotalBenefits");
					_totalBenefits = value;
					this.OnPropertyChanged("TotalBenefits");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether adjustment of figures is required.
		/// </summary>
		/// <value>
		/// <c>true</c> if adjustment of figures is required; otherwise, <c>false</c>.
		/// </value>
		public bool IsAdjustmentRequired
		{
			get
			{
				return _isAdjustmentRequired;
			}
			set
			{
				// Recalculation follows the change notification, so listeners see this input
				// change before the derived figures change. Setting an equal value raises nothing
				// and skips recalculation.
				if (_isAdjustmentRequired != value)
				{
					this.OnPropertyChanging("IsAdjustmentRequired");
					_isAdjustmentRequired = value;
					this.OnPropertyChanged("IsAdjustmentRequired");

					// Recalculate now.
					this.Calculate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the amount to be added to the gross figure for benefits.
		/// </summary>
		/// <value>
		/// The amount to be added to the gross figure for benefits. This defaults to <c>0.00</c>.
		/// </value>
		public decimal AmountToBeAdded
		{
			get
			{
				return _amountToBeAdded;
			}
			set
			{
				if (_amountToBeAdded != value)
				{
					this.OnPropertyChanging("AmountToBeAdded");
					_amountToBeAdded = value;
					this.OnPropertyChanged("AmountToBeAdded");

					// Recalculate now.
					this.Calculate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the description of the amount being added to the gross figure for
		/// benefits.
		/// </summary>
		/// <value>
		/// The description of the amount being added to the gross figure for benefits.
		/// This defaults to <c>null</c>.
		/// </value>
		public string AmountToBeAddedDescription
		{
			get
			{
				return _amountToBeAddedDescription;
			}
			set
			{
				// Descriptions don't feed the figures, so no recalculation follows a change here.
				if (_amountToBeAddedDescription != value)
				{
					this.OnPropertyChanging("AmountToBeAddedDescription");
					_amountToBeAddedDescription = value;
					this.OnPropertyChanged("AmountToBeAddedDescription");
				}
			}
		}

		/// <summary>
		/// Gets or sets the amount to be deducted from the gross figure for benefits.
		/// </summary>
		/// <value>
		/// The amount to be deducted from the gross figure for benefits. This defaults to <c>0.00</c>.
		/// </value>
		public decimal AmountToBeDeducted
		{
			get
			{
				return _amountToBeDeducted;
			}
			set
			{
				if (_amountToBeDeducted != value)
				{
					this.OnPropertyChanging("AmountToBeDeducted");
					_amountToBeDeducted = value;
					this.OnPropertyChanged("AmountToBeDeducted");

					// Recalculate now.
					this.Calculate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the description of the amount being deducted from the gross figure for
		/// benefits.
		/// </summary>
		/// <value>
		/// The description of the amount being deducted from the gross figure for benefits.
		/// This defaults to <c>null</c>.
		/// </value>
		public string AmountToBeDeductedDescription
		{
			get
			{
				return _amountToBeDeductedDescription;
			}
			set
			{
				if (_amountToBeDeductedDescription != value)
				{
					this.OnPropertyChanging("AmountToBeDeductedDescription");
					_amountToBeDeductedDescription = value;
					this.OnPropertyChanged("AmountToBeDeductedDescription");
				}
			}
		}

		/// <summary>
		/// Gets or sets the total benefits after a potential adjustment.
		/// </summary>
		/// <value>
		/// The total benefits after a potential adjustment. This defaults to <c>0.00</c>.
		/// </value>
		public decimal TotalBenefitsAfterAdjustment
		{
			get
			{
				return _totalBenefitsAfterAdjustment;
			}
			set
			{
				if (_totalBenefitsAfterAdjustment != value)
				{
					this.OnPropertyChanging("TotalBenefitsAfterAdjustment");
					_totalBenefitsAfterAdjustment = value;
					this.OnPropertyChanged("TotalBenefitsAfterAdjustment");
				}
			}
		}

		/// <summary>
		/// Gets or sets the Class 1A National Insurance contributions payable.
		/// </summary>
		/// <value>
		/// The Class 1A National Insurance contributions payable. This defaults to <c>0.00</c>.
		/// </value>
		public decimal Class1ANicsPayable
		{
			get
			{
				return _class1ANicsPayable;
			}
			set
			{
				if (_class1ANicsPayable != value)
				{
					this.OnPropertyChanging("Class1ANicsPayable");
					_class1ANicsPayable = value;
					this.OnPropertyChanged("Class1ANicsPayable");
				}
			}
		}

		/// <summary>
		/// Calculates the figures.
		/// </summary>
		private void Calculate()
		{
			// This is computed even when no adjustment is required, and it is not floored, so
			// deductions above the total give a negative figure. It must be set before the next
			// line reads it.
			this.TotalBenefitsAfterAdjustment = this.TotalBenefits + this.AmountToBeAdded - this.AmountToBeDeducted;
			// Class 1A is charged at 13.8% of the adjusted total only when IsAdjustmentRequired is
			// set; otherwise it uses the unadjusted total. For example, a total of 1000 with 200
			// added and 50 deducted gives 1150 after adjustment. With adjustment that is 1150 ×
			// 0.138 = 158.70; without it, 1000 × 0.138 = 138.00. Either figure then goes through
			// RoundNicValue.
			this.Class1ANicsPayable = Calculator.RoundNicValue((this.IsAdjustmentRequired ? this.TotalBenefitsAfterAdjustment : this.TotalBenefits) * 0.138M);
		}

		/// <summary>
		/// Called when a property is changing.
		/// </summary>
		/// <param name="propertyName">The name of the property which is changing.</param>
		private void OnPropertyChanging(string propertyName)
		{
			if (this.PropertyChanging != null)
			{
				this.PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Called when a property has changed.
		/// </summary>
		/// <param name="propertyName">The name of the property which is changed.</param>
		private void OnPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
