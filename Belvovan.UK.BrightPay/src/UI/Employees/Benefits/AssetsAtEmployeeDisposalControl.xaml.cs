/*
 * Shows an AssetsAtEmployeeDisposal benefit in a user control whose XAML binds to that benefit.
 */
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data.Benefits;


namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for AssetsAtEmployeeDisposalControl.xaml
    /// </summary>
    public partial class AssetsAtEmployeeDisposalContol : UserControl
    {
        #region Construction

        public AssetsAtEmployeeDisposalContol(AssetsAtEmployeeDisposal benefit)
        {
            // Set before InitializeComponent so the bindings created by the XAML find the benefit
            // straight away.
            DataContext = benefit;

            InitializeComponent();
        }

        #endregion
    }
}
