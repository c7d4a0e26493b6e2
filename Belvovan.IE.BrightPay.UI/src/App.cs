using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using Microsoft.Win32;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Properties;
using Belvovan.IE.BrightPay.UI.Employers;
using Belvovan.Utilities;
using Belvovan.Utilities.Licensing;
using Belvovan.Windows;
using Belvovan.Windows.Licensing;

namespace Belvovan.IE.BrightPay.UI
{
    /// <summary>
    /// The IE payroll program: its folders, the employee ordering the lists share, the licence
    /// limit on employees, and opening and creating employer files. Command line: [employer file].
    /// </summary>
    public partial class App : Application, ILicensedApplication
    {
        public const string Title = "BrightPay 2026";

        public static CultureInfo CultureInfo { get; } = new CultureInfo("en-IE");

        /// <summary>
        /// Trial is where every installation starts and lasts 60 days; a Standard licence is
        /// registered to one employer, a Bureau licence to the employers it holds slots for.
        /// </summary>
        private static readonly List<LicenceType> LicenceTypes = new List<LicenceType>
            {
                new LicenceType("Trial") { IsDefault = true, Ticks = TimeSpan.FromDays(60).Ticks },
                new LicenceType("Standard", true, null, true, null) { ItemDescription = "Employee" },
                new LicenceType("Bureau", true, null, false, null) { ItemDescription = "Employer" }
            };

        private Licence _licence;

        /// <summary>
        /// The licence in force, read from the user's settings at start (the trial when none has
        /// been activated); an expired one opens no employer file and adds no employee.
        /// </summary>
        public Licence Licence => _licence ?? (_licence = this.ReadLicenceString(LicenceTypes));

        public string LicenceString
        {
            get { return Settings.Default.LicenceString; }
            set { Settings.Default.LicenceString = value; Settings.Default.Save(); }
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

        public string ActivationUrl => ConfigurationManager.AppSettings["Licence.Url"];

        public int ProductId => int.Parse(ConfigurationManager.AppSettings["Licence.ProductId"] ?? "0", CultureInfo.InvariantCulture);

        /// <summary>
        /// Opens the employer file named on the command line; without one, the recently opened
        /// employers, or (with none yet) the file the user picks, or else the new employer window.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs args)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo;
            Thread.CurrentThread.CurrentUICulture = CultureInfo;
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.IetfLanguageTag)));

            string filePath = args.Args.FirstOrDefault();
            if (filePath == null && Settings.Default.RecentlyOpenedFiles?.Count > 0)
            {
                new MainWindow().Show();
                return;
            }

            if (filePath == null)
            {
                var dialog = new OpenFileDialog { Title = Title, Filter = string.Format("BrightPay Employer Files (*.{0})|*.{0}", Entities.DataFileExtension), InitialDirectory = GetDataPath(), CheckFileExists = true };
                if (dialog.ShowDialog() != true)
                {
                    new ImportFromSageMicropayDialog().Show();
                    return;
                }

                filePath = dialog.FileName;
            }

            OpenEmployer(filePath, null);
        }

        #region Folders

        /// <summary>Where employer files are kept unless the user chose another folder.</summary>
        public static string GetDataPath()
        {
            string path = !string.IsNullOrEmpty(Settings.Default.DataPath) ? Settings.Default.DataPath : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "BrightPay Ireland");
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Where documents are exported unless the user chose another folder.</summary>
        public static string GetExportPath()
        {
            string path = !string.IsNullOrEmpty(Settings.Default.ExportPath) ? Settings.Default.ExportPath : Path.Combine(GetDataPath(), "Exports");
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// The export folder of one kind of document of an employer file, e.g.
        /// "...\Exports\Acme Ltd\Reports".
        /// </summary>
        public static string GetExportPath(string filePath, string folderName)
        {
            string path = Path.Combine(GetExportPath(), Path.GetFileNameWithoutExtension(filePath) ?? string.Empty, folderName);
            Directory.CreateDirectory(path);
            return path;
        }

        #endregion

        #region Ordering

        /// <summary>
        /// Sorts a list of employees, or of items whose employee is at <paramref name="employeePath"/>
        /// (e.g. "Item."), as the user chose. Unless <paramref name="isAppended"/>, the list's
        /// other sort orders are dropped first.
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
                case EmployeeOrderingMethod.WorksNumber:
                    names = new[] { "WorksNumber", "Surname" };
                    break;
                case EmployeeOrderingMethod.PpsNumber:
                    names = new[] { "PpsNumber", "Surname" };
                    break;
                default:
                    names = new[] { "Surname", "Name" };
                    break;
            }

            if (!isAppended)
            {
                viewSource.SortDescriptions.Clear();
            }

            foreach (string name in names)
            {
                viewSource.SortDescriptions.Add(new SortDescription(prefix + name, ListSortDirection.Ascending));
            }
        }

        #endregion

        #region Licence

        /// <summary>
        /// Whether <paramref name="numberOfEmployees"/> more active employees fit in the licence;
        /// when they don't, the user is told why and false is returned.
        /// </summary>
        public bool CanAddEmployee(Entities entities, int numberOfEmployees)
        {
            string reason = GetUnlicensedReason(entities.Employees.ToList().Count(e => e.LeaveDate == null || e.LeaveDate >= DateTime.Today) + numberOfEmployees);

            if (reason == null)
            {
                return true;
            }

            new MessageDialog
            {
                Title = Title,
                Message = "Your licence restricts you from adding more employees.",
                AdditionalInformation = reason,
                Owner = Windows.OfType<Window>().FirstOrDefault(e => e.IsActive)
            }.ShowDialog();

            return false;
        }

        /// <summary>
        /// Why an employer with this many active employees may not be worked on, or null when the
        /// licence allows it.
        /// </summary>
        private string GetUnlicensedReason(long numberOfActiveEmployees)
        {
            if (Licence == null)
            {
                return "No licence has been activated on this computer.";
            }

            if (Licence.IsExpired())
            {
                return "Your licence has expired.";
            }

            if (Licence.NumberOfItems.HasValue && numberOfActiveEmployees > Licence.NumberOfItems.Value)
            {
                return string.Format("Your licence is restricted to {0} active employees.", Licence.NumberOfItems.Value);
            }

            return null;
        }

        #endregion

        #region Employer files

        /// <summary>
        /// Opens an employer file in a main window, or calls the handler of the first check that
        /// fails: the file is missing, in use elsewhere (skipped when onLocked is null), of another
        /// year's format, the password is wrong, the licence does not cover it, or it cannot be read.
        /// </summary>
        public void OpenEmployer(string filePath, string password, Action<string> onNotExists, Action<string, string> onLocked, Action<string> onWrongPassword, Action<string, string> onUnlicensed, Action<string> onVersionError, Action<string> onFileError, string verb)
        {
            if (!File.Exists(filePath))
            {
                onNotExists(filePath);
                return;
            }

            string lockedBy = UI.MainWindow.GetLockedBy(filePath);

            if (lockedBy != null && onLocked != null)
            {
                onLocked(filePath, lockedBy);
                return;
            }

            if (!string.Equals(Path.GetExtension(filePath), "." + Entities.DataFileExtension, StringComparison.OrdinalIgnoreCase))
            {
                onVersionError(filePath);
                return;
            }

            Entities entities;

            try
            {
                if (!Entities.IsPasswordMatch(filePath, password))
                {
                    onWrongPassword(filePath);
                    return;
                }

                string reason = GetUnlicensedReason(Entities.GetNumberOfActiveEmployees(filePath));

                if (reason != null)
                {
                    onUnlicensed(filePath, reason);
                    return;
                }

                entities = Entities.FromFile(filePath);
                entities.Connection.Open();
            }
            catch (Exception ex)
            {
                onFileError(ExceptionUtilities.Log(ex));
                return;
            }

            var window = new MainWindow(entities, filePath);

            window.Show();
            window.AddRecentFile(filePath, entities.Employer);
        }

        /// <summary>
        /// Creates an employer file from imported details, in a file the user names, and opens it.
        /// </summary>
        public void ShowNewEmployerWindow(NewEmployerSource source, Employer employer, IEnumerable departments, IEnumerable employees)
        {
            var dialog = new SaveFileDialog
            {
                InitialDirectory = GetDataPath(),
                FileName = FileUtilities.RemoveInvalidFilenameCharacters(employer.Name ?? "New Employer", ""),
                Filter = string.Format("BrightPay Employer Files (*.{0})|*.{0}", Entities.DataFileExtension),
                OverwritePrompt = true,
                AddExtension = true
            };

            if (dialog.ShowDialog() != true)
            {
                return;
            }

            Entities.CreateDataFile(dialog.FileName, employer, departments, employees);

            OpenEmployer(dialog.FileName, null);
        }

        /// <summary>
        /// Opens an employer file, asking for its password when it has one, and tells the user
        /// why when it cannot be opened.
        /// </summary>
        private void OpenEmployer(string filePath, string password)
        {
            OpenEmployer(filePath, password,
                notExists => new MessageDialog { Title = Title, Message = "The employer file could not be found.", AdditionalInformation = notExists }.ShowDialog(),
                null,
                wrongPassword =>
                {
                    var dialog = new PasswordPromptDialog { Title = Title, Message = password == null ? "Please enter the password of this employer file." : "The password is incorrect. Please try again." };
                    if (dialog.ShowDialog() == true)
                        OpenEmployer(filePath, dialog.ResponsePassword ?? string.Empty);
                },
                (path, reason) => new MessageDialog { Title = Title, Message = "Your licence restricts you from opening this employer file.", AdditionalInformation = reason }.ShowDialog(),
                versionError => new MessageDialog { Title = Title, Message = "The file is no longer supported.", AdditionalInformation = versionError }.ShowDialog(),
                fileError => new MessageDialog { Title = Title, Message = "The employer file could not be opened.", AdditionalInformation = fileError }.ShowDialog(),
                "Opening");
        }

        #endregion
    }
}
