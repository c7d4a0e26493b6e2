using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Cis
{
    /// <summary>
    /// Interaction logic for VatSettingsControl.xaml
    /// </summary>
    public partial class VatSettingsControl : UserControl
    {
        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="VatSettingsControl" /> class.
        /// </summary>
        public VatSettingsControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Methods

        /// <summary>
        /// Called when the user control's data context changes.
        /// </summary>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // A cleared data context leaves the text box bound to its previous context.
            if (args.NewValue == null)
                return;

            // Split the binding as we may be showing subcontractor or payslip information.
            // Since it's the same form, binding to the subcontractor is sufficient.
            if (args.NewValue is Subcontractor)
            {
                vatNumberTextBox.DataContext = DataContext;
            }
            else if (args.NewValue is SubcontractorPayslip)
            {
                // Any data context that is neither a Subcontractor nor a SubcontractorPayslip also
                // leaves the text box's context unchanged.
                vatNumberTextBox.DataContext = ((SubcontractorPayslip)DataContext).Subcontractor;
            }
        }

        #endregion
    }
}
