/*
 * Lists a tax period's or a single subcontractor's closed payment and deduction statements with
 * non-zero net pay, and writes each selected one as its own PDF file in a chosen folder. Export
 * runs on a background STA thread. For each payslip it fills a XAML page template from an XML map,
 * writes XPS to a temporary file and converts that to PDF, adding a user password when the
 * employer and subcontractor settings ask for one. A run counter, a cancel flag and the previous
 * worker thread let Reset or a new export stop an earlier run. Results reach the bound State
 * property through the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity.Core.Objects;
using System.IO;
using System.Linq;
using System.Printing;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Xml;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Support;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Documents;
using Belvovan.Windows.Validation;
using Application = System.Windows.Application;
using Extensions = Belvovan.Windows.Extensions;
using Path = System.IO.Path;
using Belvovan.BrightPay.Cloud.Wpf;

namespace Belvovan.UK.BrightPay.UI.Cis
{
    public partial class ExportStatementsDialog
    {
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register(nameof(State), typeof (ExportDialogState), typeof (ExportStatementsDialog), null);
        public static readonly DependencyProperty DirectoryPathProperty = DependencyProperty.Register(nameof(DirectoryPath), typeof (string), typeof (ExportStatementsDialog), null);
        /// <summary>
        /// Records whether the entity context already had unsaved changes when the dialog loaded,
        /// so closing saves only if it had none and never commits edits that were pending before.
        /// </summary>
        private bool _alreadyHasChanges;
        /// <summary>
        /// Set by Reset on the UI thread and read by the worker between payslips, so it is
        /// volatile.
        /// </summary>
        private volatile bool _isCancelled;
        /// <summary>
        /// Incremented on each export; a worker compares its captured number with this so a
        /// superseded run neither continues nor overwrites State.
        /// </summary>
        private volatile int _exportRun;
        /// <summary>
        /// The most recently started worker; the next export's worker joins it before writing any
        /// file.
        /// </summary>
        private Thread _exportThread;
        
        public ExportDialogState State
        {
            get => (ExportDialogState) GetValue(StateProperty);
            set { SetValue(StateProperty, value); }
        }

        public string DirectoryPath
        {
            get => (string) GetValue(DirectoryPathProperty);
            set { SetValue(DirectoryPathProperty, value); }
        }

        /// <summary>
        /// The DataContext picks the mode: a tax period lists every subcontractor's statement for
        /// that period, a subcontractor lists that subcontractor's statements.
        /// </summary>
        private TaxPeriod Period => DataContext as TaxPeriod;
        
        private Subcontractor Subcontractor => DataContext as Subcontractor;

        public ExportStatementsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Unsubscribes itself so the setup runs once, even if Loaded fires again.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= Window_Loaded;
            DirectoryPath = App.GetExportPath(Entities.FilePath, "Subcontractors");
            _alreadyHasChanges = Entities.HasChanges();
            Closing += Window_Closing;
            if (Period != null)
            {
                Title = $"Export Payment and Deduction Statements ({Period.Type.Name} Ending {Period.EndDate.ToString("d MMMM")})";
                PayslipSelectionListControl.AddRange(Period.GetSubcontractorPayslipDelegates(Entities).Where(e => !e.IsOpen && e.NetPay != 0), false);
            }
            else if (Subcontractor != null)
            {
                Title = $"Export Payment and Deduction Statements ({Subcontractor.TradingName})";
                // All statements belong to one subcontractor in this mode, so ordering by
                // subcontractor is turned off.
                PayslipSelectionListControl.IsSubcontractorOrderingDisabled = true;
                PayslipSelectionListControl.AddRange(Subcontractor.GetClosedPayslips().Where(e => e.NetPay != 0), false);
            }
            TemplateComboBox.ItemsSource = new List<DesignTemplate>
            {
                new DesignTemplate("Hmrc", "HMRC - A4", "One statement per page in A4 size.", "/Resources/Templates/Cis/Hmrc-ExportPreview.png")
            };
        }

        private void Window_Closing(object sender, CancelEventArgs args)
        {
            if (!_alreadyHasChanges)
            {
                Entities.SaveChanges();
            }
        }

        /// <summary>
        /// Preselects the current folder, else the default export folder, else nothing; a cancelled
        /// dialog or a folder that does not exist leaves DirectoryPath unchanged.
        /// </summary>
        private void BrowseDocumentExportPathButton_Click(object sender, RoutedEventArgs args)
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog
            {
                Description = "Select a directory.",
                SelectedPath = Directory.Exists(DirectoryPath) ? DirectoryPath : Directory.Exists(App.GetExportPath()) ? App.GetExportPath() : null
            };
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK || string.IsNullOrEmpty(dialog.SelectedPath) || !Directory.Exists(dialog.SelectedPath))
            {
                return;
            }
            DirectoryPath = dialog.SelectedPath;
        }

        private void MenuItem_Click(object sender, RoutedEventArgs args)
        {
            var menuItem = (MenuItem) sender;
            // Finds the TextBox that follows the DockPanel holding the control the context menu
            // opened on, and puts the item's Tag string in place of the current selection.
            var textBox = menuItem.FindAncestor<ContextMenu>().PlacementTarget.FindAncestor<DockPanel>().GetNextSibling<TextBox>();
            textBox.SelectedText = (string) menuItem.Tag;
            // Pushes the edited text to its binding source at once instead of waiting for the box
            // to lose focus.
            textBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }

        private void ExportButton_Click(object sender, RoutedEventArgs args)
        {
            if (!this.Validate())
            {
                return;
            }
            var employer = Entities.Employer;
            // Materialised here because the selection list and DataContext can only be read on the
            // UI thread.
            var payslips = GetRelevantPayslips().ToList();
            if (!Directory.Exists(DirectoryPath))
            {
                new MessageDialog
                {
                    Title = "BrightPay 2017/18",
                    Message = "The specified folder does not exist.",
                    Owner = this
                }.ShowDialog();
                return;
            }
            // DirectoryPath is a dependency property that the worker thread cannot read, so its
            // value is copied to a local.
            var exportPath = DirectoryPath;
            var tempPath = Path.GetTempPath();
            var xmlDataMap = new XmlDocument();
            // The field map is loaded once and reused for every payslip in the run.
            xmlDataMap.Load(Application.GetResourceStream(new Uri($"pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/Cis/{Entities.Employer.SubcontractorPayslipExportTemplate}.map.xml")).Stream);
            State = ExportDialogState.Exporting;
            _isCancelled = false;
            // Captured for the worker, so it can tell whether a later export has started.
            var exportRun = ++_exportRun;
            var previousThread = _exportThread;
            var thread = new Thread(delegate()
            {
                // An earlier run's worker stops before this one writes any file.
                previousThread?.Join();
                Thread.Sleep(1000);
                var utcNow = DateTime.UtcNow;
                try
                {
                    foreach (var payslip in payslips)
                    {
                        // Checked before each payslip, so Reset or a new export stops the run only
                        // after the current file is done; State goes back to Idle only if this is
                        // still the latest run.
                        if (_isCancelled || exportRun != _exportRun)
                        {
                            Dispatcher.Invoke(delegate()
                            {
                                if (exportRun == _exportRun)
                                    State = ExportDialogState.Idle;
                            });
                            return;
                        }
                        // Builds the file name by collapsing whitespace runs to single spaces,
                        // filling placeholders and removing invalid characters. For example,
                        // "Statement   [period-number]" for period 5 becomes "Statement 5.pdf".
                        var fileName = Regex.Replace(employer.SubcontractorPayslipExportFileName, @"\s+", " ");
                        fileName = FillSmartText(fileName, payslip);
                        fileName = fileName.RemoveInvalidFilenameCharacters();
                        var outputPath = Path.Combine(exportPath, fileName);
                        // The check is case-sensitive, so a name ending ".PDF" still gets ".pdf"
                        // appended.
                        if (!outputPath.EndsWith(".pdf"))
                        {
                            outputPath += ".pdf";
                        }
                        string temporaryPath = null;
                        if (!string.IsNullOrEmpty(tempPath))
                        {
                            // A fresh GUID name per payslip keeps temporary files from different
                            // payslips and runs apart.
                            temporaryPath = Path.Combine(tempPath, Guid.NewGuid().ToString("N") + ".tmp");
                        }
                        // A new builder for each payslip creates one page from the employer's
                        // chosen template and fills it from the printable form of the payslip.
                        var builder = new FixedDocumentBuilder();
                        builder.AddPageFromResource($"pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/Cis/{Entities.Employer.SubcontractorPayslipExportTemplate}.xaml");
                        builder.Map(xmlDataMap, payslip.GetPrintablePayslip());
                        using (var xpsDocument = new XpsDocument(temporaryPath ?? outputPath, FileAccess.Write))
                        {
                            var xpsDocumentWriter = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
                            xpsDocumentWriter.Write(builder.FixedDocument);
                            xpsDocument.Close();
                        }
                        if (employer.PayslipIsPasswordProtected && !string.IsNullOrEmpty(payslip.Subcontractor.DocumentPassword))
                        {
                            // In the protected case, the XPS is first converted to an unprotected
                            // temporary PDF, which is reopened for modification so a user password
                            // can be set before saving to the output path.
                            var temporaryUnencryptedPath = Path.Combine(tempPath, Guid.NewGuid().ToString("N") + ".tmp");
                            PdfSharp.Xps.XpsConverter.Convert(temporaryPath, temporaryUnencryptedPath, 0);
                            var pdfDocument = PdfSharp.Pdf.IO.PdfReader.Open(temporaryUnencryptedPath, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Modify);
                            var securitySettings = pdfDocument.SecuritySettings;
                            securitySettings.UserPassword = payslip.Subcontractor.DocumentPassword;
                            pdfDocument.Save(outputPath);
                            try
                            {
                                // A failed delete of a temporary file is ignored so that it does
                                // not fail the export.
                                File.Delete(temporaryUnencryptedPath);
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            Console.WriteLine("Converting to PDF document...");
                            PdfSharp.Xps.XpsConverter.Convert(temporaryPath, outputPath, 0);
                        }
                        builder.RemoveAllChildren();
                        // Invoking an empty callback at Background priority on this thread's
                        // dispatcher runs queued higher-priority operations before the next
                        // payslip is built.
                        builder.FixedDocument.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new System.Windows.Threading.DispatcherOperationCallback(e => null), null);
                        if (!string.IsNullOrEmpty(temporaryPath))
                        {
                            try
                            {
                                File.Delete(temporaryPath);
                            }
                            catch
                            {
                            }
                        }
                    }
                    // Marks success only after every payslip is written, and only for the latest
                    // run.
                    Dispatcher.Invoke(delegate()
                    {
                        if (exportRun == _exportRun)
                            State = ExportDialogState.Exported;
                    });
                }
                catch
                {
                    // Any exception, including a missing pay date in FillSmartText, ends this run
                    // in the Error state; files already written stay in the folder.
                    Dispatcher.Invoke(delegate()
                    {
                        if (exportRun == _exportRun)
                            State = ExportDialogState.Error;
                    });
                }
            })
            {
                // Gives the worker the application's culture for formatting done while filling
                // templates.
                CurrentCulture = App.CultureInfo,
                CurrentUICulture = App.CultureInfo
            };
            // The worker builds WPF documents from XAML, which needs a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            _exportThread = thread;
        }

        /// <summary>
        /// Plain, case-sensitive replacements of fixed placeholders with subcontractor and period
        /// values; any other bracketed text is left as it is. For example, "[period-end-date]" for
        /// a period ending 5 April becomes "05-04-" followed by the year. PayDate.Value throws when
        /// the payslip has no pay date.
        /// </summary>
        private static string FillSmartText(string text, SubcontractorPayslip payslip)
        {
            text = text.Replace("[trading-name]", payslip.Subcontractor.TradingName);
            text = text.Replace("[first-name]", payslip.Subcontractor.Name);
            text = text.Replace("[surname]", payslip.Subcontractor.Surname);
            text = text.Replace("[works-number]", payslip.Subcontractor.WorksNumber);
            text = text.Replace("[period-type]", EnumUtilities.GetDescription(payslip.Subcontractor.TaxPeriodTypeId));
            text = text.Replace("[period-number]", payslip.TaxPeriodNumber.ToString());
            text = text.Replace("[period-end-date]", payslip.TaxPeriodEndDate.ToString("dd-MM-yyyy"));
            text = text.Replace("[pay-date]", payslip.PayDate.Value.ToString("dd-MM-yyyy"));
            return text;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = false;
            Close();    
        }

        /// <summary>
        /// Stops any running export after its current file by setting the cancel flag, and shows
        /// the idle form at once; a later export clears the flag.
        /// </summary>
        private void ResetButton_Click(object sender, RoutedEventArgs args)
        {
            _isCancelled = true;
            State = ExportDialogState.Idle;
        }

        private IEnumerable<SubcontractorPayslip> GetRelevantPayslips()
        {
            // In subcontractor mode the selected items are payslips themselves. In period mode
            // each selected item is replaced by its subcontractor's payslip for that period. Items
            // that give no payslip are dropped. The query is lazy, so it reads the selection only
            // when enumerated.
            return PayslipSelectionListControl.GetSelectedPayslips().Select(e => Period == null ? e as SubcontractorPayslip : e.Subcontractor.GetPayslip(Period)).Where(e => e != null);
        }

    }
}
