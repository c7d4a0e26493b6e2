using System.Windows.Input;
using Belvovan.Windows.Validation;

namespace Belvovan.IE.BrightContracts.UI.Handbooks
{
    /// <summary>
    /// Edits the handbook's signature sheet (the handbook is the DataContext), saved or reverted as
    /// the other handbook dialogs are.
    /// </summary>
    internal partial class SignaturePageDialog
    {
        public SignaturePageDialog()
        {
            InitializeComponent();
        }

        private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (!this.Validate(false)) return;

            Entities.SaveChanges();
            DialogResult = true;
            Close();
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            Entities.RevertAllChanges();
            DialogResult = false;
            Close();
        }
    }
}
