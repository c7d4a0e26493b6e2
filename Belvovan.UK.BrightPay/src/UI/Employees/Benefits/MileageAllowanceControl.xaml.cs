using System.Windows.Controls;

// ReSharper disable once CheckNamespace
namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for MileageAllowanceControl.xaml
    /// </summary>
    public partial class MileageAllowanceContol : UserControl
    {
        #region Construction

        /// <summary>
        /// Setting DataContext before InitializeComponent lets the XAML bindings resolve to the
        /// benefit at once.
        /// </summary>
        public MileageAllowanceContol(Data.Benefits.MileageAllowance benefit)
        {
            DataContext = benefit;
            InitializeComponent();
        }

        #endregion
    }
}
