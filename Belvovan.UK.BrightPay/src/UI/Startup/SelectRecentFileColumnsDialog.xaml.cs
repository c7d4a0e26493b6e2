/*
 * A dialog for choosing which recent-file columns are shown, prefilled from a saved setting and
 * written back only on OK.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Properties;
using Belvovan.Utilities;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Startup {
	/// <summary>
	/// Interaction logic for SelectRecentFileColumnsDialog.xaml
	/// </summary>
	public partial class SelectRecentFileColumnsDialog : Window {
		public CollectionViewSource ColumnsSelectionViewSource { get; set; }
		public CollectionViewSource OrderBySelectionViewSource { get; set; }

		public SelectRecentFileColumnsDialog () {
			// The setting is a ';'-separated list of property names, and a column starts ticked
			// when its name appears in it.
			var selections = Settings.Default.RecentFilesColumns.Split (';');
			var columns = RecentFile.GetColumns ();
			var selectableItems = new List<Selectable<ColumnData>> ();
			foreach (var column in columns) {
				selectableItems.Add (new Selectable<ColumnData> (column, selections.Contains (column.PropertyName)));
			}
			ColumnsSelectionViewSource = new CollectionViewSource { Source = selectableItems };

			// The sort choices are the sortable-only columns followed by every display column.
			OrderBySelectionViewSource = new CollectionViewSource { Source = RecentFile.GetSortableOnlyColumns ().Concat (columns).ToList () };

			InitializeComponent ();
		}

		void OkButton_Click (object sender, RoutedEventArgs args) {
			// Joins the ticked names in column order, so ticking columns A and C stores "A;C".
			var columns = string.Join (";", ((List<Selectable<ColumnData>>) ColumnsSelectionViewSource.Source).Where (e => e.IsSelected).Select (e => e.Item.PropertyName));
			// An empty result means nothing was ticked, and the dialog stays open.
			if (string.IsNullOrEmpty (columns)) {
				new MessageDialog {
					Title = Title,
					Message = "Please select at least one item.",
					Owner = this
				}.ShowDialog ();
				return;
			}
			Settings.Default.RecentFilesColumns = columns;
			Settings.Default.Save ();
			DialogResult = true;
			Close ();
		}
		void CancelButton_Click (object sender, RoutedEventArgs args) {
			DialogResult = false;
			Close ();
		}
	}
}
