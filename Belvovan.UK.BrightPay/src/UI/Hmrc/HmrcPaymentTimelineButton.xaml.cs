/*
 * Shows one HMRC payment on a timeline and opens that payment's page when clicked. The title and
 * subtitle are rebuilt from the payment each time the data context changes. A click subscribes to
 * the navigator's prevented and completed events, and whichever fires removes both handlers.
 */
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using Belvovan.Windows.Navigation;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls.Primitives;

namespace Belvovan.UK.BrightPay.UI.Hmrc
{
    public partial class HmrcPaymentTimelineButton : TimelineButton
    {
        private HmrcPayment HmrcPayment => (HmrcPayment)DataContext;
        public HmrcPaymentTimelineButton()
        {
            InitializeComponent();
        }
        private void TimelineButton_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // An empty data context clears the text rather than reading from a missing payment.
            Title = DataContext == null ? "" : string.Format("{0} {1}", HmrcPayment.PeriodType, HmrcPayment.PeriodNumber);
            // The date format yields a weekday, day and full month name with no year, such as
            // "Ending Friday, 5 April".
            Subtitle = DataContext == null ? "" : string.Format("Ending {0}", HmrcPayment.PeriodEndDate.ToString("dddd, d MMMM"));
        }
        private void ToggleButton_Click(object sender, RoutedEventArgs args)
        {
            Navigator navigator = this.FindNavigator();
            // The handlers are attached on each click, so both are removed afterwards or they
            // would pile up on the shared navigator.
            navigator.Prevented += NavigationPrevented;
            navigator.Completed += NavigationCompleted;
            navigator.Navigate(Dispatcher, string.Format("Hmrc/HmrcPayment[Id={0}]", HmrcPayment.Id), null, null);
        }
        private void NavigationPrevented(object sender, NavigationEventArgs args)
        {
            // Re-reading the multibinding puts IsChecked back to its bound value, undoing the
            // toggle the click made when navigation did not happen.
            BindingOperations.GetMultiBindingExpression(this, ToggleButton.IsCheckedProperty).UpdateTarget();
            args.Navigator.Prevented -= NavigationPrevented;
            args.Navigator.Completed -= NavigationCompleted;
        }
        private void NavigationCompleted(object sender, NavigationEventArgs args)
        {
            // On success the bound checked state is left as it is, and only the handlers are
            // removed.
            args.Navigator.Prevented -= NavigationPrevented;
            args.Navigator.Completed -= NavigationCompleted;
        }
    }
}
