/*
 * Drives a WPF dialog that exports closed payslips as separate PDF files into a chosen folder,
 * either for one period or for one employee depending on what the DataContext holds. Loading fills
 * the selection list and records whether the data context already had unsaved changes, and closing
 * saves only when it did not. The export button checks the input, filters the selection and
 * prepares an XML data map from the employer's template. It then hands the files to a background
 * STA thread that renders each payslip to XPS, converts it to PDF (optionally password-protected)
 * and stamps its export date. Run numbers and a cancel flag let the UI thread stop a worker and
 * ignore state updates from runs that have been replaced.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Documents;
using Belvovan.Windows.Validation;
using Path = System.IO.Path;

namespace Belvovan.UK.BrightPay.UI.Payroll
{    
    public partial class ExportPayslipsDialog
    {
        /// <summary>
        /// True when the data context already held unsaved changes as the dialog loaded;
        /// Window_Closing then skips saving so those earlier changes are not committed by this
        /// dialog.
        /// </summary>
        private bool _alreadyHasChanges;
        /// <summary>
        /// Set by the reset button and checked by the worker only between payslips, so a file
        /// already being written is finished before the run stops.
        /// </summary>
        private volatile bool _isCancelled;
        /// <summary>
        /// Incremented by the UI thread for each export run. A worker whose run is no longer the
        /// latest stops and leaves the dialog state alone.
        /// </summary>
        private volatile int _exportRun;
        /// <summary>
        /// The most recently started worker; the next run captures it and joins it before writing
        /// its own files.
        /// </summary>
        private Thread _exportThread;

        public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(ExportDialogState), typeof(ExportPayslipsDialog));
        public static readonly DependencyProperty DirectoryPathProperty = DependencyProperty.Register("DirectoryPath", typeof(string), typeof(ExportPayslipsDialog));

        #region Public Properties

        public ObservableCollection<Payslip> Payslips { get; set; }

        public ExportDialogState State
        {
            get => (ExportDialogState)GetValue(StateProperty);
            set => SetValue(StateProperty, value);
        }

        public string DirectoryPath
        {
            get => (string)GetValue(DirectoryPathProperty);
            set => SetValue(DirectoryPathProperty, value);
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// The dialog works in period mode or employee mode, chosen by the DataContext type;
        /// Window_Loaded tests Period first.
        /// </summary>
        private Period Period => DataContext as Period;

        private Employee Employee => DataContext as Employee;

        #endregion

        #region Initialization

        public ExportPayslipsDialog()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribing makes this setup, including the Closing subscription, run only once
            // even if the window is loaded again.
            Loaded -= Window_Loaded;

            DirectoryPath = App.GetExportPath(Entities.FilePath, "Payslips");

            _alreadyHasChanges = Entities.HasChanges(false);

            Closing += Window_Closing;

            if (Period != null)
            {
                Title = string.Format("Export Payslips ({0} Ending {1})", Period.Type.Name, Period.EndDateDMMMM);

                // Only closed payslips whose PrePayingPeriodNumber has no value are offered for a
                // period.
                PayslipSelectionListControl.AddRange(Period.Payslips.Where(e => !e.IsOpen && !e.PrePayingPeriodNumber.HasValue), false);
            }
            else if (Employee != null)
            {
                Title = string.Format("Export Payslips ({0} {1})", Employee.Name, Employee.Surname);

                PayslipSelectionListControl.IsEmployeeOrderingDisabled = true;

                PayslipSelectionListControl.AddRange(Employee.GetClosedPayslips(), false);
            }

            TemplateComboBox.ItemsSource = new List<DesignTemplate>
            {
                new DesignTemplate("BrightPay-A5", "BrightPay - A5", "One A5 payslip per document.", "/Resources/Templates/Payslip/BrightPay-A5-ExportPreview.png", false, false)
            };
        }

        /// <summary>
        /// Payslip LastExportedDate values set by the worker are persisted here, but only if
        /// nothing was unsaved before the dialog opened.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs args)
        {
            if (!_alreadyHasChanges)
            {
                Entities.SaveChanges();
            }
        }

        private void BrowseDocumentExportPathButton_Click(object sender, RoutedEventArgs args)
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog
            {
                Description      = "Select a directory.",
                SelectedPath     = Directory.Exists(DirectoryPath) ? DirectoryPath : Directory.Exists(App.GetExportPath()) ? App.GetExportPath() : null
            };

            // A cancelled dialog, an empty choice or a folder that no longer exists leaves
            // DirectoryPath unchanged.
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK || string.IsNullOrEmpty(dialog.SelectedPath) || !Directory.Exists(dialog.SelectedPath))
            {
                return;
            }

            DirectoryPath = dialog.SelectedPath;
        }

        private void MenuItem_Click(object sender, RoutedEventArgs args)
        {
            var menuItem = (MenuItem)sender;
            // Walks from the menu item to its context menu, then to the element it was opened on,
            // up to the enclosing DockPanel and across to the TextBox that follows it; the menu
            // item's Tag holds the token to insert.
            var textBox  = menuItem.FindAncestor<ContextMenu>().PlacementTarget.FindAncestor<DockPanel>().GetNextSibling<TextBox>();

            textBox.SelectedText = (string)menuItem.Tag;

            // A TextBox binding normally updates on lost focus, so the inserted token is pushed to
            // the source at once.
            textBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }

        private void ExportButton_Click(object sender, RoutedEventArgs args)
        {
            if (!this.Validate(false))
            {
                return;
            }

            var employer = Entities.Employer;

            // When the employer ignores zero payslips, only payslips with Pay above 0 remain, so a
            // negative pay is dropped as well; for example pays of 0.00, 120.50 and -5.00 leave
            // just the 120.50 payslip.
            var payslips = PayslipSelectionListControl.GetSelectedPayslips().Where(e => !Entities.Employer.PayslipIsIgnoringZeroPayslips || e.Pay > 0.0m).ToArray();

            if (!payslips.Any())
            {
                var dialog = new MessageDialog
                {
                    Title              = "BrightPay 2017/18",
                    Message            = "All the selected payslips are 'zero' payslips.",
                    AdditionalInformation = "You have chosen to ignore 'zero' payslips, and so none are to be exported."
                };

                dialog.Owner = this;
                dialog.ShowDialog();

                return;
            }

            if (!Directory.Exists(DirectoryPath))
            {
                var dialog = new MessageDialog
                {
                    Title   = "BrightPay 2017/18",
                    Message = "The specified folder does not exist."
                };

                dialog.Owner = this;
                dialog.ShowDialog();

                return;
            }

            var directoryPath = DirectoryPath;
            var tempDirectoryPath = System.IO.Path.GetTempPath();
            var xmlDataMap = new XmlDocument();
            
            // The map file and the page XAML at the later AddPageFromResource call are both named
            // after the employer's PayslipExportTemplate, so the two must exist as a pair.
            xmlDataMap.Load(App.GetResourceStream(new Uri($"pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/Payslip/{employer.PayslipExportTemplate}.map.xml")).Stream);

            // Logo placeholders are replaced with the temp logo file path once, in the shared map
            // used for every payslip; if no logo file is returned the placeholders stay as they
            // are.
            var xmlImageNodes = xmlDataMap.SelectNodes("//Image[@Source='{EmployerLogo}']");

            if (xmlImageNodes != null && xmlImageNodes.Count > 0)
            {
                var employerLogoFile = Entities.Employer.SaveLogoTempFile(false);

                if (employerLogoFile != null)
                {
                    foreach (XmlElement xmlImageNode in xmlImageNodes)
                    {
                        xmlImageNode.SetAttribute("Source", employerLogoFile);
                    }
                }
            }

            State        = ExportDialogState.Exporting;
            _isCancelled = false;
            // The worker keeps its own run number; any later click increments _exportRun, which
            // makes this worker stop at its next check and skip all state writes.
            var exportRun = ++_exportRun;
            // Read before _exportThread is replaced at the end of this method, so the new worker
            // waits for exactly the previous one.
            var previousThread = _exportThread;

            var thread = new Thread(() =>
            {
                // Wait for an earlier run's worker to stop before writing any files.
                previousThread?.Join();
                Thread.Sleep(1000);

                // One UTC timestamp is shared by every payslip exported in this run.
                var exportDate = DateTime.UtcNow;
                
                try
                {
                    foreach (var payslip in payslips)
                    {
                        if (_isCancelled || exportRun != _exportRun)
                        {
                            // A cancelled run resets the state to Idle only if no newer run has
                            // started, so it cannot overwrite that run's Exporting state.
                            Dispatcher.Invoke(new Action(() => { if (exportRun == _exportRun) State = ExportDialogState.Idle; }));

                            return;
                        }
                        
                        // Runs of whitespace in the name pattern collapse to one space before
                        // tokens are filled, then invalid filename characters are removed; for
                        // example "[surname]   [period-number]" with surname Smith and period 5
                        // becomes "Smith 5".
                        var fileName = FileUtilities.RemoveInvalidFilenameCharacters(FillSmartText(Regex.Replace(employer.PayslipExportFileName, "\\s+", " "), payslip), string.Empty);
                        var fileFullName = Path.Combine(directoryPath, fileName);

                        // The check is case-sensitive, so "Smith.PDF" becomes "Smith.PDF.pdf".
                        if (!fileFullName.EndsWith(".pdf"))
                        {
                            fileFullName += ".pdf";
                        }

                        // With no temp folder the scratch path is null and the XPS is written
                        // directly to the final file path.
                        var scratchFilePath = string.IsNullOrEmpty(tempDirectoryPath) ? null : Path.Combine(tempDirectoryPath, Guid.NewGuid().ToString("N") + ".tmp");
                        var documentBuilder = new FixedDocumentBuilder(MeasurementUnit.Inches);

                        documentBuilder.AddPageFromResource($"pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/Payslip/{employer.PayslipExportTemplate}.xaml");

                        documentBuilder.Map(xmlDataMap, (Dictionary<string, object>)payslip.GetPrintablePayslip(), 0);

                        using (var xpsDocument = new System.Windows.Xps.Packaging.XpsDocument(scratchFilePath ?? fileFullName, FileAccess.Write))
                        {
                            var documentXpsWriter = System.Windows.Xps.Packaging.XpsDocument.CreateXpsDocumentWriter(xpsDocument);

                            documentXpsWriter.Write(documentBuilder.FixedDocument);

                            xpsDocument.Close();
                        }

                        // Protected output goes XPS to a temp PDF, is reopened for modification to
                        // set the employee's user password, and is then saved to the final path;
                        // employees without a password get an unprotected PDF.
                        if (employer.PayslipIsPasswordProtected && !string.IsNullOrEmpty(payslip.Employee.DocumentPassword))
                        {
                            var scratchPdfFilePath = Path.Combine(tempDirectoryPath, Guid.NewGuid().ToString("N") + ".tmp");

                            PdfSharp.Xps.XpsConverter.Convert(scratchFilePath, scratchPdfFilePath, 0);

                            var pdfDocument = PdfSharp.Pdf.IO.PdfReader.Open(scratchPdfFilePath, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Modify);
                            var pdfSecuritySettings = pdfDocument.SecuritySettings;

                            pdfSecuritySettings.UserPassword = payslip.Employee.DocumentPassword;

                            pdfDocument.Save(fileFullName);

                            try
                            {
                                File.Delete(scratchPdfFilePath);
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            Console.WriteLine("Converting to PDF document...");

                            PdfSharp.Xps.XpsConverter.Convert(scratchFilePath, fileFullName, 0);
                        }

                        documentBuilder.RemoveAllChildren();

                        // Blocks until the document's dispatcher has run its queued work above
                        // Background priority, letting pending work from the removed page finish
                        // before the next payslip is built.
                        documentBuilder.FixedDocument.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new System.Windows.Threading.DispatcherOperationCallback(delegate { return null; }), null);

                        if (!string.IsNullOrEmpty(scratchFilePath))
                        {
                            try
                            {
                                File.Delete(scratchFilePath);
                            }
                            catch
                            {
                            }
                        }
                        
                        // Set only after the file is written, so a failure leaves this payslip's
                        // date unchanged while earlier ones in the run keep theirs.
                        payslip.LastExportedDate = exportDate;
                    }

                    Dispatcher.Invoke(new Action(() => { if (exportRun == _exportRun) State = ExportDialogState.Exported; }));
                }
                catch
                {
                    // Any exception stops the remaining payslips; files already written stay in
                    // the folder.
                    Dispatcher.Invoke(new Action(() => { if (exportRun == _exportRun) State = ExportDialogState.Error; }));
                }
            }) { CurrentCulture = App.CultureInfo, CurrentUICulture = App.CultureInfo };

            // WPF document and visual objects need an STA thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            _exportThread = thread;
        }

        private static string FillSmartText(string text, Payslip payslip)
        {
            text = text.Replace("[first-name]", payslip.Employee.Name);
            text = text.Replace("[surname]", payslip.Employee.Surname);
            text = text.Replace("[works-number]", payslip.Employee.WorksNumber);
            text = text.Replace("[period-type]", payslip.Period.Type.Name);
            text = text.Replace("[period-number]", payslip.Period.Number.ToString());
            text = text.Replace("[period-start-date]", payslip.Period.StartDate.ToString("dd-MM-yyyy"));
            text = text.Replace("[period-end-date]", payslip.Period.EndDate.ToString("dd-MM-yyyy"));
            // PayDate is read through Value, so a payslip without a pay date throws; on the worker
            // that lands in the catch and sets the Error state.
            text = text.Replace("[pay-date]", payslip.PayDate.Value.ToString("dd-MM-yyyy"));

            return text;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = false;

            Close();
        }

        private void ResetButton_Click(object sender, RoutedEventArgs args)
        {
            // The state returns to Idle at once; the worker sees the flag before its next payslip,
            // and its own Idle update is harmless.
            _isCancelled = true;
            State        = ExportDialogState.Idle;
        }

        #endregion
    }
}
