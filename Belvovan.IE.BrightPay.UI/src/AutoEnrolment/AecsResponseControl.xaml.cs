/*
 * Shows a submitted AECS item's reply in a summary tab and a JSON tab, and lets the user print or
 * export it. The constructor sets up an empty sorted view, and each data-context change clears
 * both tabs so that their content is rebuilt lazily by whichever tab's Selected handler runs next.
 * The summary handler turns the deserialized reply into header and row objects in the shared view,
 * and Print and Export read back from that view, the loaded JSON document and the raw reply
 * string. Both tabs are cached: a handler does nothing while its content is already present.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Microsoft.Win32;
using Newtonsoft.Json;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Documents;
using Belvovan.IE.BrightPay.Data.Naersa;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Documents;
using Belvovan.IE.BrightPay.UI.PayeMod;

namespace Belvovan.IE.BrightPay.UI.AutoEnrolment;

/// <summary>
/// Interaction logic for AecsResponseControl.xaml
/// </summary>
public partial class AecsResponseControl
{
    /// <summary>
    /// Returns null whenever the DataContext is missing or is not an Aecs, so callers below guard
    /// with null checks.
    /// </summary>
    public Aecs Aecs => DataContext as Aecs;

    /// <summary>
    /// Backs the summary grid; its Source is always the ObservableCollection created in the
    /// constructor, which the handlers cast back to fill and clear.
    /// </summary>
    public CollectionViewSource ViewSource { get; set; }

    public AecsResponseControl() : this(null)
    {
    }

    /// <summary>
    /// The parameterless constructor passes null, leaving the control empty until a DataContext
    /// arrives.
    /// </summary>
    public AecsResponseControl(Aecs aecs)
    {
        DataContext = aecs;
        ViewSource = new CollectionViewSource
        {
            Source = new ObservableCollection<object>()
        };
        // Employee ordering is applied through the "Employee." prefix because each row exposes its
        // employee via an Employee property.
        App.ApplyEmployeeOrderingMethod(ViewSource, "Employee.", false);
        // Inserted at index 0 so it outranks the employee ordering: IsRejected descending puts
        // rejected rows (true) before accepted ones, with employee order applying within each
        // group.
        ViewSource.SortDescriptions.Insert(0, new SortDescription(
            nameof(AecsResponseItemData.IsRejected), ListSortDirection.Descending
        ));

        InitializeComponent();
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs args)
    {
        // Detaching first makes this run only for the first load.
        Loaded -= UserControl_Loaded;

        if (Aecs != null)
        {
            // Replays a change from null to the current Aecs so content is built for an Aecs
            // supplied before the control loaded.
            UserControl_DataContextChanged(this, new DependencyPropertyChangedEventArgs(
                DataContextProperty, null, Aecs
            ));
        }
    }

    private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
        ((ObservableCollection<object>) ViewSource.Source).Clear();
        // Clearing both caches forces each tab to rebuild for the new Aecs instead of showing the
        // previous one's data.
        _jsonDocumentControl.DataContext = null;

        if (args.NewValue is not Aecs aecs)
        {
            return;
        }

        // A deletion has no summary to build, so only the JSON tab is offered and the summary rows
        // stay empty.
        if (aecs.IsDeletion)
        {
            _jsonTabItem.IsSelected = true;
            return;
        }

        ((TabItem) _tabControl.SelectedItem).RaiseEvent(new RoutedEventArgs(Selector.SelectedEvent));
    }

    /// <summary>
    /// Raising Selected on the current tab makes its handler build content even though the
    /// selection itself did not change.
    /// </summary>
    private void SummaryTabItem_Selected(object sender, RoutedEventArgs args)
    {
        if (DataContext == null)
        {
            return;
        }

        ObservableCollection<object> summaryRows = (ObservableCollection<object>) ViewSource.Source;

        // A non-empty collection means the summary was already built for this Aecs, so it is not
        // rebuilt on every tab switch.
        if (summaryRows.Count > 0)
        {
            return;
        }

        NaersaResponse<GetAecsErrorsResponseData> response = Aecs.ResponseJson != null
            ? JsonConvert.DeserializeObject<NaersaResponse<GetAecsErrorsResponseData>>(Aecs.ResponseJson)
            : null;

        if (response == null)
        {
            return;
        }

        // Missing lists become empty ones, so the counts below can be read without null checks.
        List<GetAecsErrorsResponseData.ContributionError> contributionErrors = response.Data?.ContributionErrors ?? [];
        List<GetAecsErrorsResponseData.ContributionError> contributionWarnings = response.Data?.ContributionWarnings ?? [];
        AecsResponseControl_RejectedPayslipsHeader rejectedPayslipsColumn = null;

        List<string> rejectedLineItemIds = [];

        // A contribution error rejects the whole submission: every payslip gets one rejected row
        // per error. With 2 errors and 3 payslips that is 6 rows, the header Number ends at 6, and
        // each line item id is added twice.
        if (contributionErrors.Count > 0)
        {
            foreach (GetAecsErrorsResponseData.ContributionError contributionError in contributionErrors)
            {
                foreach (AecsPayslipAssociation payslipAssociation in Aecs.PayslipAssociations)
                {
                    rejectedLineItemIds.Add(payslipAssociation.LineItemId);

                    // The header can only be created while the collection is empty, so at most one
                    // rejected header exists and it is the first entry.
                    if (summaryRows.Count == 0)
                    {
                        summaryRows.Add(rejectedPayslipsColumn = new AecsResponseControl_RejectedPayslipsHeader());
                    }

                    if (rejectedPayslipsColumn != null)
                    {
                        rejectedPayslipsColumn.Number++;
                    }

                    summaryRows.Add(new AecsResponseItemData
                    {
                        Employee = payslipAssociation.Payslip.Employee,
                        IsRejected = true,
                        Result = "Rejected",
                        Code = contributionError.Code,
                        Description = contributionError.Message,
                        Path = null
                    });
                }
            }
        }

        if (response.Data?.RecordErrors != null)
        {
            foreach (GetAecsErrorsResponseData.RecordError recordError in response.Data.RecordErrors)
            {
                // The id is recorded even when no payslip matches it, so it still counts as
                // rejected in the accepted filter.
                rejectedLineItemIds.Add(recordError.LineItemId);

                // Line item ids are matched case-insensitively here and in the accepted filter
                // below.
                Payslip payslip = Aecs.PayslipAssociations
                    .FirstOrDefault(e => string.Equals(e.LineItemId, recordError.LineItemId, StringComparison.OrdinalIgnoreCase))?.Payslip;

                if (payslip != null)
                {
                    if (summaryRows.Count == 0)
                    {
                        summaryRows.Add(rejectedPayslipsColumn = new AecsResponseControl_RejectedPayslipsHeader());
                    }

                    if (rejectedPayslipsColumn != null)
                    {
                        rejectedPayslipsColumn.Number++;
                    }

                    summaryRows.Add(new AecsResponseItemData
                    {
                        Employee = payslip.Employee,
                        IsRejected = true,
                        Result = "Rejected",
                        Code = recordError.Code,
                        Description = recordError.Message,
                        Path = null
                    });
                }
            }
        }

        // Accepted rows exist only when there are no contribution errors; otherwise this is null
        // and the block below is skipped. The filter drops every payslip named by a record error.
        List<AecsPayslipAssociation> acceptedPayslipAssociations = contributionErrors.Count <= 0
            ? Aecs.PayslipAssociations.Where(e => !rejectedLineItemIds.Contains(e.LineItemId, StringComparer.OrdinalIgnoreCase)).ToList()
            : null;

        if (acceptedPayslipAssociations is { Count: > 0 })
        {
            AecsResponseControl_AcceptedPayslipsHeader acceptedPayslipsColumn;
            summaryRows.Add(acceptedPayslipsColumn = new AecsResponseControl_AcceptedPayslipsHeader());

            foreach (AecsPayslipAssociation payslipAssociation in acceptedPayslipAssociations)
            {
                // Unlike the rejected header, this counts payslips, not rows, so one payslip with
                // three warnings adds one.
                acceptedPayslipsColumn.Number++;

                // Only record warnings whose line item id matches this payslip are kept; a null
                // result becomes an empty list below.
                List<GetAecsErrorsResponseData.RecordError> recordWarnings = contributionErrors.Count > 0
                    ? null
                    : response.Data?.RecordWarnings?.Where(e =>
                        string.Equals(e.LineItemId, payslipAssociation.LineItemId, StringComparison.OrdinalIgnoreCase)).ToList();

                recordWarnings ??= [];

                // Per-payslip warnings take precedence: contribution warnings, which apply to
                // every payslip, are listed only for a payslip that has no record warnings of its
                // own.
                if (recordWarnings.Count > 0)
                {
                    foreach (GetAecsErrorsResponseData.RecordError recordWarning in recordWarnings)
                    {
                        summaryRows.Add(new AecsResponseItemData
                        {
                            Employee = payslipAssociation.Payslip.Employee,
                            Result = "Accepted with warnings",
                            Code = recordWarning.Code,
                            Description = recordWarning.Message,
                            Path = null
                        });
                    }
                }
                else
                {
                    foreach (GetAecsErrorsResponseData.ContributionError contributionWarning in contributionWarnings)
                    {
                        summaryRows.Add(new AecsResponseItemData
                        {
                            Employee = payslipAssociation.Payslip.Employee,
                            Result = "Accepted with warnings",
                            Code = contributionWarning.Code,
                            Description = contributionWarning.Message,
                            Path = null
                        });
                    }
                }

                // A plain Accepted row is added only when no warning row of either kind was
                // written. For example, no record warnings and 2 contribution warnings give 2
                // warning rows and no Accepted row.
                if (recordWarnings.Count <= 0 && contributionWarnings.Count <= 0)
                {
                    summaryRows.Add(new AecsResponseItemData
                    {
                        Employee = payslipAssociation.Payslip.Employee,
                        Result = "Accepted"
                    });
                }
            }
        }
    }

    private void JsonTabItem_Selected(object sender, RoutedEventArgs args)
    {
        // Also returns while the JSON control does not exist yet, and when a document is already
        // loaded, so it is parsed once per Aecs.
        if (_jsonDocumentControl == null || _jsonDocumentControl.DataContext != null)
        {
            return;
        }

        if (Aecs?.CompressedResponseJson == null)
        {
            return;
        }

        // The check above is on CompressedResponseJson, but the document is built from
        // ResponseJson.
        _jsonDocumentControl.DataContext = new JsonDocument(Aecs.ResponseJson);
    }

    private void Print_Executed(object sender, ExecutedRoutedEventArgs args)
    {
        args.Handled = true;

        // The command parameter must be the Period, which supplies the employer name and period
        // label used in the titles.
        if (args.Parameter is not Period period)
        {
            return;
        }

        // OfType skips the header objects, so only real result rows are printed or counted.
        IEnumerable<AecsResponseItemData> responseItems = ViewSource.View.OfType<AecsResponseItemData>();

        // The summary is printable when it has at least one result row; the JSON tab is printable
        // once a JsonDocument is loaded.
        if (_summaryTabItem.IsSelected ? !responseItems.Any() : _jsonDocumentControl?.DataContext is not JsonDocument)
        {
            new MessageDialog
            {
                Title = "BrightPay 2026",
                Message = "The selected content is not printable.",
                Owner = Window.GetWindow(this)
            }.ShowDialog();

            return;
        }

        if (_summaryTabItem.IsSelected)
        {
            // A separate printable document is built from the rows, so the on-screen grid is not
            // modified.
            AecsResponseDocument document = new(responseItems);
            document.AddTitleHeader("AECS", "#006fb6", period.Context.Employer.Name, $"{period.Type.Name} {period.Number} – Response");

            // The preview window is registered with the main window as a child window.
            this
                .FindWindow<MainWindow>()
                .RegisterChildWindow(
                    document
                        .GetPrintDocument()
                        .PrintPreview(Dispatcher, new DocumentInfo(
                            new DocumentSettings("AECS Response Summary"),
                            recipientOptions: Entities.Employer.GetClientRecipientOptions())
                        {
                            Title = $"{Entities.Employer.Name} - AECS Response Summary - {period.Type.Name} {period.Number}",
                            ExportPath = App.GetExportPath(
                                Entities.FilePath, "Reports"
                            )
                        })
                );
        }
        else
        {
            // The JSON view prints the live document shown on screen, found as the visible
            // DocumentControl's content.
            FlowDocument document = this.FindDescendant<DocumentControl>(e => e.IsVisible)?.DataContext as FlowDocument;

            if (document is JsonDocument)
            {
                document.AddTitleHeader("AECS", "#006fb6", period.Context.Employer.Name, $"{period.Type.Name} {period.Number} – Response");

                this
                    .FindWindow<MainWindow>()
                    .RegisterChildWindow(
                        document
                            .GetPrintDocument()
                            .PrintPreview(Dispatcher, new DocumentInfo(
                                new DocumentSettings("AECS Response JSON"),
                                recipientOptions: Entities.Employer.GetClientRecipientOptions())
                            {
                                Title = $"{Entities.Employer.Name} - AECS Response JSON - {period.Type.Name} {period.Number}",
                                ExportPath = App.GetExportPath(
                                    Entities.FilePath, "Reports"
                                )
                            })
                    );

                // Removes the first block again after the preview is built, pairing with the
                // AddTitleHeader call above so the on-screen JSON view does not keep the title and
                // repeated prints do not stack titles.
                document.RemoveAt(0);
            }
        }
    }

    private void Export_Executed(object sender, ExecutedRoutedEventArgs args)
    {
        args.Handled = true;

        // The check uses the raw reply JSON, which is the file written.
        if (Aecs?.ResponseJson == null)
        {
            new MessageDialog
            {
                Title = "BrightPay 2026",
                Message = "The selected content is not exportable.",
                Owner = Window.GetWindow(this)
            }.ShowDialog();

            return;
        }

        // The dialog opens in the Submissions export folder, with a name built from the employer
        // and period and invalid file-name characters removed.
        SaveFileDialog dialog = new()
        {
            InitialDirectory = App.GetExportPath(Entities.FilePath, "Submissions"),
            FileName = $"{Entities.Employer.Name} - AECS Response JSON - {Aecs.Period.Type.Name} {Aecs.Period.Number}".RemoveInvalidFilenameCharacters(),
            Filter = "JSON Files (*.json)|*.json|All Files (*.*)|*.*",
            OverwritePrompt = true,
            AddExtension = true
        };

        // ShowDialog returns a nullable bool; anything but true, including a closed dialog,
        // cancels the export.
        if (dialog.ShowDialog() != true)
        {
            return;
        }

        try
        {
            // The reply is reformatted before writing and saved as UTF-8, replacing any existing
            // file once the overwrite prompt has been accepted.
            File.WriteAllText(dialog.FileName, Aecs.ResponseJson.ToFormattedJson(), Encoding.UTF8);
        }
        catch
        {
            // Any failure while writing, such as a bad path, a locked file or missing permissions,
            // ends here with one general message.
            new MessageDialog
            {
                Title = "BrightPay 2026",
                Message = "There was an error saving the file.",
                AdditionalInformation = "Please ensure the selected file location is valid, not already in use by another process, and that you have the required permissions."
            }.ShowDialog();
        }
    }
}
