/*
 * Shows an AECS request record in two tabs, a summary and the raw JSON, and builds each tab's
 * document only when that tab is first selected. When the data context changes, both documents are
 * cleared and Selected is raised again on the current tab, so only the visible tab is rebuilt; the
 * Loaded handler replays that once. Print puts a temporary title header on the visible document,
 * opens a print preview owned by the main window, then removes the header. Export saves the
 * request JSON, formatted, to a file picked in a save dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Documents;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Documents;
using Belvovan.IE.BrightPay.UI.PayeMod;
using ExecutedRoutedEventArgs = System.Windows.Input.ExecutedRoutedEventArgs;

namespace Belvovan.IE.BrightPay.UI.AutoEnrolment;

/// <summary>
/// Interaction logic for <see cref="AecsRequestControl"/>.
/// </summary>
public partial class AecsRequestControl : Belvovan.IE.BrightPay.Controls.UserControl
{
    /// <summary>
    /// Null when the data context is not a Data.Aecs, which is why the handlers below check it
    /// before use.
    /// </summary>
    public Data.Aecs Aecs => DataContext as Data.Aecs;

    public AecsRequestControl()
    {
        InitializeComponent();
    }

    public AecsRequestControl(Data.Aecs aecs)
    {
        DataContext = aecs;
        InitializeComponent();
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs args)
    {
        // Unsubscribing means the first-load population runs once, not each time the control is
        // loaded into the visual tree again.
        Loaded -= UserControl_Loaded;

        // Queued at background priority rather than run inline; it raises a DataContextChanged
        // with a null old value, so the selected tab gets its document even when the context was
        // set before the control loaded.
        Dispatcher.BeginInvoke(
            DispatcherPriority.Background,
            (Action)(() =>
            {
                if (Aecs == null) return;

                UserControl_DataContextChanged(
                    this,
                    new DependencyPropertyChangedEventArgs(DataContextProperty, null, Aecs));
            }));
    }

    private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
        // Clearing both documents makes the tab handlers' null check pass again, so each tab is
        // rebuilt for the new record the next time it is selected.
        _summaryDocumentControl.DataContext = null;
        _jsonDocumentControl.DataContext = null;

        // With no AECS record in the context, both tabs stay empty.
        if (args.NewValue is not Data.Aecs)
        {
            return;
        }

        // Fire Selected event on current tab
        ((TabItem)_tabControl.SelectedItem).RaiseEvent(new RoutedEventArgs(Selector.SelectedEvent));
    }

    private void SummaryTabItem_Selected(object sender, RoutedEventArgs args)
    {
        // A document that is already set was built for the current record, so selecting the tab
        // again does no work; the field null check covers Selected firing before the named element
        // is assigned.
        if (_summaryDocumentControl == null || _summaryDocumentControl.DataContext != null)
        {
            return;
        }

        // Without compressed request JSON the tab stays empty and can still be built on a later
        // selection.
        if (Aecs?.CompressedRequestJson != null)
        {
            _summaryDocumentControl.DataContext = new AecsRequestDocument(Aecs);
        }
    }

    private void JsonTabItem_Selected(object sender, RoutedEventArgs args)
    {
        if (_jsonDocumentControl == null || _jsonDocumentControl.DataContext != null)
        {
            return;
        }

        if (Aecs?.CompressedRequestJson != null)
        {
            _jsonDocumentControl.DataContext = new JsonDocument(Aecs.RequestJson);
        }
    }

    private void Print_Executed(object sender, ExecutedRoutedEventArgs args)
    {
        args.Handled = true;

        // Only the document in the visible control is printed, which is the selected tab's;
        // nothing happens without one or without a period as the command parameter.
        if (this.FindDescendant<DocumentControl>(e => e.IsVisible)?.DataContext is not FlowDocument document)
        {
            return;
        }

        if (args.Parameter is not Data.Period period)
        {
            return;
        }

        if (document is AecsRequestDocument)
        {
            // The header is added to the on-screen document only for this print, and RemoveAt(0)
            // below takes away the first block afterwards so the displayed document goes back to
            // how it was.
            Data.DocumentUtilities.AddTitleHeader(document, "AECS", "#006fb6", period.Context.Employer.Name, $"{period.Type.Name} {period.Number}", 0.2);

            var reportName = "AECS Request Summary";
            this.FindWindow<MainWindow>().RegisterChildWindow(
                document.GetPrintDocument()
                    .PrintPreview(
                        Dispatcher,
                        new DocumentInfo(new Data.DocumentSettings(reportName, false), PageOrientation.Portrait, Entities.Employer.GetClientRecipientOptions())
                        {
                            Title = $"{Entities.Employer.Name} - {reportName} - {period.Type.Name} {period.Number}",
                            ExportPath = App.GetExportPath(Entities.FilePath, "Reports")
                        }));

            document.RemoveAt(0);
        }
        else if (document is JsonDocument)
        {
            Data.DocumentUtilities.AddTitleHeader(document, "AECS", "#006fb6", period.Context.Employer.Name, $"{period.Type.Name} {period.Number}", 0.2);

            var reportName = "AECS Request JSON";
            this.FindWindow<MainWindow>().RegisterChildWindow(
                document.GetPrintDocument()
                    .PrintPreview(
                        Dispatcher,
                        new DocumentInfo(new Data.DocumentSettings(reportName, false), PageOrientation.Portrait, Entities.Employer.GetClientRecipientOptions())
                        {
                            Title = $"{Entities.Employer.Name} - {reportName} - {period.Type.Name} {period.Number}",
                            ExportPath = App.GetExportPath(Entities.FilePath, "Reports")
                        }));

            document.RemoveAt(0);
        }
    }

    private void Export_Executed(object sender, ExecutedRoutedEventArgs args)
    {
        args.Handled = true;

        var directory = App.GetExportPath(Entities.FilePath, "Submissions");
        // Characters that are not allowed in file names are removed, so an employer name that
        // contains a slash still gives a usable default name.
        var filename = Utilities.FileUtilities.RemoveInvalidFilenameCharacters($"{Entities.Employer.Name} - AECS Request JSON - {Aecs.Period.Type.Name} {Aecs.Period.Number}", "");
        var dialog = new Microsoft.Win32.SaveFileDialog
        {
            InitialDirectory = directory,
            FileName = filename,
            Filter = "JSON Files (*.json)|*.json|All Files (*.*)|*.*",
            OverwritePrompt = true,
            AddExtension = true
        };
        // GetValueOrDefault turns a null result into false, so a cancelled or closed dialog writes
        // nothing.
        if (!dialog.ShowDialog().GetValueOrDefault())
        {
            return;
        }

        try
        {
            // Encoding.UTF8 makes WriteAllText start the file with a byte order mark.
            System.IO.File.WriteAllText(
                dialog.FileName,
                Utilities.StringUtilities.ToFormattedJson(Aecs.RequestJson),
                System.Text.Encoding.UTF8);
        }
        catch
        {
            // Any write failure, such as a locked file or a denied path, is shown in this generic
            // dialog and is not rethrown.
            var messageDialog = new MessageDialog
            {
                Title = "BrightPay 2026",
                Message = "There was an error saving the file.",
                AdditionalInformation = "Please ensure the selected file location is valid, not already in use by another process, and that you have the required permissions."
            };
            messageDialog.ShowDialog();
        }
    }
}
