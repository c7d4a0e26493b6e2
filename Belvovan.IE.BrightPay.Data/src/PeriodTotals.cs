/*
 * Keeps a count and nine decimal totals as an object that notifies listeners when a value changes,
 * so anything bound to it can refresh. Each property setter compares the new value with its
 * backing field and, only when they differ, stores it and raises PropertyChanged through one
 * shared helper. No property is derived from another, so callers must assign each total
 * themselves.
 */
using System.ComponentModel;

namespace Belvovan.IE.BrightPay.Data
{
	public class PeriodTotals : INotifyPropertyChanged
	{
		private int _count;
		private decimal _grossPay;
		private decimal _paye;
		private decimal _usc;
		private decimal _employeePrsi;
		private decimal _employerPrsi;
		private decimal _netPay;
		private decimal _lpt;
		private decimal _pay;
		private decimal _costToEmployer;

		public event PropertyChangedEventHandler PropertyChanged;

		public int Count
		{
			get { return _count; }
			set
			{
				// An equal value is ignored, so setting GrossPay from 100.00 to 100.00 raises no
				// event; decimal equality ignores scale, so 100.0 to 100.00 raises none either.
				if (value != _count)
				{
					_count = value;
					// The name passed must match the property name exactly, or listeners keyed on
					// it will not see the change.
					NotifyPropertyChanged("Count");
				}
			}
		}
		public decimal GrossPay
		{
			get { return _grossPay; }
			set
			{
				if (value != _grossPay)
				{
					_grossPay = value;
					NotifyPropertyChanged("GrossPay");
				}
			}
		}
		public decimal Paye
		{
			get { return _paye; }
			set
			{
				if (value != _paye)
				{
					_paye = value;
					NotifyPropertyChanged("Paye");
				}
			}
		}
		public decimal Usc
		{
			get { return _usc; }
			set
			{
				if (value != _usc)
				{
					_usc = value;
					NotifyPropertyChanged("Usc");
				}
			}
		}
		public decimal EmployeePrsi
		{
			get { return _employeePrsi; }
			set
			{
				if (value != _employeePrsi)
				{
					_employeePrsi = value;
					NotifyPropertyChanged("EmployeePrsi");
				}
			}
		}
		public decimal EmployerPrsi
		{
			get { return _employerPrsi; }
			set
			{
				if (value != _employerPrsi)
				{
					_employerPrsi = value;
					NotifyPropertyChanged("EmployerPrsi");
				}
			}
		}
		public decimal NetPay
		{
			get { return _netPay; }
			set
			{
				if (value != _netPay)
				{
					_netPay = value;
					NotifyPropertyChanged("NetPay");
				}
			}
		}
		public decimal Lpt
		{
			get { return _lpt; }
			set
			{
				if (value != _lpt)
				{
					_lpt = value;
					NotifyPropertyChanged("Lpt");
				}
			}
		}
		public decimal Pay
		{
			get { return _pay; }
			set
			{
				if (value != _pay)
				{
					_pay = value;
					NotifyPropertyChanged("Pay");
				}
			}
		}
		public decimal CostToEmployer
		{
			get { return _costToEmployer; }
			set
			{
				if (value != _costToEmployer)
				{
					_costToEmployer = value;
					NotifyPropertyChanged("CostToEmployer");
				}
			}
		}

		private void NotifyPropertyChanged(string propertyName)
		{
			// With no subscribers the event is null, so nothing is raised.
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
