/*
 * Edits the hourly rate held in the window's data context, for a payee given at construction. When
 * a usage change reaches its source, the description may be empty only if usage is None, and the
 * description binding is refreshed. Saving marks the rate custom for None or links it to the payee
 * for Payee, then closes with a true result; the close command returns false.
 */
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows.Validation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips
{
    public partial class HourlyRateDialog : Window
    {
        /// <summary>
        /// Defaults to None, so a rate saved without a usage change is marked custom.
        /// </summary>
        public static readonly DependencyProperty UsageProperty = DependencyProperty.Register("Usage", typeof(RateUsage),
            typeof(HourlyRateDialog), new PropertyMetadata(RateUsage.None));
        public RateUsage Usage
        {
            get => (RateUsage)GetValue(UsageProperty);
            set => SetValue(UsageProperty, value);
        }

        public IPayee Payee { get; set; }

        public HourlyRate HourlyRate => (HourlyRate)DataContext;

        #region constructors

        public HourlyRateDialog(IPayee payee)
        {
            Payee = payee;
            // Loads the XAML under a shared lock so this load never overlaps another held under
            // it.
            lock (Belvovan.Windows.Locks.LoadComponentLock)
            {
                InitializeComponent();
            }
        }

        #endregion constructors

        private void UsageTextBox_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs args)
        {
            _descriptionTextBoxValidationRule.IsNullOrEmptyAllowed = Usage == RateUsage.None;
            _descriptionTextBox.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
        }

        private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Returns early on failed validation, so the dialog stays open and no field changes.
            if (!this.Validate(false)) { return; }
            if (Usage == RateUsage.None)
            {
                HourlyRate.IsCustom = true;
            }
            else if (Usage == RateUsage.Payee)
            {
                // Whichever cast fails yields null, which clears any link to the other kind of
                // payee.
                HourlyRate.Employee = Payee as Employee;
                HourlyRate.Subcontractor = Payee as Subcontractor;
            }
            DialogResult = true;
            Close();
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            DialogResult = false;
            Close();
        }
    }
}
