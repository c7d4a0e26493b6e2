using System;
using System.Windows;
using System.Windows.Controls;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    /// <summary>
    /// A control that shows a message when there are no employees.
    /// </summary>
    public partial class NoEmployeesControl
    {
        /// <summary>
        /// Message is a dependency property, so it can be bound or styled from XAML.
        /// </summary>
        public static readonly DependencyProperty MessageProperty
            = DependencyProperty.Register("Message", typeof (String), typeof (NoEmployeesControl));

        public String Message
        {
            get { return (String) GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        /// <summary>
        /// Instantiates a new <see cref="NoEmployeesControl"/>.
        /// </summary>
        public NoEmployeesControl()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs args)
        {
            // Goes to the new employee details page so the user can add the first employee.
            this.FindNavigator().Navigate(Dispatcher, "Employees/EmployeeDetails/New", null, null);
        }
    }
}
