using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Belvovan.Windows;
using Belvovan.UK.BrightPay.Data.Benefits;

namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
	/// <summary>
	/// A control for selecting the tax accounting method for a benefit
	/// </summary>
	public partial class BenefitTaxAccountingMethodControl : UserControl
	{
        /// <summary>
        /// Gets/Sets whether the benefit has payments in closed payslips
        /// </summary>
        public bool HasPaymentsInClosedPayslips
        {
            get { return (bool)GetValue(HasPaymentsInClosedPayslipsProperty); }
            set { SetValue(HasPaymentsInClosedPayslipsProperty, value); }
        }
        public static readonly DependencyProperty HasPaymentsInClosedPayslipsProperty = DependencyProperty.Register("HasPaymentsInClosedPayslips", typeof(bool), typeof(BenefitTaxAccountingMethodControl));

        /// <summary>
        /// Creates a new BenefitTaxAccountingMethodControl instance
        /// </summary>
        public BenefitTaxAccountingMethodControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Called when the datacontext changes
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="args">Arguments</param>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Detach first so the handler is never attached twice across repeated context changes,
            // and stays detached while the context is null.
            this.IsVisibleChanged -= UserControl_IsVisibleChanged;

            // Not loaded
            if (this.DataContext == null) return;

            // Refresh straight away for the new benefit, since the control may already be visible
            // and raise no visibility change.
            this.UpdateHasPaymentsInClosedPayslips();

            this.IsVisibleChanged += UserControl_IsVisibleChanged;
        }

        /// <summary>
        /// Called when the control becomes visible
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Only refresh when the control is shown. This re-reads closed payslip state each
            // time, because no change notification exists for it.
            if ((bool)args.NewValue == false) return;
            this.UpdateHasPaymentsInClosedPayslips();
        }

        /// <summary>
        /// Updates whether the benefit has payments in closed pay periods
        /// </summary>
        private void UpdateHasPaymentsInClosedPayslips()
        {
            // Check whether the benefit has payments in closed pay periods. There isn't an easy way
            // of raising a notify when a payslip is dirtied so we'll just have to do this instead.
            this.HasPaymentsInClosedPayslips = ((BenefitWrapper)this.DataContext).HasPaymentsInClosedPayslips();
        }

        /// <summary>
        /// Called when the update source event is triggered on this control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void TaxAccountingMethodComboBox_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            // The control may be hosted outside a MainControl, in which case no command refresh is
            // done.
            var mainControl = this.FindAncestor<MainControl>();
            if (mainControl != null)
            {
                // Update the buttons so that the P11D button becomes visible
                mainControl.InvalidateCommands(Commands.P11D);
            }
        }
    }
}
