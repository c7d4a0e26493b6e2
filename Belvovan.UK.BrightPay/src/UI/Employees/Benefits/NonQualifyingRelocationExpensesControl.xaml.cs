/*
 * Editor for a non-qualifying relocation expenses benefit, with its fields bound in the markup to
 * the benefit passed in.
 */
using System.Windows.Controls;

// ReSharper disable once CheckNamespace
namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for NonQualifyingRelocationExpensesControl.xaml
    /// </summary>
    public partial class NonQualifyingRelocationExpensesContol : UserControl
    {
        #region Construction

        public NonQualifyingRelocationExpensesContol(Data.Benefits.NonQualifyingRelocationExpenses benefit)
        {
            // Set before InitializeComponent, so markup bindings find the benefit as soon as they
            // are created.
            DataContext = benefit;
            InitializeComponent();
        }

        #endregion
    }
}
