using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.Workings;
using TaxPeriod = Belvovan.UK.BrightPay.Data.TaxPeriod;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Cis
{
    /// <summary>
    /// Interaction logic for ClosePayslipsDialog.xaml
    /// </summary>
    public partial class ClosePayslipsDialog : Controls.Window
    {
        #region PayDate Dependency Property

        /// <summary>
        /// The dependency property for the <see cref="PayDate" /> property.
        /// </summary>
        public static readonly DependencyProperty PayDateProperty = DependencyProperty.Register("PayDate", typeof(DateTime),
            typeof(ClosePayslipsDialog), null);

        /// <summary>
        /// Gets or sets the selected pay date.
        /// </summary>
        public DateTime PayDate
        {
            get { return (DateTime)GetValue(PayDateProperty); }
            set { SetValue(PayDateProperty, value); }
        }

        #endregion

        #region Private Fields

        private readonly IEnumerable<ISubcontractorPayslipDelegate> _payslips;
        private readonly IEnumerable<ISubcontractorPayslipDelegate> _selectedPayslips;

        #endregion

        #region TaxPeriod DataContext Property (Private)

        /// <summary>
        /// Gets the tax period.
        /// </summary>
        private TaxPeriod Period { get { return ((TaxPeriod)DataContext); } }

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ClosePayslipsDialog" /> class.
        /// </summary>
        /// <param name="payslips">The subcontractor payslips that must be closed.</param>
        /// <param name="selectedPayslip">The payslip that is currently selected.</param>
        public ClosePayslipsDialog(IEnumerable<ISubcontractorPayslipDelegate> payslips, ISubcontractorPayslipDelegate selectedPayslip = null)
        {
            _payslips = payslips;
            // Null means no payslip is preselected; otherwise the single selected payslip is
            // wrapped as a one-element sequence.
            _selectedPayslips = selectedPayslip != null ? new[] { selectedPayslip } : null;

            InitializeComponent();
        }

        /// <summary>
        /// Called when the window is loaded.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Detach so the list is filled and the rule configured only once.
            Loaded -= Window_Loaded;

            PayslipSelectionListControl.AddRange(_payslips, _selectedPayslips);

            // The earliest accepted date is the later of the period start and the payroll calendar
            // start. Even a period that starts earlier cannot accept dates before the calendar.
            _payDateValidationRule.Minimum = DateTimeUtilities.Max(Period.StartDate, Constants.StartOfPayrollCalendar);
            // The upper bound is the day after the period end, e.g. a period ending 31 May gives 1
            // June. It is capped at the start of the following payroll calendar when that comes
            // first.
            _payDateValidationRule.Maximum = DateTimeUtilities.Min(Period.EndDate.AddDays(1), Constants.StartOfFollowingPayrollCalendar);
            // The period type name is lowercased to read naturally mid-sentence.
            _payDateValidationRule.Message = $"The payment date you selected is not in {Period.Type.Name.ToLower()} {Period.Number} (which runs from {Period.StartDate:dddd, d MMMM yyyy} to {Period.EndDate:dddd, d MMMM yyyy}).";
            _payDateValidationRule.AdditionalInformation = $"The payment date must be corrected before continuing. If this payment is outside of {Period.Type.Name.ToLower()} {Period.Number}, then it must be entered in the correct period in BrightPay.";
            // The pay date defaults to the period end, which lies inside the range set above.
            PayDate = Period.EndDate;
        }

        #endregion

        #region Event Methods

        /// <summary>
        /// Called when the OK button is clicked.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="args">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            // On a failed validation the dialog stays open and DialogResult is left unset.
            if (!this.Validate())
                return;

            DialogResult = true;

            Close();
        }

        /// <summary>
        /// Called when the Cancel button is clicked.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="args">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = false;

            Close();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the selected payslips.
        /// </summary>
        /// <returns>An <see cref="System.Collections.Generic.IEnumerable{T}" /> of <see cref="ISubcontractorPayslipDelegate" /> instances that represent the currently-selected payslips.</returns>
        public IEnumerable<ISubcontractorPayslipDelegate> GetSelectedPayslips() => PayslipSelectionListControl.GetSelectedPayslips();

        #endregion
    }
}
