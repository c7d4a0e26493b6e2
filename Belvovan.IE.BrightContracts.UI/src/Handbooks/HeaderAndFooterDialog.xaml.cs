/*
 * Edits a handbook's header and footer. Context menu items insert their Tag text into the text box
 * of the panel they were opened on. Save validates, saves and closes with a true result, while
 * Close reverts all pending entity changes and closes with false.
 */
namespace Belvovan.IE.BrightContracts.UI.Handbooks
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;

	using Belvovan.Windows;
	using Belvovan.Windows.Validation;

	/// <summary>
	/// Interaction logic for HeaderAndFooterDialog.xaml
	/// </summary>
	internal partial class HeaderAndFooterDialog : Controls.Window
	{
		public HeaderAndFooterDialog()
		{
			InitializeComponent();
		}

		private void MenuItem_Click(object sender, RoutedEventArgs args)
		{
			MenuItem menuItem = (MenuItem)sender;
			// Goes from the item up to its context menu, over to the element it was opened on, up
			// to the enclosing DockPanel, then down to a TextBox inside it.
			TextBox textBox = menuItem.FindAncestor<ContextMenu>().PlacementTarget
				.FindAncestor<DockPanel>().FindDescendant<TextBox>();

			// Replaces the current selection, or inserts at the caret if nothing is selected.
			textBox.SelectedText = (string)menuItem.Tag;
		}

		private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			if (!this.Validate(false))
			{
				return;
			}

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
