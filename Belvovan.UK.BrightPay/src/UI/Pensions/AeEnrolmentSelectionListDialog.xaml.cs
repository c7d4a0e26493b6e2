using System.Collections.Generic;
using System.Windows;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Support;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
    /// <summary>
    /// Interaction logic for <see cref="AeEnrolmentSelectionListDialog"/>.
    /// </summary>
    public partial class AeEnrolmentSelectionListDialog
    {
        /// <summary>
        /// Held until Loaded, because the list control is filled in Window_Loaded rather than in
        /// the constructor.
        /// </summary>
        private readonly IEnumerable<AeEnrolment> _enrolments;
        private readonly IEnumerable<AeEnrolment> _selectedEnrolments;

        /// <summary>
        /// Initializes a new instance of the <see cref="AeEnrolmentSelectionListDialog" /> class.
        /// </summary>
        /// <param name="enrolments">
        /// The <see cref="IEnumerable{T}"/> of <see cref="AeEnrolment"/> items to add.
        /// </param>
        /// <param name="selectedEnrolments">
        /// The <see cref="IEnumerable{T}"/> of <see cref="AeEnrolment"/> items to be selected if contained in
        /// the <paramref name="enrolments"/>.
        /// </param>
        public AeEnrolmentSelectionListDialog(
            IEnumerable<AeEnrolment> enrolments, IEnumerable<AeEnrolment> selectedEnrolments)
        {
            _enrolments = enrolments;
            _selectedEnrolments = selectedEnrolments;

            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the instructions.
        /// </summary>
        public string Instructions
        {
            get => (string)GetValue(InstructionsProperty);
            set => SetValue(InstructionsProperty, value);
        }

        /// <summary>
        /// The <see cref="AeEnrolmentSelectionListDialog"/> instructions property.
        /// </summary>
        public static readonly DependencyProperty InstructionsProperty =
            DependencyProperty.Register(nameof(Instructions), typeof(string), typeof(AeEnrolmentSelectionListDialog));

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribed so the list is filled only once. A second AddRange would append every
            // enrolment again.
            Loaded -= Window_Loaded;

            _selectionListControl.AddRange(_enrolments, _selectedEnrolments);
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            // Setting DialogResult only works on a window shown with ShowDialog. Callers read
            // GetSelectedEnrolments once it returns true.
            DialogResult = true;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// The <see cref="AeEnrolmentSelectionListDialog"/> get selected enrolments method.
        /// </summary>
        /// <returns>
        /// An <see cref="IEnumerable{T}"/> of <see cref="AeEnrolment"/> items.
        /// </returns>
        public IEnumerable<AeEnrolment> GetSelectedEnrolments() => _selectionListControl.GetSelectedEnrolments();
    }
}
