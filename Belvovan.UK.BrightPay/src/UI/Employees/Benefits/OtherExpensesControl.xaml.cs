/*
 * User control that edits an OtherExpenses benefit, which becomes the source for its XAML
 * bindings.
 */
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data.Benefits;


namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for OtherExpensesControl.xaml
    /// </summary>
    public partial class OtherExpensesContol : UserControl
    {
        #region Construction

        public OtherExpensesContol(OtherExpenses benefit)
        {
            // Set ahead of InitializeComponent so the bindings resolve against the benefit from
            // the start.
            DataContext = benefit;

            InitializeComponent();
        }

        #endregion
    }
}
