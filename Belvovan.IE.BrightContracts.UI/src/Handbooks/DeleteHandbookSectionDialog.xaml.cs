using System.Windows;

namespace Belvovan.IE.BrightContracts.UI.Handbooks
{
    /// <summary>
    /// Confirms the deletion of a recommended handbook section (the section is the DataContext).
    /// </summary>
    internal partial class DeleteHandbookSectionDialog
    {
        public DeleteHandbookSectionDialog()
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
