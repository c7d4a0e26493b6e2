using System.Windows.Controls;

// ReSharper disable once CheckNamespace
namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for AccommodationControl.xaml
    /// </summary>
    public partial class AccommodationContol : UserControl
    {
        #region Construction

        /// <summary>
        /// DataContext goes first so bindings created in InitializeComponent resolve against this
        /// benefit.
        /// </summary>
        public AccommodationContol(Data.Benefits.Accommodation benefit)
        {
            DataContext = benefit;
            InitializeComponent();
        }

        #endregion
    }
}
