using System.Windows.Controls;

// ReSharper disable once CheckNamespace
namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for HomeTelephoneControl.xaml
    /// </summary>
    public partial class HomeTelephoneContol : UserControl
    {
        #region Construction

        /// <summary>
        /// Setting DataContext first lets bindings created by InitializeComponent bind to the
        /// benefit immediately.
        /// </summary>
        public HomeTelephoneContol(Data.Benefits.HomeTelephone benefit)
        {
            DataContext = benefit;
            InitializeComponent();
        }

        #endregion
    }
}
