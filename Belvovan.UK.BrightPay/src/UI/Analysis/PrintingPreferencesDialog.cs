/*
 * A settings dialog that edits the application's persisted Settings.Default values. Save validates
 * the window and, if it passes, writes the settings and closes with a true result. Close reloads
 * the settings, which drops any edits that were not saved, then closes. Each context-menu item
 * inserts its Tag string into the text box next to the element the menu was opened on.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Properties;
using Belvovan.Windows;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Analysis
{
    /// <summary>
    /// Interaction logic for PrintingPreferencesDialog.xaml
    /// </summary>
    public partial class PrintingPreferencesDialog : Window
    {
        public PrintingPreferencesDialog()
        {
            InitializeComponent();
        }

        private void MenuItem_Click(object sender, RoutedEventArgs args)
        {
            MenuItem item = (MenuItem)sender;
            // A context menu is not in the window's visual tree, so the path goes through its
            // PlacementTarget to reach the DockPanel that holds the target TextBox.
            ContextMenu cm = item.FindAncestor<ContextMenu>();
            DockPanel dp = cm.PlacementTarget.FindAncestor<DockPanel>();
            TextBox tb = dp.FindDescendant<TextBox>();
            // insert into the text in place of the selected text
            tb.SelectedText = (string)item.Tag;
        }

        private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (Save())
            {
                DialogResult = true;
                Close();
            }
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            Cancel();

            // This keeps any result that was already set and only marks the dialog as cancelled
            // when no result exists yet.
            if (!DialogResult.HasValue)
            {
                DialogResult = false;
            }

            Close();
        }

        /// <summary>
        /// If validation fails, nothing is saved and the dialog stays open.
        /// </summary>
        private bool Save()
        {
            // need to validate
            if (!this.Validate(false))
            {
                return false;
            }

            Settings.Default.Save();
            return true;
        }

        private void Cancel()
        {
            Settings.Default.Reload();
        }
    }
}
