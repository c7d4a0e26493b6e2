/*
 * Edits a handbook's header and footer text. Each context-menu item inserts its Tag text at the
 * caret of the text box that shares its DockPanel and pushes that text to the binding source. Save
 * validates, saves Entities and closes with true, while Close reverts every pending entity change
 * and closes with false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Belvovan.UK.BrightContracts.Controls;
using Belvovan.UK.BrightContracts.Data;
using Belvovan.Windows;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightContracts.UI.Handbooks
{
    /// <summary>
    ///     Interaction logic for HeaderAndFooterDialog.xaml.
    /// </summary>
    internal partial class HeaderAndFooterDialog
    {
        public HeaderAndFooterDialog() {
            lock ( Locks.LoadComponentLock ) {
                this.InitializeComponent();
            }
        }

        #region Event Handling

        private void MenuItem_Click( object sender, RoutedEventArgs args ) {
            var item = (MenuItem)sender;
            var contextMenu = item.FindAncestor<ContextMenu>();
            // A ContextMenu sits outside the text box's visual tree, so PlacementTarget is used to
            // reach the DockPanel holding the box.
            var dockPanel = contextMenu.PlacementTarget.FindAncestor<DockPanel>();
            var textBox = dockPanel.FindDescendant<TextBox>();
            textBox.SelectedText = (string)item.Tag;
            // TextBox text normally updates its source only on lost focus, so the inserted text is
            // pushed at once.
            textBox.GetBindingExpression( TextBox.TextProperty ).UpdateSource();
        }

        private void Save_Executed( object sender, ExecutedRoutedEventArgs args ) {
            // request validation
            if ( !this.Validate( false ) ) {
                return;
            }

            // saves the results
            Entities.SaveChanges();
            this.DialogResult = true;
            this.Close();
        }

        private void Close_Executed( object sender, ExecutedRoutedEventArgs args ) {
            // reverts any changes
            Entities.RevertAllChanges();
            this.DialogResult = false;
            this.Close();
        }

        #endregion Event Handling
    }
}
