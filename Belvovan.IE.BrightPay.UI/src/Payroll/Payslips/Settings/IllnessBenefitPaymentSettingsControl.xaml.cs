/*
 * Popup content that lists the employee's illness benefit days within the payslip period, merged
 * into consecutive date ranges, in the Dates property. Once loaded, it hooks the enclosing Popup:
 * the popup's data context is mirrored only when it is a payment, and each opening rebuilds the
 * text.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Belvovan.IE.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.IE.BrightPay.UI.Payroll.Payslips.Settings
{
	public partial class IllnessBenefitPaymentSettingsControl : UserControl
	{
		public static readonly DependencyProperty DatesProperty = DependencyProperty.Register("Dates", typeof(string), typeof(IllnessBenefitPaymentSettingsControl), null);

		public string Dates
		{
			get
			{
				return (string)GetValue(DatesProperty);
			}
			set
			{
				SetValue(DatesProperty, value);
			}
		}
		#region Public Methods
		public IllnessBenefitPaymentSettingsControl()
		{
			lock (Locks.LoadComponentLock)
			{
				InitializeComponent();
			}
		}
		#endregion
		#region Private Event Handling Methods
		private void UserControl_Loaded(object sender, RoutedEventArgs args)
		{
			// Unsubscribing first stops a later Loaded from adding the popup handlers twice.
			Loaded -= UserControl_Loaded;
			// Any other context becomes null, so Opened leaves Dates as it was.
			this.FindAncestor<Popup>().DataContextChanged += (s, a) => DataContext = (a.NewValue is IllnessBenefitPayment) ? a.NewValue : null;
			this.FindAncestor<Popup>().Opened += (s, a) =>
			{
				if (DataContext == null) return;
				var payment = DataContext as IllnessBenefitPayment;
				if (payment == null) Dates = "-";
				else
				{
					var days = payment.Payslip.Employee.Days.Where(e => e.Date >= payment.Payslip.Period.StartDate && e.Date <= payment.Payslip.Period.EndDate && e.IsIllnessBenefit).OrderBy(e => e.Date).ToList();
					var value = string.Empty;
					for (var index = 0; index < days.Count; index++)
					{
						var start = days[index].Date;
						// Extends the run while each next day is exactly one day on, then steps
						// back so the outer increment lands after the run; 3, 4, 5 and 8 May give
						// "3 May to 5 May" then "8 May".
						var end = start; for (; ++index < days.Count && end.AddDays(1) == days[index].Date; ) end = end.AddDays(1); --index;
						value += (value.Length == 0 ? string.Empty : System.Environment.NewLine) + (start == end ? start.ToString("d MMM") : string.Format("{0} to {1}", start.ToString("d MMM"), end.ToString("d MMM")));
					}
					Dates = value;
				}
			};
		}
		#endregion
	}
}
