/*
 * Shows a PSR request as a summary document and as raw JSON in two tabs, with print and export
 * commands. Each tab's document is built only when that tab is selected and has none yet. A data
 * context change clears both and raises Selected on the current tab again. Printing adds a title
 * header to whichever document is visible, opens a preview registered with the main window, then
 * removes the header. Exporting writes the formatted request JSON to a chosen file.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Win32;
using Belvovan.IE.BrightPay.Controls;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Documents;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using Belvovan.Windows.Documents;

namespace Belvovan.IE.BrightPay.UI.PayeMod
{
    public partial class PsrRequestControl : Belvovan.IE.BrightPay.Controls.UserControl
    {
        public PsrRequestControl()
        {
            InitializeComponent();
        }

        public PsrRequestControl(Psr psr)
        {
            // A context set before InitializeComponent is replayed through the change handler
            // after the control loads.
            DataContext = psr;

            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribing keeps the replay to a single run even if the control is loaded again.
            Loaded -= UserControl_Loaded;

            // Queuing at Background priority lets higher-priority dispatcher work, such as layout
            // and input, run before the document is built.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                if (Psr != null)
                {
                    UserControl_DataContextChanged(this, new DependencyPropertyChangedEventArgs(DataContextProperty, null, Psr));
                }
            }));
        }

        public Psr Psr
        {
            get { return DataContext as Psr; }
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Both tabs are cleared so neither keeps the previous PSR's document; the selected tab
            // is rebuilt now, the other when it is next selected.
            _summaryDocumentControl.DataContext = null;
            _jsonDocumentControl.DataContext = null;

            // For a PSR, raising Selected on the current tab runs its handler, which fills the
            // document that was just cleared.
            if (!(args.NewValue is Psr newValue))
            {
                return;
            }

            ((TabItem)_tabControl.SelectedItem).RaiseEvent(new RoutedEventArgs(TabControl.SelectedEvent));
        }

        private void SummaryTabItem_Selected(object sender, RoutedEventArgs args)
        {
            if (_summaryDocumentControl == null)
            {
                return;
            }

            // A non-null context means this tab is already built for the current PSR.
            if (_summaryDocumentControl.DataContext != null)
            {
                return;
            }

            // Both tabs test the compressed request JSON for presence; the summary document is
            // built from the whole PSR.
            if (Psr?.CompressedRequestJson == null)
            {
                return;
            }

            _summaryDocumentControl.DataContext = new PsrRequestDocument(Psr);
        }

        private void JsonTabItem_Selected(object sender, RoutedEventArgs args)
        {
            if (_jsonDocumentControl == null)
            {
                return;
            }

            if (_jsonDocumentControl.DataContext != null)
            {
                return;
            }

            if (Psr?.CompressedRequestJson == null)
            {
                return;
            }

            // The raw request JSON is wrapped for display, built only on first selection like the
            // summary.
            _jsonDocumentControl.DataContext = new JsonDocument(Psr.RequestJson);
        }

        private void Print_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            // Only the visible DocumentControl is printed; with none visible, sourceType is null
            // and the method returns.
            var sourceType = (this.FindDescendant((DocumentControl e) => e.IsVisible) as DocumentControl)?.DataContext;
            if (!(sourceType is Utilities.Documents.FlowDocument document))
            {
                return;
            }

            // The Period parameter supplies the employer name and the period label for the header.
            if (!(args.Parameter is Period period))
            {
                return;
            }

            // The visible document's type chooses the title and settings; any other flow document
            // type prints nothing.
            if (document is PsrRequestDocument)
            {
                // A period type named Weekly with number 12 gives the subtitle "Weekly 12".
                DocumentUtilities.AddTitleHeader(document, "PSR", "#006fb6", period.Context.Employer.Name, string.Format("{0} {1}", period.Type.Name, period.Number), 0.16);

                this.FindWindow<MainWindow>().RegisterChildWindow
                (
                    document.GetPrintDocument().PrintPreview
                    (
                        Dispatcher, new DocumentInfo(new DocumentSettings("PSR Request Summary", false), PageOrientation.Portrait, Entities.Employer.GetClientRecipientOptions())
                        {
                            Title = string.Format("{0} - PSR Request Summary - {1} {2}", Entities.Employer.Name, period.Type.Name, period.Number),
                            ExportPath = App.GetExportPath(Entities.FilePath, "Reports")
                        }
                    )
                );

                // The header is taken to be the first block and removed, restoring the displayed
                // summary so later prints do not add a second header.
                document.RemoveAt(0);
            }
            else if (document is JsonDocument)
            {
                // This branch differs from the summary one only in the document name and preview
                // title.
                DocumentUtilities.AddTitleHeader(document, "PSR", "#006fb6", period.Context.Employer.Name, string.Format("{0} {1}", period.Type.Name, period.Number), 0.16);

                this.FindWindow<MainWindow>().RegisterChildWindow
                (
                    document.GetPrintDocument().PrintPreview
                    (
                        Dispatcher, new DocumentInfo(new DocumentSettings("PSR Request JSON", false), PageOrientation.Portrait, Entities.Employer.GetClientRecipientOptions())
                        {
                            Title = string.Format("{0} - PSR Request JSON - {1} {2}", Entities.Employer.Name, period.Type.Name, period.Number),
                            ExportPath = App.GetExportPath(Entities.FilePath, "Reports")
                        }
                    )
                );

                // Removes the header again so the on-screen JSON is unchanged after printing.
                document.RemoveAt(0);
            }
        }

        private void Export_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            // The suggested file name joins employer, "PSR Request JSON" and period, with invalid
            // file name characters stripped.
            var saveFileDialog = new SaveFileDialog
            {
                InitialDirectory = App.GetExportPath(Entities.FilePath, "Submissions"),
                FileName = FileUtilities.RemoveInvalidFilenameCharacters(string.Format("{0} - PSR Request JSON - {1} {2}", Entities.Employer.Name, Psr.Period.Type.Name, Psr.Period.Number), ""),
                Filter = "JSON Files (*.json)|*.json|All Files (*.*)|*.*",
                OverwritePrompt = true,
                AddExtension = true
            };

            // Anything but true from ShowDialog means the user cancelled.
            if (saveFileDialog.ShowDialog() != true)
            {
                return;
            }

            try
            {
                // The request JSON is reformatted and written as UTF-8, overwriting a file the
                // user confirmed.
                File.WriteAllText(saveFileDialog.FileName, Psr.RequestJson.ToFormattedJson(), Encoding.UTF8);
            }
            catch
            {
                // Any write failure is caught and shown as a general error message.
                var dialog = new MessageDialog
                {
                    Title = "BrightPay 2026",
                    Message = "There was an error saving the file.",
                    AdditionalInformation = "Please ensure the selected file location is valid, not already in use by another process, and that you have the required permissions."
                };

                dialog.ShowDialog();
            }
        }
    }
}
