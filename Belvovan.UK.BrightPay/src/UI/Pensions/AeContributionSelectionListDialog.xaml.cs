using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
    /// <summary>
    /// Lets the user pick some of the given contributions; none is selected at first.
    /// </summary>
    public partial class AeContributionSelectionListDialog
    {
        private readonly IEnumerable<AeContribution> _contributions;

        public AeContributionSelectionListDialog(IEnumerable<AeContribution> contributions)
        {
            _contributions = contributions;

            InitializeComponent();
        }

        public string Instructions
        {
            get => (string)GetValue(InstructionsProperty);
            set => SetValue(InstructionsProperty, value);
        }

        public static readonly DependencyProperty InstructionsProperty =
            DependencyProperty.Register(nameof(Instructions), typeof(string), typeof(AeContributionSelectionListDialog));

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribed so the list is filled only once.
            Loaded -= Window_Loaded;

            _selectionListControl.AddRange(_contributions, Enumerable.Empty<AeContribution>());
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

        public IEnumerable<AeContribution> GetSelectedContributions() => _selectionListControl.GetSelectedContributions();
    }
}
