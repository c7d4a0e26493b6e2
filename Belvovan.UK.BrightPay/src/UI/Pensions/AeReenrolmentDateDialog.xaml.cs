/*
 * Lets the user edit an employer's staging and re-enrolment dates directly through bindings, then
 * puts the original values back unless the dialog is confirmed. The constructor snapshots both
 * dates; Window_Closing restores them unless OkButton_Click set _isSaveOnClose after validation
 * passed. Update works out a re-enrolment window from the staging date and feeds it to the range
 * validation rule. It runs on load and after each staging-date source update.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
    /// <summary>
    /// Interaction logic for <see cref="AeReenrolmentDateDialog"/>.
    /// </summary>
    public partial class AeReenrolmentDateDialog
    {
        /// <summary>
        /// Both snapshots are taken before InitializeComponent, so they hold the employer's values
        /// from before any edit in this dialog.
        /// </summary>
        private readonly DateTime? _stagingDate;
        private readonly DateTime? _reenrolmentDate;
        /// <summary>
        /// Only OkButton_Click sets this. Cancel or any other way of closing leaves it false, so
        /// the edits get undone.
        /// </summary>
        private bool _isSaveOnClose;

        /// <summary>
        /// Initializes a new instance of the <see cref="AeReenrolmentDateDialog" /> class.
        /// </summary>
        /// <param name="employer">
        /// The <see cref="Employer"/>.
        /// </param>
        public AeReenrolmentDateDialog(Employer employer)
        {
            DataContext = employer;
            _stagingDate = employer.AeStagingDate;
            _reenrolmentDate = employer.AeReenrolmentDate;

            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the window start date.
        /// </summary>
        public DateTime WindowStartDate
        {
            get => (DateTime)GetValue(WindowStartDateProperty);
            set => SetValue(WindowStartDateProperty, value);
        }

        /// <summary>
        /// The <see cref="AeReenrolmentDateDialog"/> window start date property.
        /// </summary>
        public static readonly DependencyProperty WindowStartDateProperty =
            DependencyProperty.Register(nameof(WindowStartDate), typeof(DateTime), typeof(AeReenrolmentDateDialog));

        /// <summary>
        /// Gets or sets the window end date.
        /// </summary>
        public DateTime WindowEndDate
        {
            get => (DateTime)GetValue(WindowEndDateProperty);
            set => SetValue(WindowEndDateProperty, value);
        }

        /// <summary>
        /// The <see cref="AeReenrolmentDateDialog"/> window end date property.
        /// </summary>
        public static readonly DependencyProperty WindowEndDateProperty =
            DependencyProperty.Register(nameof(WindowEndDate), typeof(DateTime), typeof(AeReenrolmentDateDialog));

        private Employer Employer => (Employer)DataContext;

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= Window_Loaded;

            _aeStagingDatePicker.Focus();
            Update();
        }

        private void Window_Closing(object sender, CancelEventArgs args)
        {
            if (_isSaveOnClose)
            {
                return;
            }

            // Bindings have already written edits into Employer, so copying the snapshots back is
            // the only undo.
            Employer.AeStagingDate = _stagingDate;
            Employer.AeReenrolmentDate = _reenrolmentDate;
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            // When validation fails the dialog stays open and the flag stays false.
            if (!this.Validate(false))
            {
                return;
            }

            _isSaveOnClose = true;
            DialogResult = true;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = false;
            Close();
        }

        private void AeStagingDate_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            // Marking the event handled keeps it from bubbling further up the tree.
            args.Handled = true;
            Update();
        }

        private void Update()
        {
            // With no staging date, the window and the rule keep their previous values.
            if (Employer.AeStagingDate == null)
            {
                return;
            }

            // Example: staging date 1 April 2020 gives a start of 1 January 2023 and an end of 30
            // June 2023, which is 1 July 2023 less one day.
            WindowStartDate = Employer.AeStagingDate.Value.AddYears(3).AddMonths(-3);
            WindowEndDate = Employer.AeStagingDate.Value.AddYears(3).AddMonths(3).AddDays(-1);

            _aeReenrolmentDateRangeValidationRule.Minimum = WindowStartDate;
            // Maximum is one day past WindowEndDate, which is 1 July 2023 in the example above.
            // The message shows Minimum and Maximum.
            _aeReenrolmentDateRangeValidationRule.Maximum = WindowEndDate.AddDays(1);
            _aeReenrolmentDateRangeValidationRule.Message = string.Format(
                "Please enter or select an automatic re-enrolment date that is between {0:d MMMM yyyy} and {1:d MMMM yyyy}.",
                _aeReenrolmentDateRangeValidationRule.Minimum,
                _aeReenrolmentDateRangeValidationRule.Maximum);
            // Pushing the re-enrolment binding again runs its validation against the new range at
            // once. If there is no binding, this step is skipped.
            _aeReenrolmentDatePicker.GetBindingExpression(DatePicker.SelectedDateProperty)?.UpdateSource();
        }
    }
}
