/*
 * Shows the Aepn bound as DataContext in two tabs, a summary document and a JSON document, and
 * offers print and export commands for it. Each tab builds its document only when it is selected
 * and only if its document control is still empty. A change of DataContext clears both controls
 * and re-raises selection on the current tab, so that tab is rebuilt at once while the other waits
 * until it is next selected. Print and export read the Aepn through the same DataContext.
 */
#region Using Directives

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Win32;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Documents;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Documents;
using Belvovan.IE.BrightPay.UI.PayeMod;

#endregion

namespace Belvovan.IE.BrightPay.UI.AutoEnrolment
{
    /// <summary>
    /// Interaction logic for AepnDetailsControl.xaml
    /// </summary>
    public partial class AepnDetailsControl : Controls.UserControl
    {
        /// <summary>
        /// Null whenever DataContext is absent or is not an Aepn.
        /// </summary>
        public Aepn Aepn => DataContext as Aepn;

        public AepnDetailsControl()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Runs once. The DataContext handler returns early while the tab control is unloaded,
            // so a context set before loading is replayed here through that handler.
            Loaded -= UserControl_Loaded;

            if (Aepn != null)
            {
                UserControl_DataContextChanged(this, new DependencyPropertyChangedEventArgs(DataContextProperty, null, Aepn));
            }
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            if (!_tabControl.IsLoaded)
            {
                return;
            }

            // Clearing both controls lets the tab Selected handlers, which skip a control that
            // already has a DataContext, build fresh documents for the new Aepn.
            _summaryDocumentControl.DataContext = null;
            _jsonDocumentControl.DataContext = null;

            if (!(args.NewValue is Aepn aepn))
            {
                return;
            }

            //Force tab selection
            ((TabItem) _tabControl.SelectedItem).RaiseEvent(new RoutedEventArgs(Selector.SelectedEvent));
        }

        private void SummaryTabItem_Selected(object sender, RoutedEventArgs args)
        {
            // The guard doubles as a cache, since a document is built only on the first selection
            // after a clear.
            if (_summaryDocumentControl == null || _summaryDocumentControl.DataContext != null)
            {
                return;
            }

            // Without a stored response there is nothing to show, and the tab stays blank.
            if (Aepn?.CompressedResponseJson == null)
            {
                return;
            }

            _summaryDocumentControl.DataContext = new AepnSummaryDocument(Aepn);
        }

        private void JsonTabItem_Selected(object sender, RoutedEventArgs args)
        {
            if (_jsonDocumentControl == null || _jsonDocumentControl.DataContext != null)
            {
                return;
            }

            if (Aepn?.CompressedResponseJson == null)
            {
                return;
            }

            _jsonDocumentControl.DataContext = new JsonDocument(Aepn.ResponseJson);
        }

        private void Print_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            // Only the visible document control is printed, which is the one on the selected tab.
            // Nothing happens if that tab has no document yet.
            if (!(this.FindDescendant<DocumentControl>(e => e.IsVisible)?.DataContext is FlowDocument clonedDocument))
            {
                return;
            }

            if (clonedDocument is AepnSummaryDocument)
            {
                // The header is added to the live on-screen document before the print copy is
                // made. After the preview opens, RemoveAt(0) takes the first block out again, so
                // repeated prints do not stack headers in the displayed document.
                clonedDocument.AddTitleHeader("AEPN", "#ee7109", Aepn.GetEmployeeFullName(), $"Issued {Aepn.IssueDate:d MMMM yyyy}", 0.2);

                this.FindWindow<MainWindow>().RegisterChildWindow(clonedDocument.GetPrintDocument().PrintPreview(Dispatcher, new DocumentInfo(new DocumentSettings("AEPN Summary", false), recipientOptions: Entities.Employer.GetClientRecipientOptions(Aepn.Employee))
                {
                    Title = $"{Aepn.GetEmployeeFullName()} - AEPN Summary - {Aepn.IssueDate:dd-MM-yyyy}",
                    ExportPath = App.GetExportPath(Entities.FilePath, "Reports")
                }));

                clonedDocument.RemoveAt(0);
            }
            else if (clonedDocument is JsonDocument)
            {
                clonedDocument.AddTitleHeader("AEPN", "#ee7109", Aepn.GetEmployeeFullName(), $"Issued {Aepn.IssueDate:d MMMM yyyy}", 0.2);

                this.FindWindow<MainWindow>().RegisterChildWindow(clonedDocument.GetPrintDocument().PrintPreview(Dispatcher, new DocumentInfo(new DocumentSettings("AEPN JSON", false), recipientOptions: Entities.Employer.GetClientRecipientOptions(Aepn.Employee))
                {
                    Title = $"{Aepn.GetEmployeeFullName()} - AEPN JSON - {Aepn.IssueDate:dd-MM-yyyy}",
                    ExportPath = App.GetExportPath(Entities.FilePath, "Reports")
                }));

                clonedDocument.RemoveAt(0);
            }
        }

        private void Export_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            // Invalid filename characters are stripped from the employee name and date, so a name
            // such as "A/B" becomes "AB".
            var saveFileDialog = new SaveFileDialog
            {
                InitialDirectory = App.GetExportPath(Entities.FilePath, "Submissions"),
                FileName = $"{Aepn.GetEmployeeFullName()} - AEPN JSON - {Aepn.IssueDate:dd-MM-yyyy}".RemoveInvalidFilenameCharacters(""),
                Filter = "JSON Files (*.json)|*.json|All Files (*.*)|*.*",
                OverwritePrompt = true,
                AddExtension = true
            };

            // ShowDialog returns a nullable bool, and both null and false count as a cancel.
            if (!saveFileDialog.ShowDialog().GetValueOrDefault())
            {
                return;
            }

            try
            {
                // The JSON is formatted before being written as UTF-8. Any failure, such as a
                // locked file or missing permissions, is caught below.
                System.IO.File.WriteAllText(saveFileDialog.FileName, Aepn.ResponseJson.ToFormattedJson(), System.Text.Encoding.UTF8);
            }
            catch
            {
                // The dialog result is discarded because the message is informational only.
                _ = new MessageDialog
                {
                    Title = "BrightPay 2026",
                    Message = "There was an error saving the file.",
                    AdditionalInformation = "Please ensure the selected file location is valid, not already in use by another process, and that you have the required permissions."
                }.ShowDialog();
            }
        }
    }
}
