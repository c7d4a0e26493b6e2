using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data.Benefits;

namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
	/// <summary>
	/// Provides a UI for a Loan benefit
	/// </summary>
	public partial class LoanContol : UserControl
    {
        /// <summary>
        /// Creates a new LoanContol instance
        /// </summary>
        /// <param name="benefit">Loan benefit</param>
        public LoanContol(Loan benefit)
        {
            // Set the datacontext as a benefit
            this.DataContext = benefit;

            // DataContext is set before InitializeComponent so bindings resolve against the loan
            // when they are first created.
            this.InitializeComponent();
        }

        private void CashEquivalentTextBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // This tests the control's own visibility, not the text box's new value.
            if (IsVisible == false) return;

            var ctrl = sender as FrameworkElement;
            if (ctrl == null) return;

            var binding = ctrl.GetBindingExpression(TextBox.TextProperty);
            if (binding == null) return;

            // Re-read the cash equivalent from the loan, so the box shows the current value even
            // when no change notification was raised.
            binding.UpdateTarget();
        }
    }
}
