using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Controls;
using UserControl = System.Windows.Controls.UserControl;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Cis
{
    /// <summary>
    /// Interaction logic for VerificationSettingsControl.xaml
    /// </summary>
    public partial class VerificationSettingsControl : UserControl
    {
        #region IsEnteringVerificationDetailsManually Dependency Property

        /// <summary>
        /// The dependency property for the <see cref="IsEnteringVerificationDetailsManually" /> property.
        /// </summary>
        public static readonly DependencyProperty IsEnteringVerificationDetailsManuallyProperty = DependencyProperty.Register("IsEnteringVerificationDetailsManually",
            typeof(bool), typeof(VerificationSettingsControl), null);

        /// <summary>
        /// Gets a value indicating whether the verification details are being entered manually.
        /// </summary>
        public bool IsEnteringVerificationDetailsManually
        {
            get { return (bool)GetValue(IsEnteringVerificationDetailsManuallyProperty); }
            set { SetValue(IsEnteringVerificationDetailsManuallyProperty, value); }
        }

        #endregion

        #region Subcontractor DataContext Property (Private)

        /// <summary>
        /// Gets the subcontractor.
        /// </summary>
        private Subcontractor Subcontractor { get { return (Subcontractor)DataContext; } }

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="VerificationSettingsControl" /> class.
        /// </summary>
        public VerificationSettingsControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Control Events

        /// <summary>
        /// Replaces the requirement to verify and shows the entry of verification details.
        /// </summary>
        private void EnterVerificationDetailsHyperlink_Click(object sender, RoutedEventArgs args)
        {
            IsEnteringVerificationDetailsManually = true;

            // DataContext must be a Subcontractor; the cast throws for any other type. The status
            // is set only when it is still NotVerified, so a status already chosen is kept.
            if (Subcontractor.TaxPaymentStatus == SubcontractorTaxPaymentStatus.NotVerified)
                Subcontractor.TaxPaymentStatus = SubcontractorTaxPaymentStatus.Net;

            // The tracking ancestor is told to re-read its data context so it picks up the changed
            // status. Without such an ancestor nothing is notified.
            this.FindAncestor<BindingStateTrackingUserControl>()?.OnDataContextChanged();
        }

        /// <summary>
        /// Cancels replacing the requirement to verify and shows the verification options.
        /// </summary>
        private void CancelEnterVerificationDetailsHyperlink_Click(object sender, RoutedEventArgs args)
        {
            IsEnteringVerificationDetailsManually = false;

            // Cancelling resets the status to NotVerified unconditionally, including any status that was
            // set before manual entry began.
            Subcontractor.TaxPaymentStatus = SubcontractorTaxPaymentStatus.NotVerified;

            this.FindAncestor<BindingStateTrackingUserControl>()?.OnDataContextChanged();
        }

        #endregion
    }
}
