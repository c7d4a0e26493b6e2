/*
 * Shows a sorted, filtered list of gateway submissions and handles the commands run on them. The
 * subclass's IsAccepted decides which submissions the list shows. ViewSource wraps an
 * ObservableCollection that is filled from Entities on the first Loaded event and then kept in
 * step by the Entities added and deleted events until Dispose removes those handlers. Most
 * commands take their submission from the command parameter and, if there is none, from the
 * DataContext of the descendant GatewaySubmissionControl. They confirm through dialogs, call a
 * method on the submission, and some then save Entities. Print and PDF export build a FlowDocument
 * from whichever tab is selected in that control and write it to a temporary XPS file before
 * printing it or converting it to PDF.
 */
#region C#
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using Microsoft.Win32;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Security;
using PdfSharp.Xps;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.UK.BrightPay;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.UI;
using Belvovan.UK.BrightPay.UI.Rti;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using Belvovan.Windows.Documents;
using MessageBox = System.Windows.MessageBox;
#endregion

namespace Belvovan.UK.BrightPay.Controls
{
    public abstract partial class GatewaySubmissionsUserControl : UserControl, IDisposable
    {
        #region Public Properties

        /// <summary>
        /// The Source is always an ObservableCollection&lt;GatewaySubmission&gt;, and the load and
        /// event handlers cast it back to that type to add and remove items, so assigning any other
        /// kind of source would break those casts.
        /// </summary>
        public CollectionViewSource ViewSource { get; private set; }
        private GatewaySubmissionControl _gatewaySubmissionControl = null;
        /// <summary>
        /// Found lazily by searching the visual tree on first use and then cached. Because ??= only
        /// assigns when the field is null, a failed search is retried on the next access. Most
        /// handlers dereference this without a null check, so they rely on the control already
        /// being in the tree.
        /// </summary>
        private GatewaySubmissionControl GatewaySubmissionControl => _gatewaySubmissionControl ??= this.FindDescendant<GatewaySubmissionControl>();

        #endregion Public Properties

        
        /// <summary>
        /// Sorting, filtering and command bindings are set up here, before any data arrives.
        /// Commands raised by child elements route up to these bindings.
        /// </summary>
        public GatewaySubmissionsUserControl()
        {
            ViewSource = new CollectionViewSource { Source = new ObservableCollection<GatewaySubmission>() };
            ViewSource.SortDescriptions.Add(new SortDescription("DateCreated", ListSortDirection.Descending));
            // Id is the tie-breaker for equal DateCreated values: two submissions created at the
            // same moment with Id 7 and Id 9 are listed as 9, then 7.
            ViewSource.SortDescriptions.Add(new SortDescription("Id", ListSortDirection.Descending));
            ViewSource.Filter += ViewSource_Filter;

            CommandBindings.Add(new CommandBinding(Belvovan.Windows.Commands.Send, Send_Executed));
            CommandBindings.Add(new CommandBinding(Commands.MarkAsSent, MarkAsSent_Executed));
            CommandBindings.Add(new CommandBinding(Commands.UnmarkAsSent, UnmarkAsSent_Executed));
            CommandBindings.Add(new CommandBinding(Belvovan.Windows.Commands.Delete, Delete_Executed));
            CommandBindings.Add(new CommandBinding(Belvovan.Windows.Commands.Cancel, Cancel_Executed));
            CommandBindings.Add(new CommandBinding(Belvovan.Windows.Commands.Info, Info_Executed));
            CommandBindings.Add(new CommandBinding(Belvovan.Windows.Commands.Print, Print_Executed));
            CommandBindings.Add(new CommandBinding(Belvovan.Windows.Commands.ExportPdf, ExportPdf_Executed));
            CommandBindings.Add(new CommandBinding(Commands.GatewayLogs, GatewayLogs_Executed));
            CommandBindings.Add(new CommandBinding(Commands.LateReportingReason, LateReportingReason_Executed));
            CommandBindings.Add(new CommandBinding(Commands.ProcessAnswer, ProcessAnswer_Executed));

            Loaded += UserControl_Loaded;
        }

        /// <summary>
        /// Runs once for each item every time the view filters, including after each Refresh, so it
        /// should be cheap and free of side effects.
        /// </summary>
        protected abstract bool IsAccepted(GatewaySubmission submission);

        #region Event Handlers

        private void ViewSource_Filter(object sender, FilterEventArgs args)
        {
            // Items that are not GatewaySubmission instances are always hidden, whatever the
            // subclass would decide.
            args.Accepted = args.Item is GatewaySubmission submission && IsAccepted(submission);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // The handler removes itself first because Loaded fires again each time the control
            // re-enters the visual tree. Without this, the list would be filled twice and the
            // Entities events subscribed twice.
            Loaded -= UserControl_Loaded;

            foreach (GatewaySubmission submission in Entities.GatewaySubmissions)
            {
                ((ObservableCollection<GatewaySubmission>)ViewSource.Source).Add(submission);
            }

            // Subscribing only after the initial copy keeps a submission from being added both by
            // the loop and by the event. Dispose undoes exactly these two subscriptions.
            Entities.AddedGatewaySubmission += Entities_AddedGatewaySubmission;
            Entities.DeletedGatewaySubmission += Entities_DeletedGatewaySubmission;
        }

        /// <summary>
        /// Removes the Entities handlers so Entities no longer calls into this control. Calling it
        /// before Loaded has run is harmless, because removing a handler that was never added does
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            Entities.AddedGatewaySubmission -= Entities_AddedGatewaySubmission;
            Entities.DeletedGatewaySubmission -= Entities_DeletedGatewaySubmission;
        }

        private void Entities_AddedGatewaySubmission(object sender, ItemEventArgs<GatewaySubmission> args)
        {
            // Invoke runs the change on the control's dispatcher thread and blocks the caller
            // until it finishes, so the bound collection and its view are only changed on the UI
            // thread.
            Dispatcher.Invoke(() =>
            {
                ((ObservableCollection<GatewaySubmission>)ViewSource.Source).Add(args.Item);
                // Refresh re-runs IsAccepted and both sort descriptions over the whole view, so
                // the new item lands in its filtered, date-ordered place.
                ViewSource.View.Refresh();
            });
        }

        private void Entities_DeletedGatewaySubmission(object sender, ItemEventArgs<GatewaySubmission> args)
        {
            Dispatcher.Invoke(() =>
            {
                // Clears the detail pane first if it is showing the submission being removed, so
                // the pane is not left bound to a deleted entity.
                if (GatewaySubmissionControl.DataContext == args.Item)
                {
                    GatewaySubmissionControl.DataContext = null;
                }

                ((ObservableCollection<GatewaySubmission>)ViewSource.Source).Remove(args.Item);
                ViewSource.View.Refresh();
            });
        }

        #endregion Event Handlers

        #region Command Handlers

        #region Main Command Handlers

        private void Send_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // A parameter passed with the command, such as one from a list row, takes precedence
            // over the submission currently shown in the detail control.
            GatewaySubmission submission = args.Parameter as GatewaySubmission ?? GatewaySubmissionControl.DataContext as GatewaySubmission;

            if (submission == null)
            {
                return;
            }

            // Pre-send checks run only for ReadyToSend submissions. Any other status goes straight to
            // Send.
            if (submission.Status == GatewaySubmissionStatus.ReadyToSend)
            {
                // The result is read by string key and cast. The keys "employerDataMissing" and
                // "missingEmployerInformation" must both be present, and the first must hold a
                // bool, or the lookup or the cast throws.
                Dictionary<string, object> submissionCheckResult = Support.GatewaySubmissionUI.SubmissionPreSend(Entities, submission);

                bool employerDataMissing = (bool)submissionCheckResult["employerDataMissing"];

                if (employerDataMissing)
                {
                    string missingEmployerInformation = submissionCheckResult["missingEmployerInformation"].ToString();

                    YesNoDialog dialog = new YesNoDialog
                    {
                        Title = "BrightPay 2025/26",
                        Message = $"The following {(submission.IsCisSubmission() ? "contractor" : "employer")} information is required before this submission can be sent to HMRC:",
                        AdditionalInformation = missingEmployerInformation.Trim('\r', '\n'),
                        YesButtonLabel = $"Enter {(submission.IsCisSubmission() ? "Contractor" : "Employer")} Information...",
                        NoButtonLabel = "Close",
                        Owner = Window.GetWindow(this)
                    };

                    // Yes only navigates to the page where the missing details can be entered.
                    // Either answer leads to the return below, so nothing is sent until the
                    // command is run again.
                    if (dialog.ShowDialog() == true)
                    {
                        if (submission.IsCisSubmission())
                        {
                            this.FindNavigator().Navigate(Dispatcher, "Cis/ContractorDetails");
                        }
                        else
                        {
                            // The page depends on the accounts office reference: when it is null
                            // or empty the user goes to Registration Details, otherwise to RTI
                            // Submissions.
                            this.FindNavigator().Navigate(Dispatcher, string.IsNullOrEmpty(Entities.Employer.AccountsOfficeReference) ? "Employer/Details/Registration Details" : "Employer/Details/RTI Submissions");
                        }
                    }

                    return;
                }

                // Missing a late reporting reason only produces a warning. Answering Yes carries
                // on to the next check and then sends.
                if (GatewaySubmissionControl.IsLateReportingReasonApplicable && submission.LateReportingReason == LateReportingReason.NotApplicable)
                {
                    YesNoDialog dialog = new YesNoDialog
                    {
                        Title = "BrightPay 2025/26",
                        Message = "A late reporting reason has not been selected for this submission. Do you want to continue?",
                        AdditionalInformation = "If you have a genuine reason for sending this submission late, it is recommended that you indicate what that reason is.",
                        Owner = Window.GetWindow(this),
                    };

                    if (dialog.ShowDialog() != true)
                    {
                        return;
                    }
                }

                // EXB submissions dated before the start of the following payroll calendar get a
                // warning, but the user may still choose to send.
                if (submission.Type == GatewaySubmissionType.Exb &&
                    DateTimeUtilities.UtcToday < UK.Workings.Constants.StartOfFollowingPayrollCalendar)
                {
                    YesNoDialog dialog = new YesNoDialog
                    {
                        Title = "BrightPay 2025/26",
                        Message = $"HMRC will not accept EXB submissions sent before {UK.Workings.Constants.StartOfFollowingPayrollCalendar:d MMMM, yyyy}.",
                        AdditionalInformation = "Do you want to continue?",
                        Owner = Window.GetWindow(this)
                    };

                    if (dialog.ShowDialog() != true)
                    {
                        return;
                    }
                }
            }

            // Statuses other than ReadyToSend reach this line directly, with none of the checks
            // above.
            submission.Send();
        }

        private void MarkAsSent_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            GatewaySubmission submission = args.Parameter as GatewaySubmission ?? GatewaySubmissionControl.DataContext as GatewaySubmission;

            if (submission == null)
            {
                return;
            }

            // CIS verification requests are refused outright, with no way to continue, because the
            // code needs a real HMRC response to process.
            if (submission.Type == GatewaySubmissionType.CisReq)
            {
                MessageDialog messageDialog = new MessageDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = "A CIS Verification Request cannot be marked as sent.",
                    AdditionalInformation = "It must actually be submitted to HMRC so that a CIS verification response can be received and processed. If you no longer require this request, or have sent it via other means, you can delete it from BrightPay.",
                    Owner = Window.GetWindow(this)
                };

                messageDialog.ShowDialog();

                return;
            }

            YesNoDialog dialog = new YesNoDialog
            {
                Title = "BrightPay 2025/26",
                Message = "Are you sure you want to mark this message as being already sent and accepted by HMRC?",
                AdditionalInformation = "You should only do this if you have sent your submission data to HMRC by other means and are not required to send it again.",
                Owner = Window.GetWindow(this)
            };

            if (dialog.ShowDialog() != true)
            {
                return;
            }

            // The status change stays pending until SaveChanges stores it. Cancelling the
            // confirmation leaves the submission untouched.
            submission.MarkAsSent();

            Entities.SaveChanges();
        }

        private void UnmarkAsSent_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            GatewaySubmission submission = args.Parameter as GatewaySubmission ?? GatewaySubmissionControl.DataContext as GatewaySubmission;

            // Only an Accepted submission can be unmarked. Any other status is ignored without a
            // message.
            if (submission == null || submission.Status != GatewaySubmissionStatus.Accepted)
            {
                return;
            }

            YesNoDialog dialog = new YesNoDialog
            {
                Title = "BrightPay 2025/26",
                Message = "Are you sure you want to unmark this message as sent?",
                Owner = Window.GetWindow(this)
            };

            if (dialog.ShowDialog() != true)
            {
                return;
            }

            // Reverses MarkAsSent, and SaveChanges then stores the change. This line is only
            // reached for submissions that were Accepted.
            submission.MarkAsUnsent();

            Entities.SaveChanges();
        }

        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            GatewaySubmission submission = args.Parameter as GatewaySubmission ?? GatewaySubmissionControl.DataContext as GatewaySubmission;

            // Runs without asking for confirmation. When there is no submission, nothing happens.
            submission?.Cancel();
        }

        private void Info_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            GatewaySubmission submission = args.Parameter as GatewaySubmission ?? GatewaySubmissionControl.DataContext as GatewaySubmission;

            // A null submission gives null here, and both null and an empty list of errors end the
            // command with no message.
            IEnumerable<GatewayError> errors = submission?.GetLatestErrors();

            if (errors == null || !errors.Any())
            {
                return;
            }

            // The errors dialog opens with Show, not ShowDialog, so it does not block. It is
            // registered with the main window, which becomes its owner.
            MainWindow owner = this.FindWindow<MainWindow>();

            GatewayErrorsDialog dialog = new GatewayErrorsDialog(errors)
            {
                Owner = owner
            };

            owner.RegisterChildWindow(dialog);

            dialog.Show();
        }

        /// <summary>
        /// Builds "type description - short description - date" from DateSubmitted when set, or
        /// DateCreated otherwise, in dd-MM-yyyy form, and adds " - Response" or " - XML" when that
        /// tab is selected. The result is used both as the print job name and as the suggested PDF
        /// file name.
        /// </summary>
        private string GetPrintDocumentTitle(GatewaySubmission submission)
        {
            // Characters that are invalid in file names are removed because the title becomes the
            // default file name in the save dialog.
            string title = $"{submission.Type.GetDescription()} - {submission.ShortDescription} - {(submission.DateSubmitted ?? submission.DateCreated):dd-MM-yyyy}{(GatewaySubmissionControl.ResponseContentTabItem.IsSelected ? " - Response" : GatewaySubmissionControl.XmlTabItem.IsSelected ? " - XML" : null)}"
                .RemoveInvalidFilenameCharacters();

            return title;
        }

        /// <summary>
        /// Page size and margins come from the saved print settings. In landscape, width and height
        /// are swapped and the margins rotate: the left padding takes the bottom setting, top takes
        /// left, right takes top, and bottom takes right.
        /// </summary>
        private FlowDocument GetPrintDocument(GatewaySubmission submission)
        {
            FlowDocument document = new FlowDocument
            {
                PageWidth = (Properties.Settings.Default.PrintIsLandscape ? Properties.Settings.Default.PrintPageHeight : Properties.Settings.Default.PrintPageWidth).ConvertToPixels(),
                PageHeight = (Properties.Settings.Default.PrintIsLandscape ? Properties.Settings.Default.PrintPageWidth : Properties.Settings.Default.PrintPageHeight).ConvertToPixels(),
                PagePadding = Properties.Settings.Default.PrintIsLandscape ? new Thickness(Properties.Settings.Default.PrintBottomMargin.ConvertToPixels(), Properties.Settings.Default.PrintLeftMargin.ConvertToPixels(), Properties.Settings.Default.PrintTopMargin.ConvertToPixels(), Properties.Settings.Default.PrintRightMargin.ConvertToPixels())
                    : new Thickness(Properties.Settings.Default.PrintLeftMargin.ConvertToPixels(), Properties.Settings.Default.PrintTopMargin.ConvertToPixels(), Properties.Settings.Default.PrintRightMargin.ConvertToPixels(), Properties.Settings.Default.PrintBottomMargin.ConvertToPixels()),
                TextAlignment = TextAlignment.Left,
                IsHyphenationEnabled = false,
                FontFamily = new FontFamily(new Uri("pack://application:,,,/Belvovan.Windows;component/Resources/Fonts/"), "./#Swis721 BT")
            };

            // Making the column as wide as the printable area gives a single column. The
            // FlowDocument default width would otherwise split a wide page into several columns.
            document.ColumnWidth = document.PageWidth - document.PagePadding.Left - document.PagePadding.Right;

            // The heading uses the same tab rule as GetPrintDocumentTitle: Response is checked
            // first, then XML, and otherwise there is no suffix.
            document.Blocks.Add(new Paragraph(new Run($"{submission.Type.GetDescription()}{(GatewaySubmissionControl.ResponseContentTabItem.IsSelected ? " - Response" : GatewaySubmissionControl.XmlTabItem.IsSelected ? " - XML" : null)}"))
            {
                Margin = new Thickness(0, 0, 0, 30),
                FontSize = 32
            });

            // The description paragraph is left out only when the Response tab is selected.
            if (!GatewaySubmissionControl.ResponseContentTabItem.IsSelected)
            {
                document.Blocks.Add(new Paragraph(new Run(submission.Description))
                {
                    Margin = new Thickness(0, 0, 0, 30),
                    FontSize = 16
                });
            }

            // An empty paragraph adds vertical space between the header and the copied content.
            document.Blocks.Add(new Paragraph(new Run(string.Empty)));

            // The body comes from the selected tab, checked in the same order as the heading:
            // response content, then XML, then the submission content.
            document.AddDocument(GatewaySubmissionControl.ResponseContentTabItem.IsSelected ? GatewaySubmissionControl.GetResponseContentDocument()
                : GatewaySubmissionControl.XmlTabItem.IsSelected ? GatewaySubmissionControl.GetXmlDocument()
                : GatewaySubmissionControl.GetContentDocument());

            return document;
        }

        /// <summary>
        /// Print acts only on the submission shown in the detail control and ignores any command
        /// parameter.
        /// </summary>
        private void Print_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (GatewaySubmissionControl?.DataContext is not GatewaySubmission submission)
            {
                return;
            }

            PrintDialog printDialog = new PrintDialog();

            printDialog.FixPrintTicket();

            // Portrait is set before the dialog opens, as its initial choice. Page layout comes
            // from the saved print settings in GetPrintDocument, not from this ticket.
            printDialog.PrintTicket.PageOrientation = PageOrientation.Portrait;

            if (printDialog.ShowDialog() != true)
            {
                return;
            }

            FlowDocument document = this.GetPrintDocument(submission);

            // GetTempFileName creates an empty file, which is deleted so that XpsDocument can
            // build a new package at that path. If the delete fails, printing is abandoned without
            // a message.
            string tempFileName = Path.GetTempFileName();

            if (File.Exists(tempFileName))
            {
                try
                {
                    File.Delete(tempFileName);
                }
                catch
                {
                    return;
                }
            }

            using (XpsDocument xpsDocument = new XpsDocument(tempFileName, FileAccess.ReadWrite))
            {
                XpsDocumentWriter xpsWriter = XpsDocument.CreateXpsDocumentWriter(xpsDocument);

                // Writing the FlowDocument to XPS breaks it into fixed pages. Those fixed pages,
                // not the flowing document, are what get printed.
                xpsWriter.Write(((IDocumentPaginatorSource)document).DocumentPaginator);

                printDialog.PrintDocument(xpsDocument.GetFixedDocumentSequence().DocumentPaginator, GetPrintDocumentTitle(submission));

                xpsDocument.Close();
            }

            // Failures when removing the temporary file are ignored, so the file may be left
            // behind.
            if (File.Exists(tempFileName))
            {
                try
                {
                    File.Delete(tempFileName);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Steps run in order: export options, target file choice, removal of any existing target,
        /// XPS written to a temporary file, then conversion to PDF, optionally with a password.
        /// Cancelling either dialog ends the command before any file is touched.
        /// </summary>
        private void ExportPdf_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (GatewaySubmissionControl?.DataContext is not GatewaySubmission submission)
            {
                return;
            }

            ExportPdfDialog exportDialog = new ExportPdfDialog
            {
                Owner = Window.GetWindow(this),
            };

            if (exportDialog.ShowDialog() != true)
            {
                return;
            }

            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                InitialDirectory = App.GetExportPath(Entities.FilePath, "Submissions"),
                FileName = GetPrintDocumentTitle(submission),
                Filter = "PDF Documents (*.pdf)|*.pdf",
                OverwritePrompt = true,
                AddExtension = true
            };

            if (saveFileDialog.ShowDialog() != true)
            {
                return;
            }

            // An existing target is deleted before the document is built, so a locked file is
            // reported early. It also means the old file is already gone if a later step fails.
            if (File.Exists(saveFileDialog.FileName))
            {
                try
                {
                    File.Delete(saveFileDialog.FileName);
                }
                catch
                {
                    MessageDialog messageDialog = new MessageDialog
                    {
                        Title = "BrightPay 2025/26",
                        Message = "The selected file is in use by another process and cannot be overwritten.",
                        Owner = Window.GetWindow(this)
                    };

                    messageDialog.ShowDialog();

                    return;
                }
            }

            FlowDocument document = this.GetPrintDocument(submission);

            // The same temporary-file pattern as printing is used. A failed delete ends the export
            // with no message, after the old target has already been removed.
            string tempPath = Path.GetTempFileName();

            if (File.Exists(tempPath))
            {
                try
                {
                    File.Delete(tempPath);
                }
                catch
                {
                    return;
                }
            }

            using (XpsDocument xpsDocument = new XpsDocument(tempPath, FileAccess.ReadWrite))
            {
                XpsDocumentWriter xpsWriter = XpsDocument.CreateXpsDocumentWriter(xpsDocument);

                xpsWriter.Write(((IDocumentPaginatorSource)document).DocumentPaginator);

                xpsDocument.Close();
            }

            // With a password, the XPS is first converted to a temporary PDF. That PDF is reopened
            // for modification, given a user password, and saved to the chosen path, so the
            // protection is applied when the file is written.
            if (exportDialog.IsPasswordRequired)
            {
                string tempPdfPath = Path.GetTempFileName();

                XpsConverter.Convert(tempPath, tempPdfPath, 0);

                using (PdfDocument pdfDocument = PdfReader.Open(tempPdfPath, PdfDocumentOpenMode.Modify))
                {
                    PdfSecuritySettings securitySettings = pdfDocument.SecuritySettings;

                    securitySettings.UserPassword = exportDialog.Password;

                    pdfDocument.Save(saveFileDialog.FileName);
                }

                // Both temporary files are deleted inside one try block, so if deleting the PDF
                // fails, deleting the XPS file is not attempted either.
                try
                {
                    File.Delete(tempPdfPath);
                    File.Delete(tempPath);
                }
                catch
                {
                }
            }
            else
            {
                // Without a password, the XPS is converted straight to the chosen path.
                XpsConverter.Convert(tempPath, saveFileDialog.FileName, 0);

                try
                {
                    File.Delete(tempPath);
                }
                catch
                {
                }
            }

            // The saved file is opened only when the user ticked auto-open in the export dialog.
            if (exportDialog.IsAutoOpen)
            {
                Process.Start(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Accepted submissions and FPS submissions are refused with an explanation. Any other
        /// submission is deleted only after confirmation.
        /// </summary>
        private void Delete_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            GatewaySubmission submission = args.Parameter as GatewaySubmission ?? GatewaySubmissionControl.DataContext as GatewaySubmission;

            if (submission == null)
            {
                return;
            }

            // An Accepted submission can never be deleted.
            if (submission.Status == GatewaySubmissionStatus.Accepted)
            {
                MessageDialog messageDialog = new MessageDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = "This submission has already been sent to HMRC, and so cannot be deleted.",
                    Owner = Window.GetWindow(this)
                };

                messageDialog.ShowDialog();

                return;
            }

            // An FPS can never be deleted by hand. The dialog can only offer a jump to the Payroll
            // page.
            if (submission.Type == GatewaySubmissionType.Fps)
            {
                YesNoDialog errorDialog = new YesNoDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = "BrightPay will delete the relevant FPS submission(s) whenever you re-open all payslips for a period.",
                    AdditionalInformation = "You cannot manually delete an FPS.",
                    YesButtonLabel = "Go to Payroll",
                    NoButtonLabel = "Close",
                    Owner = Window.GetWindow(this)
                };

                if (errorDialog.ShowDialog() == true)
                {
                    this.FindNavigator().Navigate(Dispatcher, "Payroll");
                }

                return;
            }

            YesNoDialog dialog = new YesNoDialog
            {
                Title = "BrightPay 2025/26",
                Message = "Are you sure you wish to delete this submission?",
                AdditionalInformation = "This action cannot be undone.",
                Owner = Window.GetWindow(this)
            };

            if (dialog.ShowDialog() == true)
            {
                // The detail pane is cleared before deletion so it does not keep showing the
                // entity. The Deleted event handler then removes the item from the list.
                GatewaySubmissionControl.DataContext = null;

                submission.Delete();

                Entities.SaveChanges();
            }
        }

        /// <summary>
        /// Like Print, this reads only the detail control's DataContext, not the command parameter,
        /// and it checks for the control being absent.
        /// </summary>
        private void GatewayLogs_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (GatewaySubmissionControl == null)
            {
                return;
            }

            GatewaySubmission submission = GatewaySubmissionControl.DataContext as GatewaySubmission;

            if (submission == null)
            {
                return;
            }

            // When there are no logs, the message depends on status. An Accepted submission without
            // logs means it was marked as sent manually.
            if (!submission.Messages.Any())
            {
                // Logs exist only after a real send. An Accepted submission with no logs therefore
                // means it was marked as sent by hand, and any other status means it has not been
                // sent yet.
                if (submission.Status == GatewaySubmissionStatus.Accepted)
                {
                    MessageDialog errorDialog = new MessageDialog
                    {
                        Title = "BrightPay 2025/26",
                        Message = "There are no Gateway message logs associated with this submission.",
                        AdditionalInformation = "This can happen if you manually mark a submission as being sent to and accepted by HMRC.",
                        Owner = Window.GetWindow(this)
                    };

                    errorDialog.ShowDialog();
                }
                else
                {
                    MessageDialog errorDialog = new MessageDialog
                    {
                        Title = "BrightPay 2025/26",
                        Message = $"This {submission.Type.GetDescription()} has not yet been sent to HMRC, and so there are no Gateway message logs associated with it.",
                        Owner = Window.GetWindow(this)
                    };

                    errorDialog.ShowDialog();
                }

                return;
            }

            // Pending entity changes are saved before the message log dialog opens for this
            // submission.
            Entities.SaveChanges();

            GatewayMessagesDialog dialog = new GatewayMessagesDialog
            {
                DataContext = submission,
                Owner = Window.GetWindow(this)
            };

            dialog.ShowDialog();
        }

        private void LateReportingReason_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            GatewaySubmission submission = args.Parameter as GatewaySubmission ?? GatewaySubmissionControl.DataContext as GatewaySubmission;

            if (submission == null)
            {
                return;
            }

            // The dialog starts with the current reason. A dialog that is cancelled or closed
            // without confirming changes nothing.
            LateReportingReasonDialog dialog = new LateReportingReasonDialog
            {
                LateReportingReason = submission.LateReportingReason,
                OwnerControl = this,
            };

            if (dialog.ShowDialog() != true)
            {
                return;
            }

            // Changing and invalidating only happen when the chosen reason differs, so confirming
            // the same reason is a no-op. Invalidation is called with promote set to false.
            if (submission.LateReportingReason != dialog.LateReportingReason)
            {
                submission.LateReportingReason = dialog.LateReportingReason;
                GatewaySubmission.InvalidateUnsentSubmission(submission, promote: false);
            }
        }

        private void ProcessAnswer_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            GatewaySubmission submission = args.Parameter as GatewaySubmission ?? GatewaySubmissionControl.DataContext as GatewaySubmission;

            if (submission == null)
            {
                return;
            }

            // If the navigator refuses navigation, the answer is not processed and no message is
            // shown.
            if (!this.FindNavigator().CanNavigate())
            {
                return;
            }

            // A wait cursor is shown while ProcessAnswer runs. The using block restores the cursor
            // even if processing throws.
            using(new OverrideCursor(Dispatcher))
            {
                submission.ProcessAnswer();
            }
        }

        #endregion Main Command Handlers

        #endregion Command Handlers
    }
}
