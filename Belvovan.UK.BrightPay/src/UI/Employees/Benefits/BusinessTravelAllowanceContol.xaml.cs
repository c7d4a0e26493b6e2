/*
 * WPF user control that displays a business travel allowance by making the given benefit the
 * binding source for its XAML.
 */
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data.Benefits;

namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for BusinessTravelAllowanceControl.xaml
    /// </summary>
    public partial class BusinessTravelAllowanceContol : UserControl
    {
        public BusinessTravelAllowanceContol(BusinessTravelAllowance benefit)
        {
            // Set before InitializeComponent, so the XAML's bindings inherit this data context as
            // the control's elements are built.
            this.DataContext = benefit;
            this.InitializeComponent();
        }
    }
}
