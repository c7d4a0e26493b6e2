using System.Windows;
using System.Windows.Input;
using Belvovan.Windows.Validation;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips
{

    /// <summary>
    /// Interaction logic for DeductionTypeDialog.xaml
    /// </summary>
    public partial class DeductionTypeDialog : Window
    {

        #region Initialize

        /// <summary>
        /// Sets up a <see cref="DeductionTypeDialog"/>.
        /// </summary>
        public DeductionTypeDialog()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Indicates whether the deduction/benefit is for an employer.
        /// </summary>
        public bool IsEmployerType
        {
            // The value is read from the details control on each access rather than copied when
            // the dialog closes.
            get { return _deductionTypeDetailsControl.IsEmployerType; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Validates the form before closing.
        /// </summary>
        void Save_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Validate form
            if (!this.Validate(false))
                return;

            // Set up result
            DialogResult = true;
            // This is reached only when validation passes, so ShowDialog returns true only for a
            // valid form.
            Close();
        }

        /// <summary>
        /// Closes the form.
        /// </summary>
        void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Cancelling returns false from ShowDialog without running validation.
            DialogResult = false;
            Close();
        }

        #endregion

    }

}
