/*
 * User control that displays a Car benefit, with the benefit as the source for its XAML bindings.
 */
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data.Benefits;


namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for CarControl.xaml
    /// </summary>
    public partial class CarContol : UserControl
    {
        #region Construction

        public CarContol(Car benefit)
        {
            // Assigned ahead of InitializeComponent so bindings resolve against the car from the
            // start.
            DataContext = benefit;

            InitializeComponent();
        }

        #endregion
    }
}
