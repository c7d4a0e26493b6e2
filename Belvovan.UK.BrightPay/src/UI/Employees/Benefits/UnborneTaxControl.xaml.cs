using System.Windows.Controls;

// ReSharper disable once CheckNamespace
namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for UnborneTaxContol.xaml
    /// </summary>
    public partial class UnborneTaxContol : UserControl
    {
        #region Construction

        /// <summary>
        /// Setting DataContext first makes the markup's bindings resolve to this benefit when
        /// built.
        /// </summary>
        public UnborneTaxContol(Data.Benefits.UnborneTax benefit)
        {
            DataContext = benefit;
            InitializeComponent();
        }

        #endregion
    }
}
