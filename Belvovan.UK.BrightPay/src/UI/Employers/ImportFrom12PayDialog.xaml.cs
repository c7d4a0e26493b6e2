using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Employers
{
    /// <summary>
    /// WPF dialog window for importing 12Pay payroll data files
    /// </summary>
    partial class ImportFrom12PayDialog
    {
        /// <summary>
        /// Copied to an array so the list is enumerated once and its length can be checked on
        /// Loaded.
        /// </summary>
        readonly string[] _filePaths;
        readonly bool _importYearToDate;

        /// <summary>
        /// Null once the window has closed, because Window_Closed clears DataContext.
        /// </summary>
        _12PayImporter Importer => DataContext as _12PayImporter;

        public ImportFrom12PayDialog(IEnumerable<string> filePaths, bool importYearToDateTotals)
        {
            _filePaths = filePaths.ToArray();
            _importYearToDate = importYearToDateTotals;

            // Handlers are attached before the import starts so that no event is missed.
            var importer = new _12PayImporter(App.GetDataPath(), importYearToDateTotals);
            importer.FileImported += Importer_FileImported;
            importer.Cancelled += Importer_Cancelled;
            importer.Failed += Importer_Failed;
            DataContext = importer;

            InitializeComponent();
        }

        /// <summary>
        /// Kick off the import, but do it from the Loaded event, so the dialog appears after all the main window is drawn
        /// </summary>
        void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Detached so the import cannot start twice if Loaded fires again.
            Loaded -= Window_Loaded;

            // With no files there is nothing to import and no importer event would close the
            // dialog, so it closes here.
            if (_filePaths.Length == 0)
            {
                Close();
                return;
            }

            Importer.Import(_filePaths);
        }

        /// <summary>
        /// User pressed the Cancel button
        /// </summary>
        void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            // Cancel will return false, to indicate that the user doesn't want to continue
            // However, at that point the Cancelled event will not get raised because the worker has finished
            if (!Importer.Cancel())
                Close();
        }

        /// <summary>
        /// User pressed the Close button
        /// </summary>
        void CloseButton_Click(object sender, RoutedEventArgs args)
        {
            // A true result is given only by this button; cancel sets false and failure leaves it
            // unset.
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Add the file to the recently viewed files list
        /// </summary>
        void Importer_FileImported(object sender, BrightPayImportEventArgs args)
        {
            // Update the recent files list, could have been executed on background thread, so use the dispatcher
            Dispatcher.Invoke(() =>
                {
                    ((App)Application.Current).AddRecentFile(args.FilePath);
                });
        }

        /// <summary>
        /// User cancelled an import - close the dialog
        /// </summary>
        void Importer_Cancelled(object sender, EventArgs args)
        {
            // Worker could have been cancelled on background thread, so use the dispatcher
            Dispatcher.Invoke(() =>
                {
                    // Setting DialogResult also closes a modal dialog; the explicit Close covers
                    // the dialog when it is shown modeless.
                    DialogResult = false;
                    Close();
                });
        }

        /// <summary>
        /// An error occurred during the import
        /// </summary>
        void Importer_Failed(object sender, RunWorkerCompletedEventArgs args)
        {
            // Worker could have failed on background thread, so use the dispatcher
            Dispatcher.Invoke(() =>
                {
                    // The error dialog is owned by this window so it stays on top of it, and the
                    // import dialog closes only after it is dismissed.
                    var msg = new MessageDialog
                    {
                        Title = "Import",
                        Message = args.Error.Message,
                        Owner = this
                    };

                    msg.ShowDialog();
                    Close();
                });
        }

        /// <summary>
        /// Window closed - detach from the importer
        /// </summary>
        void Window_Closed(object sender, EventArgs args)
        {
            // Read once, because the property returns null after DataContext is cleared below.
            var importer = Importer;

            if (importer == null)
                return;

            // Unsubscribing stops a still-running importer from calling back into a closed window.
            importer.FileImported -= Importer_FileImported;
            importer.Cancelled -= Importer_Cancelled;
            importer.Failed -= Importer_Failed;

            DataContext = null;
        }
    }
}
