/*
 * Displays a bindable Message and offers a button that navigates to the new-employee details
 * route.
 */
using System.Windows;
using System.Windows.Controls;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.Controls
{
    /// <summary>
    /// Interaction logic for NoEmployeesControl.xaml
    /// </summary>
    public partial class NoEmployeesControl : UserControl
    {
        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register(nameof(Message), typeof(string), typeof(NoEmployeesControl));

        public NoEmployeesControl()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs args)
        {
            // Looks up the navigator from this element's position and navigates on this control's
            // Dispatcher.
            this.FindNavigator().Navigate(Dispatcher, "Employees/EmployeeDetails/New");
        }
    }
}
