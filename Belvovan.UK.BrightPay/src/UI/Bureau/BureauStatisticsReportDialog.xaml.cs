/*
 * Loads a saved report definition from user settings and shows two checkable lists: the identity
 * columns of the recent-file list that are allowed options, and the default report fields. Each
 * checkbox change rebuilds the matching name list on the report. Print preview and CSV export both
 * validate first, then save the definition back to settings as JSON. Both then produce output over
 * the app's recent files ordered by employer name. A converter shortens the chosen identity
 * properties to one display name plus a count of the rest.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using Microsoft.Win32;

using Belvovan.Utilities;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Documents;
using Belvovan.Windows.Validation;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Documents;

namespace Belvovan.UK.BrightPay.UI.Bureau;

/// <summary>
/// Interaction logic for BureauStatisticsReportDialog.xaml
/// </summary>
public partial class BureauStatisticsReportDialog : Window
{
    #region Properties
    public CollectionViewSource IdentityPropertiesViewSource { get; set; }
    public CollectionViewSource FieldsViewSource { get; set; }
    BureauStatisticsReport Report => (BureauStatisticsReport)DataContext;
    #endregion

    #region Constructors
    /// <summary>
    /// Creates a new instance of <see cref="BureauStatisticsReportDialog"/>.
    /// </summary>
    public BureauStatisticsReportDialog()
    {
        // DataContext must be set first, because Report reads it and the next two lines use
        // Report's saved name lists to decide which items start checked.
        DataContext = BureauStatisticsReport.FromJson(Properties.Settings.Default.BureauStatisticsReportDefinition);
        // Only columns whose PropertyName is in IdentityPropertyNameOptions are offered, and each
        // starts checked if its name is in the saved IdentityPropertyNames.
        IdentityPropertiesViewSource = new() { Source = RecentFile.GetColumns().Where(e => BureauStatisticsReport.IdentityPropertyNameOptions.Contains(e.PropertyName)).Select(e => new Selectable<ColumnData>(e, Report.IdentityPropertyNames.Contains(e.PropertyName))).ToList() };
        // Saved field names are matched to each field's Identifier with an ordinal, case-sensitive
        // comparison.
        FieldsViewSource = new() { Source = BureauStatisticsReportField.DefaultFields.Select(e => new Selectable<BureauStatisticsReportField>(e, Report.FieldNames.Contains(e.Identifier, StringComparer.Ordinal))).ToList() };
        // The sort applies only to the view; the source list stays in DefaultFields order, which
        // is the order the handler below writes FieldNames in.
        FieldsViewSource.SortDescriptions.Add(new SortDescription("Item.TwoColumnOrder", ListSortDirection.Ascending));
        // Runs after both view sources are assigned, because these properties raise no change
        // notification for the markup bindings to pick up later.
        InitializeComponent();
    }
    #endregion

    #region Event handling
    private void IdentityPropertyCheckBox_SourceUpdated(object sender, DataTransferEventArgs args)
    {
        // Marks the event handled so SourceUpdated does not bubble further up the tree.
        args.Handled = true;
        // Rebuilds the whole name list from every checked item rather than adding or removing one
        // name, so the saved order always follows the source list.
        Report.IdentityPropertyNames = ((List<Selectable<ColumnData>>)IdentityPropertiesViewSource.Source).Where(e => e.IsSelected).Select(e => e.Item.PropertyName).ToList();
    }

    private void FieldCheckBox_SourceUpdated(object sender, DataTransferEventArgs args)
    {
        args.Handled = true;
        Report.FieldNames = ((List<Selectable<BureauStatisticsReportField>>)FieldsViewSource.Source).Where(e => e.IsSelected).Select(e => e.Item.Identifier).ToList();
    }

    private void PrintPreview_Executed(object sender, ExecutedRoutedEventArgs args)
    {
        // Stops before saving settings or building anything if validation fails or no field is
        // checked.
        if (!IsValid()) return;

        SaveSettings();

        // Shows the wait cursor while the document is built.
        Dispatcher.Invoke(() => Mouse.OverrideCursor = Cursors.Wait);
        BureauStatisticsReportDocument document = new(Report, ((App)Application.Current).RecentFiles.OrderBy(e => e.EmployerName));
        // The title uses slash dates, for example 01/04/2025 to 31/03/2026.
        DocumentInfo info = new(
            new DocumentSettings("Bureau Statistics Report", false), PageOrientation.Landscape)
        {
            Title = $"Bureau Statistics Report - {Report.FromDate:dd/MM/yyyy} to {Report.ToDate:dd/MM/yyyy}",
            ExportPath = App.GetExportPath()
        };
        ((App)Application.Current).QuitIfLastWindow(document.GetPrintDocument().PrintPreview(Dispatcher, info));
    }

    private void Export_Executed(object sender, ExecutedRoutedEventArgs args)
    {
        if (!IsValid()) return;

        SaveSettings();

        // The suggested name starts with "BureauName - " only when a bureau name is set. Its dates
        // use dashes, as in "Bureau Statistics Report - 01-04-2025 to 31-03-2026".
        SaveFileDialog dialog = new()
        {
            InitialDirectory = App.GetExportPath(),
            FileName = FileUtilities.RemoveInvalidFilenameCharacters($"{(!string.IsNullOrEmpty(Report.BureauName) ? $"{Report.BureauName} - " : string.Empty)}Bureau Statistics Report - {Report.FromDate:dd-MM-yyyy} to {Report.ToDate:dd-MM-yyyy}"),
            Filter = "CSV Files (*.csv)|*.csv|Text Files (*.txt)|*.txt|All Files (*.*)|*.*",
            OverwritePrompt = true
        };
        // ShowDialog returns false or null on cancel, and both end the export here.
        if (dialog.ShowDialog() != true) return;

        // Writes the CSV as single-byte ISO-8859-1 text. Any exception shows the error dialog
        // instead.
        try { File.WriteAllText(dialog.FileName, Report.GetCsv(((App)Application.Current).RecentFiles.OrderBy(e => e.EmployerName)), Encoding.GetEncoding("ISO-8859-1")); }
        catch
        {
            new MessageDialog()
            {
                Title = "BrightPay 2025/26",
                Message = "An error occurred while creating the CSV file.",
                AdditionalInformation = "Please ensure the selected file location is valid, not already in use by another process, and that you have the required permissions.",
                Owner = GetWindow(this)
            }.ShowDialog();
            // Returns so the success prompt is not shown after a failed write.
            return;
        }

        YesNoDialog yesNoDialog = new()
        {
            Title = "BrightPay 2025/26",
            Message = "The CSV file was successfully created.",
            YesButtonLabel = "Open File Location...",
            NoButtonLabel = "Close",
            Owner = GetWindow(this)
        };
        if (yesNoDialog.ShowDialog() == true)
        {
            try
            {
                // The quoted /select, argument opens Explorer with the new file highlighted. Any
                // failure to start it is ignored.
                System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + dialog.FileName + "\"");
            }
            catch { }
        }
    }

    private bool IsValid()
    {
        // Runs the window's validation first. The field check below is reached only when it
        // passes.
        if (!this.Validate()) return false;
        // At least one report field must be checked, while identity columns may all be left
        // unchecked.
        if (!((List<Selectable<BureauStatisticsReportField>>)FieldsViewSource.Source).Any(e => e.IsSelected))
        {
            new MessageDialog()
            {
                Title = "BrightPay 2025/26",
                Message = "Please select at least one datum to include in the report.",
                Owner = this
            }.ShowDialog();
            return false;
        }
        return true;
    }

    private void SaveSettings()
    {
        // Settings are saved before any output is produced, so the next opening of the dialog
        // restores these choices even if printing or export fails.
        Properties.Settings.Default.BureauStatisticsReportDefinition = Report.ToJson();
        Properties.Settings.Default.Save();
    }
    #endregion
}

internal class BureauStatisticsReportDialog_IdentityPropertyNamesToStringConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // Returns null for anything other than a non-empty List<string>.
        if (!(value is List<string> identityPropertyNames) || identityPropertyNames.Count == 0) return null;
        // Looks up the first name as a public instance property of RecentFile and uses its
        // Description attribute. If no such property exists, the result is null.
        string displayName = typeof(RecentFile).GetProperty(identityPropertyNames[0], BindingFlags.Public | BindingFlags.Instance)?.GetCustomAttribute<DescriptionAttribute>().Description;
        // For two names the result is "<first description> and 1 more...".
        return identityPropertyNames.Count > 1
            ? displayName + $" and {identityPropertyNames.Count - 1} more..."
            : displayName;
    }

    /// <summary>
    /// One-way only: nothing is converted back.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => null;
}
