/*
 * User control for a DirectorTax benefit, bound through its DataContext to the benefit passed in.
 */
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data.Benefits;


namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for DirectorTaxControl.xaml
    /// </summary>
    public partial class DirectorTaxContol : UserControl
    {
        public DirectorTaxContol(DirectorTax benefit)
        {
            // Set before InitializeComponent so the XAML bindings see the benefit when they are
            // built.
            DataContext = benefit;

            InitializeComponent();
        }
    }
}
