/*
 * Shows a PSR's acknowledgement JSON in a tab and offers print and export commands for it. The
 * JSON document is built the first time its tab is selected for the current PSR. A data context
 * change clears it and raises Selected on the current tab again so the content reloads. Printing
 * adds a title header to the visible document, opens a preview registered with the main window,
 * and then removes the header. Exporting writes the formatted JSON to a file the user picks.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Documents;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Documents;
using Belvovan.IE.BrightPay.Controls;

namespace Belvovan.IE.BrightPay.UI.PayeMod
{
    public partial class PsrAcknowledgementControl : Belvovan.IE.BrightPay.Controls.UserControl
    {
        public PsrAcknowledgementControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A context set here, before InitializeComponent, is passed through the change handler
        /// again once the control has loaded.
        /// </summary>
        public PsrAcknowledgementControl(Psr psr)
        {
            DataContext = psr;

            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribing makes that replay happen once, even if the control is loaded again
            // later.
            Loaded -= UserControl_Loaded;

            if (Psr != null)
            {
                UserControl_DataContextChanged(this, new DependencyPropertyChangedEventArgs(DataContextProperty, null, Psr));
            }
        }

        public Psr Psr
        {
            get { return DataContext as Psr; }
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            _jsonDocumentControl.DataContext = null;

            // For a PSR, the selected tab's Selected event is raised so its handler rebuilds the
            // document just cleared.
            if (!(args.NewValue is Psr newValue))
            {
                return;
            }

            ((TabItem)_tabControl.SelectedItem).RaiseEvent(new RoutedEventArgs(TabControl.SelectedEvent));
        }

        private void JsonTabItem_Selected(object sender, RoutedEventArgs args)
        {
            if (_jsonDocumentControl == null)
            {
                return;
            }

            // An existing context means the document for this PSR is already built, so selecting
            // the tab again does not rebuild it.
            if (_jsonDocumentControl.DataContext != null)
            {
                return;
            }

            // Presence is tested on the compressed JSON; without a stored acknowledgement the tab
            // stays empty.
            if (Psr?.CompressedAcknowledgementJson == null)
            {
                return;
            }

            _jsonDocumentControl.DataContext = new JsonDocument(Psr.AcknowledgementJson);
        }

        private void Print_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            // Only the visible DocumentControl's document is printed; if none is visible,
            // sourceType is null and nothing happens.
            var sourceType = (this.FindDescendant((DocumentControl e) => e.IsVisible) as DocumentControl)?.DataContext;
            if (!(sourceType is Utilities.Documents.FlowDocument document))
            {
                return;
            }

            // The command parameter must be a Period, which supplies the employer name and period
            // label for the header.
            if (!(args.Parameter is Period period))
            {
                return;
            }

            if (document is JsonDocument)
            {
                // The header is inserted into the document so it appears in the preview; a period
                // type named Monthly with number 3 gives "Monthly 3 – Acknowledgement".
                DocumentUtilities.AddTitleHeader(document, "PSR", "#006fb6", period.Context.Employer.Name, string.Format("{0} {1} – Acknowledgement", period.Type.Name, period.Number), 0.16);

                this.FindWindow<MainWindow>().RegisterChildWindow
                (
                    document.GetPrintDocument().PrintPreview
                    (
                        Dispatcher, new DocumentInfo(new DocumentSettings("PSR Acknowledgement JSON", false), PageOrientation.Portrait, Entities.Employer.GetClientRecipientOptions())
                        {
                            Title = string.Format("{0} - PSR Acknowledgement JSON - {1} {2}", Entities.Employer.Name, period.Type.Name, period.Number),
                            ExportPath = App.GetExportPath(Entities.FilePath, "Reports")
                        }
                    )
                );

                // Removing the first block takes away the header added above, so the on-screen
                // document is restored and repeated prints do not stack headers.
                document.RemoveAt(0);
            }
        }

        private void Export_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            // The suggested name joins employer, "PSR Acknowledgement JSON" and period, with
            // characters invalid in file names removed.
            var saveFileDialog = new SaveFileDialog
            {
                InitialDirectory = App.GetExportPath(Entities.FilePath, "Submissions"),
                FileName = FileUtilities.RemoveInvalidFilenameCharacters(string.Format("{0} - PSR Acknowledgement JSON - {1} {2}", Entities.Employer.Name, Psr.Period.Type.Name, Psr.Period.Number), ""),
                Filter = "JSON Files (*.json)|*.json|All Files (*.*)|*.*",
                OverwritePrompt = true,
                AddExtension = true
            };

            // ShowDialog returns false or null on cancel; only true continues.
            if (saveFileDialog.ShowDialog() != true)
            {
                return;
            }

            try
            {
                // The JSON is reformatted by ToFormattedJson and written as UTF-8, replacing a
                // file the user agreed to overwrite.
                File.WriteAllText(saveFileDialog.FileName, Psr.AcknowledgementJson.ToFormattedJson(), Encoding.UTF8);
            }
            catch
            {
                // Any exception from the write is caught and reported with a general message,
                // without the exception's details.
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
