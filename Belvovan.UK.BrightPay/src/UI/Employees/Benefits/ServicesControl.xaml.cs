using System.Windows.Controls;

// ReSharper disable once CheckNamespace
namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for ServicesControl.xaml
    /// </summary>
    public partial class ServicesContol : UserControl
    {
        #region Construction

        /// <summary>
        /// Set DataContext first so bindings built by InitializeComponent target this benefit.
        /// </summary>
        public ServicesContol(Data.Benefits.Services benefit)
        {
            DataContext = benefit;
            InitializeComponent();
        }

        #endregion
    }
}
