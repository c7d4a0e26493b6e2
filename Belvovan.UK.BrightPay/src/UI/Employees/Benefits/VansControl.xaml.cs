/*
 * User control that displays a Vans benefit, with the benefit as the source for its XAML bindings.
 */
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data.Benefits;


namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for VansControl.xaml
    /// </summary>
    public partial class VansContol : UserControl
    {
        #region Construction

        public VansContol(Vans benefit)
        {
            // Set before InitializeComponent so bindings resolve against the vans benefit from the
            // start.
            DataContext = benefit;

            InitializeComponent();
        }

        #endregion
    }
}
