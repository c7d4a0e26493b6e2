/*
 * Exports one PDF per selected employee into a chosen folder. On load it fills the employee list
 * and makes sure the employer's stored template identifier matches an available template. On close
 * it saves entity changes only if none were pending when the dialog opened. Export validates input
 * and loads the template's data map, then starts an STA worker thread. For each employee the
 * worker builds an XPS page, maps the employee's values into it, converts it to PDF
 * (password-protected when the employer setting and the employee's password both apply) and
 * deletes the temporary files. A run counter and a cancel flag, shared by the UI and worker
 * threads, let a reset or a newer run stop the worker and keep a stale run from changing State.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Xml;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Security;
using PdfSharp.Xps;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.Workings;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Documents;
using Belvovan.Windows.Validation;
using Application = System.Windows.Application;
using Constants = Belvovan.UK.Workings.Constants;
using MenuItem = System.Windows.Controls.MenuItem;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    /// <summary>
    /// Interaction logic for ExportP60sDialog.xaml
    /// </summary>
    public partial class ExportP60sDialog
    {
        /// <summary>
        /// Dependency-property values must be set on the dialog's own thread, so the worker thread
        /// changes State only through Dispatcher.Invoke.
        /// </summary>
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof (ExportDialogState), typeof (ExportP60sDialog));

        public ExportDialogState State
        {
            get { return (ExportDialogState)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        /// <summary>
        /// Set on load and by the browse button; ExportButton_Click copies it into a local before
        /// starting the worker, which cannot read dependency properties.
        /// </summary>
        public static readonly DependencyProperty DirectoryPathProperty = DependencyProperty.Register("DirectoryPath", typeof (string), typeof (ExportP60sDialog));

        public string DirectoryPath
        {
            get { return (string)GetValue(DirectoryPathProperty); }
            set { SetValue(DirectoryPathProperty, value); }
        }

        /// <summary>
        /// Recorded on load so that closing does not commit changes that were already pending
        /// before the dialog opened.
        /// </summary>
        private bool _alreadyHasChanges;
        /// <summary>
        /// Both fields are written on the UI thread and read by the worker, hence volatile.
        /// </summary>
        private volatile bool _isCancelled;
        /// <summary>
        /// Incremented by each export; a worker compares its captured value with this one to learn
        /// it has been superseded.
        /// </summary>
        private volatile int _exportRun;
        /// <summary>
        /// The last worker started; the next export joins it before writing any files.
        /// </summary>
        private Thread _exportThread;

        public ExportP60sDialog()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribing makes the setup below run once even if Loaded is raised again.
            Loaded -= Window_Loaded;

            DirectoryPath = App.GetExportPath(Entities.FilePath, "P60");

            // Check if we've already made changes
            _alreadyHasChanges = Entities.HasChanges();

            // Take care of saving the configuration
            Closing += Window_Closing;

            foreach (Employee employee in Employee.GetP60Employees(Entities))
            {
                _employeeSelectionListControl.Add(employee, true);
            }

            var templates = ExportP60sDialog.GetDesignTemplates();
            // With the one-entry list from GetDesignTemplates, any other stored identifier,
            // including null, is replaced by that entry's identifier.
            if (!templates.Any(e => e.Identifier == Entities.Employer.P60ExportTemplate))
            {
                Entities.Employer.P60ExportTemplate = templates.First().Identifier;
            }
            TemplateComboBox.ItemsSource = templates;
        }

        /// <summary>
        /// Each identifier names two resources under the P60 template folder: "{identifier}.xaml"
        /// for the page and "{identifier}.map.xml" for the data map.
        /// </summary>
        internal static List<DesignTemplate> GetDesignTemplates()
        {
            return new List<DesignTemplate> {
                new DesignTemplate(
                    "BrightPay",
                    "BrightPay A4",
                    "One A4 P60 Certificate per document.",
                    "/Resources/Templates/P60/BrightPay-ExportPreview.png",
                    false, false)
            };
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs args)
        {
            // If changes were pending at load time, nothing is saved here and those changes stay
            // pending.
            if (!_alreadyHasChanges)
            {
                Entities.SaveChanges();
            }
        }

        private void BrowseDocumentExportPathButton_Click(object sender, RoutedEventArgs args)
        {
            // The dialog starts in the current folder, else the default export folder, else with
            // no selection.
            var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog { Description = "Select a directory.", SelectedPath = (Directory.Exists(DirectoryPath) ? DirectoryPath : (Directory.Exists(App.GetExportPath()) ? App.GetExportPath() : null)) };
            // A cancelled dialog or a missing folder leaves DirectoryPath unchanged.
            if (folderBrowserDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK || String.IsNullOrEmpty(folderBrowserDialog.SelectedPath) || !Directory.Exists(folderBrowserDialog.SelectedPath))
            {
                return;
            }
            DirectoryPath = folderBrowserDialog.SelectedPath;
        }

        private void ExportButton_Click(object sender, RoutedEventArgs args)
        {
            if (!this.Validate())
            {
                return;
            }
            var employer = Entities.Employer;
            // GetRelevantEmployees returns a deferred LINQ query, so Any() runs the filter here
            // and the worker's foreach runs it again.
            var employees = GetRelevantEmployees();
            if (!employees.Any())
            {
                var dialog = new MessageDialog {
                    Title = "BrightPay 2017/18"
                };
                dialog.Message = String.Format("All the selected employees have not been paid in the {0} tax year.", "2017/18");
                dialog.AdditionalInformation = "You have chosen to ignore employees who have not received any pay, and so none are to be printed.";
                dialog.Owner = this;
                dialog.ShowDialog();
                return;
            }
            if (!Directory.Exists(DirectoryPath))
            {
                var dialog = new MessageDialog {
                    Title = "BrightPay 2017/18"
                };
                dialog.Message = "The specified folder does not exist.";
                dialog.Owner = this;
                dialog.ShowDialog();
                return;
            }
            // Copied into locals for the worker thread.
            string directoryPath = DirectoryPath;
            string tempDirectoryPath = Path.GetTempPath();
            var xmlDataMap = new XmlDocument();
            // Loaded once and reused for every employee in this run.
            xmlDataMap.Load(Application.GetResourceStream(new Uri(String.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P60/{0}.map.xml", Entities.Employer.P60ExportTemplate))).Stream);
            State = ExportDialogState.Exporting;
            _isCancelled = false;
            // Example: a second click raises _exportRun from 1 to 2. The first worker, holding 1,
            // sees the mismatch before its next employee and returns without touching State.
            int exportRun = ++_exportRun;
            // Captured before _exportThread is replaced, so the new worker waits only for the run
            // it follows.
            Thread previousThread = _exportThread;
            var thread = new Thread(() => {
                // Wait for an earlier export's worker to stop before writing any files.
                if (previousThread != null)
                {
                    previousThread.Join();
                }
                Thread.Sleep(1000);
                try
                {
                    foreach (var employee in employees)
                    {
                        // Check for cancellation
                        if (_isCancelled || exportRun != _exportRun)
                        {
                            // A reset has already set Idle, and a newer run owns State, so only a
                            // current run changes it here.
                            Dispatcher.Invoke(new Action(() => { if (exportRun == _exportRun) State = ExportDialogState.Idle; }));
                            return;
                        }

                        // Generate file name
                        string filename = FillSmartText(Regex.Replace(employer.P60ExportFileName, "\\s+", " "), employee).RemoveInvalidFilenameCharacters("");

                        // Combine paths
                        string filePath = Path.Combine(directoryPath, filename);
                        // The check is case-sensitive, so a name ending in ".PDF" becomes
                        // "x.PDF.pdf".
                        if (!filePath.EndsWith(".pdf"))
                        {
                            filePath += ".pdf";
                        }

                        // Work out temp file path
                        string tempFilePath = null;
                        if (!String.IsNullOrEmpty(tempDirectoryPath))
                        {
                            // Format "N" gives 32 hex digits without hyphens, a unique temporary
                            // name for the XPS file.
                            tempFilePath = Path.Combine(tempDirectoryPath, String.Concat(Guid.NewGuid().ToString("N"), ".tmp"));
                        }

                        // Create XPS document
                        var fixedDocumentBuilder = new FixedDocumentBuilder();
                        fixedDocumentBuilder.AddPageFromResource(String.Format("pack://application:,,,/Belvovan.UK.BrightPay;component/Resources/Templates/P60/{0}.xaml", Entities.Employer.P60ExportTemplate));
                        fixedDocumentBuilder.Map(xmlDataMap, employee.GetP60Dictionary());
                        // The final path is used when no temp directory is available.
                        using (var xpsDocument = new XpsDocument(tempFilePath ?? filePath, FileAccess.Write))
                        {
                            XpsDocumentWriter xpsDocumentWriter = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
                            xpsDocumentWriter.Write(fixedDocumentBuilder.FixedDocument);
                            xpsDocument.Close();
                        }

                        // Create PDF document
                        if (employer.PayslipIsPasswordProtected && !String.IsNullOrEmpty(employee.DocumentPassword))
                        {
                            string tempXpsDocumentPath = Path.Combine(tempDirectoryPath, String.Concat(Guid.NewGuid().ToString("N"), ".tmp"));
                            XpsConverter.Convert(tempFilePath, tempXpsDocumentPath, 0);
                            PdfDocument pdfDocument = PdfReader.Open(tempXpsDocumentPath, PdfDocumentOpenMode.Modify);
                            PdfSecuritySettings securitySettings = pdfDocument.SecuritySettings;
                            securitySettings.UserPassword = employee.DocumentPassword;
                            pdfDocument.Save(filePath);

                            // Remove xps file
                            try
                            {
                                File.Delete(tempXpsDocumentPath);
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            Console.WriteLine("Converting to PDF document...");
                            // The unprotected path converts straight to the final path.
                            XpsConverter.Convert(tempFilePath, filePath, 0);
                        }

                        // Cleanup
                        fixedDocumentBuilder.RemoveAllChildren();
                        // Invoking an empty callback at Background priority returns only after the
                        // document's dispatcher has run its queued work of higher priority.
                        fixedDocumentBuilder.FixedDocument.Dispatcher.Invoke(DispatcherPriority.Background, new DispatcherOperationCallback(a => null), null);
                        if (!String.IsNullOrEmpty(tempFilePath))
                        {
                            try
                            {
                                File.Delete(tempFilePath);
                            }
                            catch
                            {
                            }
                        }
                    }
                    // Reached only after every employee is written; sets Exported if this run is
                    // still current.
                    Dispatcher.Invoke(new Action(() => { if (exportRun == _exportRun) State = ExportDialogState.Exported; }));
                }
                catch (Exception)
                {
                    // Any exception stops the remaining employees and is rethrown only when a
                    // debugger is attached.
                    Dispatcher.Invoke(new Action(() => { if (exportRun == _exportRun) State = ExportDialogState.Error; }));
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }
                }
            }) { CurrentCulture = App.CultureInfo, CurrentUICulture = App.CultureInfo };
            // WPF document objects are created on this thread, and WPF requires an STA thread for
            // them.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            _exportThread = thread;
        }

        /// <summary>
        /// Placeholders are matched case-sensitively, and unknown ones stay in the text. The
        /// tax-year end date is the day before the start of the following payroll calendar,
        /// formatted dd-MM-yyyy.
        /// </summary>
        private static string FillSmartText(string text, Employee employee)
        {
            text = text.Replace("[first-name]", employee.Name);
            text = text.Replace("[surname]", employee.Surname);
            text = text.Replace("[works-number]", employee.WorksNumber);
            text = text.Replace("[tax-year-end-date]", Constants.StartOfFollowingPayrollCalendar.AddDays(-1).ToString("dd-MM-yyyy"));
            return text;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = false;
            Close();
        }

        private void ResetButton_Click(object sender, RoutedEventArgs args)
        {
            // The worker checks this flag only before each employee, so the file in progress is
            // finished. The UI shows Idle at once, and the next export clears the flag.
            _isCancelled = true;
            State = ExportDialogState.Idle;
        }

        private IEnumerable<Employee> GetRelevantEmployees()
        {
            // When P60IsIgnoringUnpaidEmployees is false, every selected employee is returned.
            return from e in _employeeSelectionListControl.GetSelectedEmployees()
                   where (!Entities.Employer.P60IsIgnoringUnpaidEmployees || e.IsPaidInTaxYear())
                   select e;
        }

        /// <summary>
        /// Inserts the clicked item's Tag into the TextBox that follows the DockPanel hosting the
        /// context menu's target. The inserted text replaces any selection.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs args)
        {
            var item = (MenuItem)sender;
            var contextMenu = item.FindAncestor<ContextMenu>();
            var dockPanel = contextMenu.PlacementTarget.FindAncestor<DockPanel>();
            var textBox = dockPanel.GetNextSibling<TextBox>();
            textBox.SelectedText = (string)item.Tag;
            // TextBox.Text updates its source on lost focus by default, so the value is pushed now
            // to keep the bound setting current.
            textBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }
    }
}
