using System.Windows;

namespace Belvovan.UK.BrightContracts.UI.Handbooks
{
    /// <summary>
    /// Confirms setting up the handbook with no optional sections.
    /// </summary>
    internal partial class NoOptionalSectionsDialog
    {
        public NoOptionalSectionsDialog()
        {
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = true;
            Close();
        }
    }
}
