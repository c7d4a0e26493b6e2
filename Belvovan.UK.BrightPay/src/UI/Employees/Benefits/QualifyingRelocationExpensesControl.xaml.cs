/*
 * Editor for a qualifying relocation expenses benefit, with its fields bound in the markup to the
 * benefit passed in.
 */
using System.Windows.Controls;

// ReSharper disable once CheckNamespace
namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for QualifyingRelocationExpensesControl.xaml
    /// </summary>
    public partial class QualifyingRelocationExpensesContol : UserControl
    {
        #region Construction

        public QualifyingRelocationExpensesContol(Data.Benefits.QualifyingRelocationExpenses benefit)
        {
            // Set before InitializeComponent, so markup bindings find the benefit as soon as they
            // are created.
            DataContext = benefit;
            InitializeComponent();
        }

        #endregion
    }
}
