using System.Windows;

namespace Belvovan.IE.BrightContracts.UI.EmployeesAndContracts
{
    /// <summary>
    /// A dialog to advise the user when the handbook is updated.
    /// </summary>
    internal partial class UpdatedHandbookSectionsDialog
    {
        /// <summary>
        /// Create a new instance.
        /// </summary>
        public UpdatedHandbookSectionsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only this button makes ShowDialog return true. Closing the window any other way returns
        /// false.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = true;
            Close();
        }
    }
}
