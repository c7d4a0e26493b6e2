/*
 * A popup control that shows the dates covered by an illness benefit payment adjustment. On first
 * load it hooks the ancestor `Popup`. When the popup's data context changes, the control copies it
 * only if it is an `IllnessBenefitPaymentAdjustment`, and otherwise sets null. Each time the popup
 * opens, it rebuilds the `Dates` text from the illness-benefit days in the period of the linked
 * payment's payslip.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using Belvovan.Windows;

namespace Belvovan.IE.BrightPay.UI.Payroll.Payslips.Settings
{
    ///
    /// Interaction logic for IllnessBenefitPaymentAdjustmentSettingsControl.xaml
    ///
    public partial class IllnessBenefitPaymentAdjustmentSettingsControl
    {
        public static readonly DependencyProperty  DatesProperty  = DependencyProperty.Register ("Dates", typeof (string), typeof (IllnessBenefitPaymentAdjustmentSettingsControl));
        
        public string Dates
        {
            get { return (string) GetValue (DatesProperty); }
            set { SetValue (DatesProperty, value); }
        }

        public IllnessBenefitPaymentAdjustmentSettingsControl()
        {
            lock (Locks.LoadComponentLock)
            {
                InitializeComponent();
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;

            // The control's own `DataContext` follows the popup's, but anything that is not an
            // adjustment is replaced by null.
            this.FindAncestor<Popup>().DataContextChanged += (s, a) => DataContext = (a.NewValue is Data.IllnessBenefitPaymentAdjustment ? a.NewValue : null);
            
            this.FindAncestor<Popup>().Opened += (s, a) =>
            {
                // With no adjustment, `Dates` keeps whatever text it last had.
                if (DataContext == null)
                {
                    return;
                }

                var setting = DataContext as Data.IllnessBenefitPaymentAdjustment;
                
                if (setting == null || setting.Payment == null)
                {
                    Dates = "(Not applicable)";
                    return;
                }

                var illnessBenefitPayment = setting.Payment;
                
                // Only days inside the payslip's start and end dates, inclusive, and flagged as
                // illness benefit are used, sorted by date. If there are none, `Dates` ends up
                // empty.
                var days  = (from e in illnessBenefitPayment.Payslip.Employee.Days where (e.Date >= illnessBenefitPayment.Payslip.Period.StartDate && e.Date <= illnessBenefitPayment.Payslip.Period.EndDate && e.IsIllnessBenefit) orderby e.Date select e.Date).ToList();
                var text  = string.Empty;

                // Consecutive dates merge into one range per line. For example, 3, 4, 5 and 8 Mar
                // become "3 Mar to 5 Mar" then "8 Mar". A repeated date breaks the run and starts
                // a new line.
                for (var i = 0; i < days.Count; i++)
                {
                    var start    = days[i];
                    var previous = start;
                    while (i + 1 < days.Count && previous.AddDays (1) == days[i + 1])
                    {
                        previous = previous.AddDays (1);
                        i++;
                    }
                    text = text + (text.Length == 0 ? string.Empty : Environment.NewLine) + (start == previous ? start.ToString ("d MMM") : string.Format ("{0} to {1}", start.ToString ("d MMM"), previous.ToString ("d MMM")));
                }

                Dates    = text;
            };
          }
    }
}
