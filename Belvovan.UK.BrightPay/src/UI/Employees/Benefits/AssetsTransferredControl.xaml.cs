using System.Windows.Controls;

// ReSharper disable once CheckNamespace
namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for AssetsTransferredContol.xaml
    /// </summary>
    public partial class AssetsTransferredContol : UserControl
    {
        #region Construction

        /// <summary>
        /// DataContext is assigned before InitializeComponent so bindings in the XAML resolve
        /// against this benefit.
        /// </summary>
        public AssetsTransferredContol(Data.Benefits.AssetsTransferred benefit)
        {
            DataContext = benefit;
            InitializeComponent();
        }

        #endregion
    }
}
