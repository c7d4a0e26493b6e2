using System.Windows.Controls;

// ReSharper disable once CheckNamespace
namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for EntertainmentControl.xaml
    /// </summary>
    public partial class EntertainmentContol : UserControl
    {
        #region Construction

        /// <summary>
        /// DataContext precedes InitializeComponent so the markup's bindings resolve to this
        /// benefit when created.
        /// </summary>
        public EntertainmentContol(Data.Benefits.Entertainment benefit)
        {
            DataContext = benefit;
            InitializeComponent();
        }

        #endregion
    }
}
