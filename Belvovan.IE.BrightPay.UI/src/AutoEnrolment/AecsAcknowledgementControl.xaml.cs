/*
 * Shows an AECS acknowledgement held in DataContext, builds its JSON view only when the JSON tab
 * is selected, and offers print preview and JSON export. A data context change clears the JSON
 * view and raises Selected again on the current tab, so the selection handler rebuilds it. Loaded
 * replays that change once for a context that was set before the control loaded. Printing adds a
 * title header to the displayed document, opens a preview window registered with the main window,
 * and then removes the header.
 */
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using Belvovan.IE.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Documents;
using Belvovan.IE.BrightPay.UI.PayeMod;

namespace Belvovan.IE.BrightPay.UI.AutoEnrolment
{
	/// <summary>
	/// Interaction logic for AecsAcknowledgementControl.xaml
	/// </summary>
	public partial class AecsAcknowledgementControl
	{
		#region Properties

		/// <summary>
		/// Null whenever DataContext is not a Data.Aecs, so the handlers below have to allow for
		/// that.
		/// </summary>
		public Data.Aecs Aecs => this.DataContext as Data.Aecs;

		#endregion

		#region Constructors

		public AecsAcknowledgementControl()
		{
			InitializeComponent();
		}

		public AecsAcknowledgementControl(Data.Aecs aecs)
		{
			// The context is set before the XAML is loaded, and UserControl_Loaded replays this
			// change once the control loads.
			this.DataContext = aecs;
			InitializeComponent();
		}

		#endregion

		#region Event Handling

		private void UserControl_Loaded(object sender, RoutedEventArgs args)
		{
			// Unsubscribing means the replay happens only on the first load, not each time the
			// control re-enters the visual tree.
			this.Loaded -= this.UserControl_Loaded;

			if (Aecs != null)
			{
				// Simulates a change from null to the current Aecs, so the same reset-and-reselect
				// path runs as for a later context change.
				this.UserControl_DataContextChanged(this, 
				                                    new DependencyPropertyChangedEventArgs(DataContextProperty, 
				                                                                           null, 
				                                                                           Aecs));
			}
		}

		private void UserControl_DataContextChanged(object sender, 
		                                            DependencyPropertyChangedEventArgs args)
		{
			// A null DataContext marks the JSON view as stale, and JsonTabItem_Selected rebuilds
			// it only in that state. For a valid Aecs, the current tab then gets its Selected
			// event raised again.
			_jsonDocumentControl.DataContext = null;

			if (!(args.NewValue is Data.Aecs aecs))
			{
				return;
			}

			((TabItem)_tabControl.SelectedItem).RaiseEvent(new RoutedEventArgs(Selector.SelectedEvent));
		}
		
		private void JsonTabItem_Selected(object sender, RoutedEventArgs args)
		{
			// Returns when the named part is not yet created or the document is already built, so
			// switching tabs again reuses the built document.
			if (_jsonDocumentControl == null ||
			    _jsonDocumentControl.DataContext != null)
			{
				return;
			}

			// With no acknowledgement stored, the JSON view stays empty.
			if (Aecs?.CompressedAcknowledgementJson == null)
			{
				return;
			}

			_jsonDocumentControl.DataContext = new Data.Documents.JsonDocument(Aecs.AcknowledgementJson);
		}

		private void Print_Executed(object sender, 
		                            ExecutedRoutedEventArgs args)
		{
			// The command is marked handled up front, so it stops here even when nothing gets
			// printed.
			args.Handled = true;
			
			// Uses the first visible DocumentControl below this control, and only if its
			// DataContext is a FlowDocument.
			if (!(this.FindDescendant<DocumentControl>(e => e.IsVisible)?.DataContext is FlowDocument document))
			{
				return;
			}

			// The command parameter supplies the period named in the header.
			if (!(args.Parameter is Data.Period period))
			{
				return;
			}

			if (document is Data.Documents.JsonDocument)
			{
				// The header is added to the same document the tab is showing, which is why it is
				// removed once the preview has been opened.
				Data.DocumentUtilities.AddTitleHeader(document,
				                                      "AECS", 
				                                      "#006fb6", 
				                                      period.Context.Employer.Name,
				                                      $"{period.Type.Name} {period.Number} – Acknowledgement",
				                                      0.2);

			// The window title uses Entities.Employer, while the header above uses the period's
			// own employer.
			this.FindWindow<MainWindow>().RegisterChildWindow(document.GetPrintDocument()
				                                                          .PrintPreview(this.Dispatcher,
				                                                                        new DocumentInfo(new Data.DocumentSettings("AECS Acknowledgement JSON"),
				                                                                                         recipientOptions: Entities.Employer.GetClientRecipientOptions())
				                                                                        {
					                                                                        Title = $"{Entities.Employer.Name} - AECS Acknowledgement JSON - {period.Type.Name} {period.Number}",
					                                                                        ExportPath = BrightPay.UI.App.GetExportPath(Entities.FilePath,
					                                                                                                              "Reports")
				                                                                        }));

				// Removes block 0, on the assumption that the header was added there, so the
				// on-screen document goes back to how it was.
				document.RemoveAt(0);
			}
		}

		private void Export_Executed(object sender,
		                             ExecutedRoutedEventArgs args)
		{
			args.Handled = true;
			
			// The default name joins the employer, period type and period number, with characters
			// that are invalid in file names stripped out. Aecs must be non-null here.
			var dialog = new Microsoft.Win32.SaveFileDialog
			             {
				             InitialDirectory = BrightPay.UI.App.GetExportPath(Entities.FilePath,
				                                                               "Submissions"),
				             FileName = $"{Entities.Employer.Name} - AECS Acknowledgement JSON - {this.Aecs.Period.Type.Name} {this.Aecs.Period.Number}".RemoveInvalidFilenameCharacters(),
				             Filter = "JSON Files (*.json)|*.json|All Files (*.*)|*.*",
				             OverwritePrompt = true,
				             AddExtension = true
			             };

			// A cancelled dialog returns false or null, and both count as cancel.
			if (dialog.ShowDialog()
			          .GetValueOrDefault() == false)
			{
				return;
			}

			try
			{
				// Writes the reformatted JSON as UTF-8, replacing any existing file.
				File.WriteAllText(dialog.FileName,
				                  this.Aecs.AcknowledgementJson.ToFormattedJson(),
				                  Encoding.UTF8);
			}
			catch
			{
				// Every failure gives the same generic message, and the exception details are
				// discarded.
				new MessageDialog { Title = "BrightPay 2026", Message = "There was an error saving the file.", AdditionalInformation = $"Please ensure the selected file location is valid, not already in use by another process, and that you have the required permissions." }.ShowDialog();
			}
		}

		#endregion
	}
}
