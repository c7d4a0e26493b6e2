using System.Windows.Controls;

// ReSharper disable once CheckNamespace
namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for VouchersControl.xaml
    /// </summary>
    public partial class VouchersContol : UserControl
    {
        #region Construction

        /// <summary>
        /// DataContext precedes InitializeComponent so XAML bindings target the benefit from
        /// creation.
        /// </summary>
        public VouchersContol(Data.Benefits.Vouchers benefit)
        {
            DataContext = benefit;
            InitializeComponent();
        }

        #endregion
    }
}
