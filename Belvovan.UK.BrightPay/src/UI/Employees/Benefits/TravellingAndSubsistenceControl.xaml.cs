using System.Windows.Controls;

// ReSharper disable once CheckNamespace
namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for TravellingAndSubsistenceControl.xaml
    /// </summary>
    public partial class TravellingAndSubsistenceContol : UserControl
    {
        #region Construction

        /// <summary>
        /// The benefit becomes DataContext before InitializeComponent, so bindings in the XAML
        /// resolve to it as they load.
        /// </summary>
        public TravellingAndSubsistenceContol(Data.Benefits.TravellingAndSubsistence benefit)
        {
            DataContext = benefit;
            InitializeComponent();
        }

        #endregion
    }
}
