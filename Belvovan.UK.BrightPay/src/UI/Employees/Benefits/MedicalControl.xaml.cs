using System.Windows.Controls;

// ReSharper disable once CheckNamespace
namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for MedicalControl.xaml
    /// </summary>
    public partial class MedicalContol : UserControl
    {
        #region Construction

        /// <summary>
        /// Bindings created by InitializeComponent resolve against this benefit because DataContext
        /// is set first.
        /// </summary>
        public MedicalContol(Data.Benefits.Medical benefit)
        {
            DataContext = benefit;
            InitializeComponent();
        }

        #endregion
    }
}
