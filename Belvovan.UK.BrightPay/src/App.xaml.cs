using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data.Entity;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Threading;
using Microsoft.Win32;
using Newtonsoft.Json;
using NLog;
using NLog.Config;
using NLog.Targets;
using Belvovan.BrightPay.Cloud.Client;
using Belvovan.BrightPay.Cloud.Client.Async;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Properties;
using Belvovan.UK.BrightPay.UI;
using Belvovan.UK.BrightPay.UI.Employers;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents.Email;
using Belvovan.Utilities.Licensing;
using Belvovan.Windows;
using Belvovan.Windows.Licensing;

namespace Belvovan.UK.BrightPay
{
    /// <summary>
    /// The UK desktop payroll program: opens the employer file named on the command line (or
    /// chosen by the user) in a main window, one window per employer, and holds what the windows
    /// share: the licence, the recent files and e-mail recipients, the cloud client, the culture and
    /// the export and data folders. It quits when the last window closes.
    /// </summary>
    public partial class App : ILicensedApplication, IApplicationWithCloudClient
    {
        private const string Title = "BrightPay 2025/26";

        /// <summary>
        /// Trial is where every installation starts and lasts 60 days; a Standard licence is
        /// registered to one employer PAYE reference ("office number/reference number"), a Bureau
        /// licence to the employers it holds slots for.
        /// </summary>
        private static readonly List<LicenceType> LicenceTypes = new List<LicenceType>
            {
                new LicenceType("Trial") { IsDefault = true, Ticks = TimeSpan.FromDays(60).Ticks },
                new LicenceType("Standard", true, null, true, null) { ItemDescription = "Employee" },
                new LicenceType("Bureau", true, null, false, null) { ItemDescription = "Employer" }
            };

        public const string MailServerTermsOfUse = "Emails are sent through the BrightPay mail server to the recipients you give. You are responsible for the addresses you enter and for having the consent of your employees and subcontractors to receive their documents by email. Messages and attachments are not kept once they have been delivered.";

        private Licence _licence;
        private CloudClient _cloudClient;
        private List<RecentFile> _recentFiles;
        private List<RecentEmailRecipient> _recentEmailRecipients;

        public static CultureInfo CultureInfo { get; } = new CultureInfo("en-GB");

        public event EventHandler<ItemEventArgs<Licence>> LicenceChanged;
        public event EventHandler ApplicationSettingsChanged;
        public event EventHandler RecentFilesChanged;
        public event EventHandler EmployeeNameDisplayStyleChanged;
        public event EventHandler EmployeeOrderingMethodChanged;
        public event EventHandler SubcontractorNameDisplayStyleChanged;
        public event EventHandler SubcontractorOrderingMethodChanged;

        #region Licence

        public string LicenceString
        {
            get
            {
                string filePath = GetLicenceFilePath();
                return filePath != null ? (File.Exists(filePath) ? File.ReadAllText(filePath) : null) : Settings.Default.LicenceString;
            }
            set
            {
                string filePath = GetLicenceFilePath();
                if (filePath != null) File.WriteAllText(filePath, value);
                else
                {
                    Settings.Default.LicenceString = value;
                    Settings.Default.Save();
                }
            }
        }

        /// <summary>
        /// A licence folder set in the advanced preferences (e.g. on a network share) holds the
        /// licence for every computer that uses it; otherwise it is kept in the user's settings.
        /// </summary>
        private static string GetLicenceFilePath()
        {
            return string.IsNullOrEmpty(Settings.Default.LicenceFolderPath) || !Directory.Exists(Settings.Default.LicenceFolderPath) ? null : Path.Combine(Settings.Default.LicenceFolderPath, "Licence.txt");
        }

        public DateTime FirstRunDateTime
        {
            get
            {
                if (string.IsNullOrEmpty(Settings.Default.FirstRunDateTime))
                {
                    Settings.Default.FirstRunDateTime = DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture);
                    Settings.Default.Save();
                }

                return DateTime.Parse(Settings.Default.FirstRunDateTime, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }
        }

        public Licence Licence => _licence ?? (_licence = this.ReadLicenceString(LicenceTypes));

        public string ActivationUrl => ConfigurationManager.AppSettings["Licence.Url"];

        public int ProductId => int.Parse(ConfigurationManager.AppSettings["Licence.ProductId"] ?? "0", CultureInfo.InvariantCulture);

        public string LicenceTypeName => Licence.Type.Name;

        public string LicenceKey => Licence.Key;

        public string LicenceReference => Licence.Reference;

        public int? LicenceNumberOfItems => Licence.NumberOfItems;

        public bool LicenceIsExpired => Licence.IsExpired();

        public int LicenceNumberOfDaysRemaining => Licence.GetNumberOfDaysRemaining();

        public bool IsTrialVersion()
        {
            return Licence.Type.Name == "Trial";
        }

        public bool IsStandardVersion()
        {
            return Licence.Type.Name == "Standard";
        }

        /// <summary>
        /// A Standard licence on the file of the employer whose PAYE reference it is registered to.
        /// </summary>
        public bool IsStandardVersion(Entities entities)
        {
            return IsStandardVersion() && entities?.Employer != null && string.Equals((Licence.Reference ?? string.Empty).Trim(), (entities.Employer.FullPayeReference ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase);
        }

        public bool IsBureauVersion()
        {
            return Licence.Type.Name == "Bureau";
        }

        /// <summary>
        /// BrightPay Connect needs a licence in force for the employer: not an expired one, not a
        /// trial, and a Standard licence only for its own employer.
        /// </summary>
        public bool IsConnectPrevented(Entities entities)
        {
            return LicenceIsExpired || IsTrialVersion() || IsStandardVersion() && !IsStandardVersion(entities);
        }

        /// <summary>
        /// The employees that count against a Standard licence on <paramref name="date"/>: those
        /// started by then and not left before it.
        /// </summary>
        public int GetNumberOfEmployeesForLicence(Entities entities, DateTime date)
        {
            return entities.Employees.Where(e => (e.StartDate == null || e.StartDate <= date) && (e.LeaveDate == null || e.LeaveDate >= date)).Count();
        }

        /// <summary>
        /// Whether <paramref name="numberOfEmployees"/> more employees fit in a Standard licence's
        /// limit; when they don't, the user is told why (with <paramref name="additionalInformation"/>
        /// when given) and false is returned.
        /// </summary>
        public bool CanAddEmployee(Entities entities, int numberOfEmployees, System.Windows.Window owner, string additionalInformation)
        {
            if (numberOfEmployees <= 0 || !IsStandardVersion(entities) || LicenceNumberOfItems == null) return true;

            int total = GetNumberOfEmployeesForLicence(entities, DateTime.Today) + numberOfEmployees;
            if (total <= LicenceNumberOfItems.Value) return true;

            new MessageDialog
                {
                    Title = Title,
                    Message = string.Format("Your {0} licence is restricted to {1} active employees.", Licence.Type.Name, LicenceNumberOfItems.Value.ToWordString()),
                    AdditionalInformation = additionalInformation ?? "To continue, you must upgrade your licence.",
                    Owner = owner ?? Windows.OfType<MainWindow>().FirstOrDefault(e => e.Entities == entities)
                }.ShowDialog();
            return false;
        }

        /// <summary>
        /// Asks for the licence key purchased and, for a Standard licence, the employer PAYE reference
        /// it is for, and activates it with the activation server.
        /// </summary>
        public void ShowLicenceDialog()
        {
            System.Windows.Window owner = Windows.OfType<System.Windows.Window>().FirstOrDefault(e => e.IsActive);
            var keyDialog = new TextPromptDialog
                {
                    Title = Title,
                    Message = string.Format("Your licence: {0}{1}", Licence.Type.Name, Licence.IsExpired() ? " (expired)" : null),
                    AdditionalInformation = "Enter the licence key you purchased to activate it.",
                    OkButtonLabel = "Next",
                    Owner = owner
                };
            if (keyDialog.ShowDialog() != true) return;

            var referenceDialog = new TextPromptDialog
                {
                    Title = Title,
                    Message = "Enter the Employer PAYE Reference of a Standard licence.",
                    AdditionalInformation = "Leave it empty for a Bureau licence.",
                    AllowEmptyValue = true,
                    OkButtonLabel = "Activate",
                    Owner = owner
                };
            if (referenceDialog.ShowDialog() != true) return;

            string reference = (referenceDialog.Value ?? string.Empty).Trim();
            LicenceType licenceType = reference.Length > 0 ? LicenceTypes[1] : LicenceTypes[2];
            LicenceResult result = Licence.Activate(ActivationUrl, ProductId, licenceType, keyDialog.Value, reference);

            if (!result.IsSuccess)
            {
                new MessageDialog { Title = Title, Message = result.ErrorMessage, AdditionalInformation = result.ErrorAdditionalInstructions, Owner = owner }.ShowDialog();
                return;
            }

            this.WriteLicenceString(Licence);
            LicenceChanged?.Invoke(this, new ItemEventArgs<Licence>(Licence));
        }

        #endregion

        #region Cloud

        public CloudClient CloudClient => _cloudClient ?? (_cloudClient = new CloudClient());

        public string CloudDialogTitle => "BrightPay Connect";

        /// <summary>
        /// BrightPay Connect for the UK tax year: the employee requests service polls the payrolls
        /// linked to the open employers, and the employers of the signed in account are retrieved
        /// for the link reminder.
        /// </summary>
        private void StartCloud()
        {
            // The data files are object contexts, which do not load the Entity Framework settings
            // app.config names (CloudDbConfiguration); they are loaded before the first opens, so
            // that the cloud database has them too.
            DbConfiguration.LoadConfiguration(typeof(App).Assembly);
            CloudContext.JurisdictionCode = "UK";
            CloudContext.YearEnding = Belvovan.UK.Workings.Constants.StartOfFollowingPayrollCalendar.Year;
            // Asked from the service's thread; the wait is bounded, as the program's exit waits for that thread.
            CloudService.GetOpenPayrollsCallback = () => Dispatcher.Invoke(() => Windows.OfType<MainWindow>().Where(e => e.Entities != null).Select(e => (IContext)e.Entities).ToList(), DispatcherPriority.Normal, CancellationToken.None, TimeSpan.FromSeconds(5)) ?? new List<IContext>();
            CloudService.StartServices();
            CloudClient.ValidatedEmployer += (s, a) => OnValidatedEmployer(a.Identity);
            CloudClient.ValidateEmployerFailed += (s, a) => OnValidatedEmployer(a.Identity);
            if (CloudClient.IsSignedIn)
                CloudClient.RetrieveEmployers();
        }

        /// <summary>
        /// Once an employer window has opened its file, the file's link to BrightPay Connect is
        /// checked; the window then reminds of a link due for the tax year and opens its edit session.
        /// </summary>
        private void MainWindow_Opened(object sender, EventArgs args)
        {
            var window = (MainWindow)sender;
            if (CloudClient.IsSignedIn && !string.IsNullOrEmpty(window.Entities.Employer.CloudId))
                CloudClient.ValidateEmployer(window.Entities.FilePath, window.Entities);
        }

        private void OnValidatedEmployer(string filePath)
        {
            IWindowWithCloudContext window = Windows.OfType<MainWindow>().FirstOrDefault(e => e.Entities?.FilePath == filePath);
            window?.OnValidatedConnectEmployer();
        }

        /// <summary>
        /// Saves the downloaded backup as the employer's file, where the user chooses, and opens it.
        /// </summary>
        public void CloudRestoreBackup(string cloudId, string employerFileName, string backupPath)
        {
            var dialog = new SaveFileDialog
                {
                    Title = CloudDialogTitle,
                    Filter = "BrightPay 2025/26 Employer Data Files|*.bpuk25",
                    InitialDirectory = GetDataPath(),
                    FileName = employerFileName,
                    OverwritePrompt = true,
                    AddExtension = true
                };
            if (dialog.ShowDialog() != true) return;

            MainWindow openWindow = Windows.OfType<MainWindow>().FirstOrDefault(e => string.Equals(e.Entities?.FilePath, dialog.FileName, StringComparison.OrdinalIgnoreCase));
            openWindow?.CloseWithoutWarnings();

            File.Copy(backupPath, dialog.FileName, true);
            OpenEmployer(dialog.FileName);
        }

        /// <summary>
        /// Uploads the employer file to BrightPay Connect; the file is open only while it uploads.
        /// </summary>
        public void SynchroniseFile(string path)
        {
            Entities entities = Entities.FromFile(path);
            entities.Initialise(false);

            EventHandler<CloudClientEventArgs> synchronised = null;
            EventHandler<SynchroniseFailedEventArgs> failed = null;
            Action done = () =>
            {
                CloudClient.SynchronisedEmployer -= synchronised;
                CloudClient.SynchroniseFailed -= failed;
                entities.Shutdown();
            };
            synchronised = (s, a) => { if (a.Identity == path) done(); };
            failed = (s, a) => { if (a.Identity == path) done(); };
            CloudClient.SynchronisedEmployer += synchronised;
            CloudClient.SynchroniseFailed += failed;
            CloudClient.Synchronise(path, entities, true);
        }

        #endregion

        #region Recent files and e-mail recipients

        public List<RecentFile> RecentFiles
        {
            get
            {
                if (_recentFiles == null)
                    _recentFiles = (Settings.Default.RecentFiles ?? string.Empty).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(RecentFile.FromString).Where(e => e != null).ToList();
                return _recentFiles;
            }
        }

        /// <summary>Puts the file at the top of the recent files.</summary>
        public void AddRecentFile(string filePath)
        {
            RecentFiles.RemoveAll(e => string.Equals(e.FilePath, filePath, StringComparison.OrdinalIgnoreCase));
            RecentFile recentFile = RecentFile.FromFilePath(filePath);
            if (recentFile != null) RecentFiles.Insert(0, recentFile);
            OnRecentFilesChanged();
        }

        public void OnRecentFilesChanged()
        {
            Settings.Default.RecentFiles = string.Join("\n", RecentFiles.Select(e => e.ToString()));
            Settings.Default.Save();
            RecentFilesChanged?.Invoke(this, EventArgs.Empty);
        }

        public List<RecentEmailRecipient> RecentEmailRecipients
        {
            get
            {
                if (_recentEmailRecipients == null)
                    _recentEmailRecipients = string.IsNullOrEmpty(Settings.Default.RecentEmailRecipients)
                        ? new List<RecentEmailRecipient>()
                        : JsonConvert.DeserializeObject<List<Dictionary<string, object>>>(Settings.Default.RecentEmailRecipients).Select(RecentEmailRecipient.FromDictionary).ToList();
                return _recentEmailRecipients;
            }
        }

        public void OnRecentEmailRecipientsChanged()
        {
            Settings.Default.RecentEmailRecipients = JsonConvert.SerializeObject(RecentEmailRecipients.Select(e => e.ToDictionary()).ToList());
            Settings.Default.Save();
        }

        #endregion

        #region Settings

        public void OnApplicationSettingsChanged()
        {
            ApplicationSettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        public void OnEmployeeNameDisplayStyleChanged()
        {
            EmployeeNameDisplayStyleChanged?.Invoke(this, EventArgs.Empty);
        }

        public void OnEmployeeOrderingMethodChanged()
        {
            EmployeeOrderingMethodChanged?.Invoke(this, EventArgs.Empty);
        }

        public void OnSubcontractorNameDisplayStyleChanged()
        {
            SubcontractorNameDisplayStyleChanged?.Invoke(this, EventArgs.Empty);
        }

        public void OnSubcontractorOrderingMethodChanged()
        {
            SubcontractorOrderingMethodChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sorts a list of employees, or of items whose employee is at <paramref name="employeePath"/>
        /// (e.g. "Item.Employee."), as the user chose. Unless <paramref name="isAppended"/>, the
        /// list's other sort orders are dropped first.
        /// </summary>
        public static void ApplyEmployeeOrderingMethod(CollectionViewSource viewSource, string employeePath = null, bool isAppended = false)
        {
            string prefix = employeePath ?? string.Empty;
            string[] names;
            switch (Settings.Default.EmployeeOrderingMethod)
            {
                case EmployeeOrderingMethod.Name:
                    names = new[] { "Name", "Surname" };
                    break;
                case EmployeeOrderingMethod.Surname:
                    names = new[] { "Surname", "Name" };
                    break;
                case EmployeeOrderingMethod.WorksNumber:
                    names = new[] { "SortableWorksNumber", "Name" };
                    break;
                default:
                    names = new[] { "NationalInsuranceNumber", "Surname" };
                    break;
            }

            ApplySortDescriptions(viewSource, prefix, names, isAppended);
        }

        /// <summary>
        /// Sorts a list of subcontractors, or of items whose subcontractor is at
        /// <paramref name="subcontractorPath"/>, as the user chose, after any other sort orders.
        /// </summary>
        public static void ApplySubcontractorOrderingMethod(CollectionViewSource viewSource, string subcontractorPath)
        {
            string prefix = subcontractorPath ?? string.Empty;
            string[] names;
            switch (Settings.Default.SubcontractorOrderingMethod)
            {
                case SubcontractorOrderingMethod.Utr:
                    names = new[] { "Utr", "TradingName" };
                    break;
                case SubcontractorOrderingMethod.NinoOrCrn:
                    names = new[] { "NinoOrCrn", "TradingName" };
                    break;
                case SubcontractorOrderingMethod.WorksNumber:
                    names = new[] { "WorksNumber", "TradingName" };
                    break;
                default:
                    names = new[] { "TradingName" };
                    break;
            }

            ApplySortDescriptions(viewSource, prefix, names, true);
        }

        private static void ApplySortDescriptions(CollectionViewSource viewSource, string prefix, string[] names, bool isAppended)
        {
            if (!isAppended) viewSource.SortDescriptions.Clear();
            else
                foreach (SortDescription sortDescription in viewSource.SortDescriptions.Where(e => e.PropertyName.StartsWith(prefix, StringComparison.Ordinal) && names.Contains(e.PropertyName.Substring(prefix.Length))).ToList())
                    viewSource.SortDescriptions.Remove(sortDescription);

            foreach (string name in names)
                viewSource.SortDescriptions.Add(new SortDescription(prefix + name, ListSortDirection.Ascending));
        }

        #endregion

        #region Folders

        /// <summary>Where employer files are kept unless the user chose another folder.</summary>
        public static string GetDataPath()
        {
            string path = !string.IsNullOrEmpty(Settings.Default.DataPath) ? Settings.Default.DataPath : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BrightPay");
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Where documents are exported unless the user chose another folder.</summary>
        public static string GetExportPath()
        {
            string path = !string.IsNullOrEmpty(Settings.Default.PayslipExportPath) ? Settings.Default.PayslipExportPath : Path.Combine(GetDataPath(), "Exports");
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// The export folder of one kind of document of an employer file, e.g.
        /// "...\Exports\Acme Ltd\Payslips".
        /// </summary>
        public static string GetExportPath(string filePath, string folderName)
        {
            string path = Path.Combine(GetExportPath(), Path.GetFileNameWithoutExtension(filePath) ?? string.Empty, folderName);
            Directory.CreateDirectory(path);
            return path;
        }

        public string LogFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BrightPay", "Logs");

        /// <summary>Logs from the level chosen in the advanced preferences on.</summary>
        public void UpdateEffectiveLogLevel()
        {
            switch (Settings.Default.LogLevel)
            {
                case LogItemLevel.Error:
                    LogManager.GlobalThreshold = NLog.LogLevel.Error;
                    break;
                case LogItemLevel.Warn:
                    LogManager.GlobalThreshold = NLog.LogLevel.Warn;
                    break;
                case LogItemLevel.Debug:
                    LogManager.GlobalThreshold = NLog.LogLevel.Debug;
                    break;
                case LogItemLevel.Verbose:
                    LogManager.GlobalThreshold = NLog.LogLevel.Trace;
                    break;
                default:
                    LogManager.GlobalThreshold = NLog.LogLevel.Info;
                    break;
            }
        }

        #endregion

        public static void NavigateToUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return;
            try
            {
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                LogItem.Log(ExceptionUtilities.Log(ex, "Failed to open " + url + "."), LogItemLevel.Warn);
            }
        }

        public void CollectGarbage()
        {
            GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>The program ends when the given window, the last one open, closes.</summary>
        public void QuitIfLastWindow(System.Windows.Window window)
        {
            if (window == null)
            {
                if (Windows.Count == 0) Shutdown();
                return;
            }

            window.Closed += (s, a) => Dispatcher.BeginInvoke(new Action(() =>
            {
                if (Windows.Count == 0) Shutdown();
            }));
        }

        /// <summary>Opens the employer file in a window of its own, or brings its window forward.</summary>
        public void OpenEmployer(string filePath)
        {
            MainWindow openWindow = Windows.OfType<MainWindow>().FirstOrDefault(e => string.Equals(e.Entities?.FilePath, filePath, StringComparison.OrdinalIgnoreCase));
            if (openWindow != null)
            {
                openWindow.Reopen();
                return;
            }

            var mainWindow = new MainWindow(filePath);
            mainWindow.Opened += MainWindow_Opened;
            QuitIfLastWindow(mainWindow);
            mainWindow.Show();
            AddRecentFile(filePath);
        }

        /// <summary>
        /// Writes a new employer file holding the employer and the given items (its departments and
        /// so on) and opens it; the new employer window that asked is then closed.
        /// </summary>
        public void CreateAndOpenEmployer(string filePath, Employer employer, params IEnumerable[] collections)
        {
            Entities.CreateDataFile(filePath, employer, collections.Where(e => e != null).ToArray());
            OpenEmployer(filePath);
            foreach (NewEmployerWindow window in Windows.OfType<NewEmployerWindow>().Where(e => e.IsUiLocked).ToList())
                window.Close();
        }

        private void Application_Startup(object sender, StartupEventArgs args)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo;
            Thread.CurrentThread.CurrentUICulture = CultureInfo;
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.IetfLanguageTag)));

            var configuration = new LoggingConfiguration();
            configuration.AddRule(NLog.LogLevel.Trace, NLog.LogLevel.Fatal, new FileTarget("file") { FileName = Path.Combine(LogFolder, "BrightPay.log") });
            LogManager.Configuration = configuration;
            UpdateEffectiveLogLevel();
            StartCloud();

            string filePath = args.Args.FirstOrDefault();
            if (filePath == null)
            {
                var dialog = new OpenFileDialog { Title = Title, Filter = "BrightPay 2025/26 Employer Data Files|*.bpuk25|All Files (*.*)|*.*", InitialDirectory = GetDataPath(), CheckFileExists = true };
                if (dialog.ShowDialog() != true)
                {
                    var newEmployerWindow = new NewEmployerWindow();
                    QuitIfLastWindow(newEmployerWindow);
                    newEmployerWindow.Show();
                    return;
                }

                filePath = dialog.FileName;
            }

            OpenEmployer(filePath);
        }

        private void Application_Exit(object sender, ExitEventArgs args)
        {
            CloudService.StopServices();
            LogManager.Shutdown();
        }
    }
}
