/*
 * A modal window that lists HMRC payments for the user to tick, filling its list control once when
 * the window loads. It takes either ready-made selectable wrappers or plain payments with an
 * optional preselected one. The OK and Cancel buttons set DialogResult before closing, so
 * ShowDialog returns true or false. After that the caller reads the ticked payments through
 * GetSelectedHmrcPayments.
 */
using System.Collections.Generic;
using System.Windows;
using Belvovan.Utilities;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.Controls
{
    public partial class GenericHmrcPaymentSelectionListDialog : Window
    {
        public static readonly DependencyProperty InstructionsProperty =
            DependencyProperty.Register("Instructions", typeof(string), typeof(GenericHmrcPaymentSelectionListDialog));

        /// <summary>
        /// Falls back to "OK" when the caller sets no label.
        /// </summary>
        public static readonly DependencyProperty OkButtonLabelProperty =
            DependencyProperty.Register("OkButtonLabel", typeof(string), typeof(GenericHmrcPaymentSelectionListDialog), new PropertyMetadata("OK"));

        public string Instructions
        {
            get => (string)GetValue(InstructionsProperty);
            set => SetValue(InstructionsProperty, value);
        }
        public string OkButtonLabel
        {
            get => (string)GetValue(OkButtonLabelProperty);
            set => SetValue(OkButtonLabelProperty, value);
        }
        /// <summary>
        /// Write-only; it forwards straight to the list control, which exists once the constructor
        /// has run InitializeComponent.
        /// </summary>
        public bool IsAutoSelectAll
        {
            set => _hmrcPaymentSelectionListControl.IsAutoSelect = value;
        }
        /// <summary>
        /// The list is only stored here and is not read until the window loads.
        /// </summary>
        public GenericHmrcPaymentSelectionListDialog(IEnumerable<Selectable<HmrcPayment>> hmrcPayments)
        {
            _selectableHmrcPayments = hmrcPayments;
            InitializeComponent();
        }
        public GenericHmrcPaymentSelectionListDialog(IEnumerable<HmrcPayment> hmrcPayments, HmrcPayment selectedHmrcPayment = null)
        {
            _hmrcPayments = hmrcPayments;
            _selectedHmrcPayment = selectedHmrcPayment;
            InitializeComponent();
        }
        private readonly IEnumerable<Selectable<HmrcPayment>> _selectableHmrcPayments;
        private readonly IEnumerable<HmrcPayment> _hmrcPayments;
        private readonly HmrcPayment _selectedHmrcPayment;
        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribing means a later Loaded event, such as after the window is re-shown, does
            // not add the payments a second time.
            Loaded -= Window_Loaded;
            // The wrapper list wins when it was given, so the plain list and preselection are
            // ignored in that case.
            if (_selectableHmrcPayments != null)
            {
                _hmrcPaymentSelectionListControl.AddRange(_selectableHmrcPayments, false);
                return;
            }
            _hmrcPaymentSelectionListControl.AddRange(_hmrcPayments, _selectedHmrcPayment, false);
        }
        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = true;
            Close();
        }
        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = false;
            Close();
        }
        /// <summary>
        /// Reads the list control directly, so it still works after the dialog has closed.
        /// </summary>
        public IEnumerable<HmrcPayment> GetSelectedHmrcPayments()
        {
            return _hmrcPaymentSelectionListControl.GetSelectedHmrcPayments();
        }
    }
}
