using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Data;
using Microsoft.Win32;
using Belvovan.UK.BrightContracts.Data;
using Belvovan.UK.BrightContracts.Properties;
using Belvovan.Utilities;
using Belvovan.Utilities.Licensing;
using Belvovan.Windows;
using Belvovan.Windows.Licensing;

namespace Belvovan.UK.BrightContracts.UI
{
    /// <summary>
    /// The Bright Contracts application: opens the data file named on the command line (or chosen
    /// by the user, or else made new for an employer the user names) in the main window, and holds
    /// the licence, the employee ordering and the temporary files made while it runs. Command
    /// line: [data file].
    /// </summary>
    public partial class App : ILicensedApplication
    {
        /// <summary>
        /// Trial is where every installation starts; a Standard licence is registered to one employer
        /// name, a Bureau licence to any number of employers.
        /// </summary>
        private static readonly List<LicenceType> LicenceTypes = new List<LicenceType>
            {
                new LicenceType("Trial") { IsDefault = true },
                new LicenceType("Standard", true, null, true, null) { ItemDescription = "Employer" },
                new LicenceType("Bureau", true, null, false, null)
            };

        private readonly List<string> _temporaryFiles = new List<string>();
        private Licence _licence;


        #region Licence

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

        public Licence Licence => _licence ?? (_licence = this.ReadLicenceString(LicenceTypes));

        public string ActivationUrl => ConfigurationManager.AppSettings["Licence.Url"];

        public int ProductId => int.Parse(ConfigurationManager.AppSettings["Licence.ProductId"] ?? "0");

        /// <summary>
        /// Trial mode: a trial licence, or a Standard licence opened on a file whose employer is
        /// not the one it is registered to.
        /// </summary>
        public bool IsTrialVersion(Entities entities)
        {
            return Licence.Type.Name == "Trial" || Licence.Type.Name == "Standard" && !IsStandardVersion(entities);
        }

        /// <summary>
        /// A Standard licence on the file of the employer it is registered to; the employer's name
        /// is then locked.
        /// </summary>
        public bool IsStandardVersion(Entities entities)
        {
            return Licence.Type.Name == "Standard" && entities?.Employer != null && string.Equals((Licence.Reference ?? string.Empty).Trim(), (entities.Employer.Name ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Employees

        /// <summary>
        /// Sorts a list of employees (or of items whose employee is at <paramref name="employeePath"/>)
        /// by surname or by first name, as the user chose.
        /// </summary>
        public static void ApplyEmployeeOrderingMethod(CollectionViewSource viewSource, string employeePath = null)
        {
            var prefix = string.IsNullOrEmpty(employeePath) ? string.Empty : employeePath + ".";
            var names = Settings.Default.EmployeeOrderingMethod == EmployeeOrderingMethod.Surname ? new[] { "Surname", "Name", "MiddleName" } : new[] { "Name", "MiddleName", "Surname" };

            viewSource.SortDescriptions.Clear();
            foreach (var name in names)
                viewSource.SortDescriptions.Add(new SortDescription(prefix + name, ListSortDirection.Ascending));
        }

        #endregion

        /// <summary>Deleted when the application exits.</summary>
        public void TrackTemporaryFile(string filePath)
        {
            lock (_temporaryFiles) _temporaryFiles.Add(filePath);
        }

        private void Application_Startup(object sender, StartupEventArgs args)
        {
            string filePath = null;

            foreach (var arg in args.Args)
                filePath = arg;

            if (filePath == null)
            {
                var dialog = new OpenFileDialog { Filter = "Bright Contracts Files (*.*)|*.*", CheckFileExists = true };
                if (dialog.ShowDialog() == true)
                    filePath = dialog.FileName;
                else
                    filePath = CreateDataFile();

                if (filePath == null)
                {
                    Shutdown();
                    return;
                }
            }

            var mainWindow = new MainWindow(Entities.FromFile(filePath), filePath);
            MainWindow = mainWindow;
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            mainWindow.Show();
        }

        /// <summary>
        /// Makes a new data file where the user chooses, for the employer named, with the shipped
        /// sections definitions; null when the user cancels.
        /// </summary>
        private string CreateDataFile()
        {
            // The prompt is the first window: closing it must not end the application.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;

            var fileDialog = new SaveFileDialog { Title = "New Bright Contracts File", Filter = "Bright Contracts Files (*.*)|*.*", OverwritePrompt = true };
            if (fileDialog.ShowDialog() != true) return null;

            var nameDialog = new TextPromptDialog { Title = "Bright Contracts", Message = "Enter the employer's name.", EmptyValueErrorMessage = "Please enter the employer's name." };
            if (nameDialog.ShowDialog() != true) return null;

            // The file's employer row needs its first two address lines; no screen of this program sets them.
            Entities.CreateDataFile(fileDialog.FileName, new Employer { Name = nameDialog.Value.Trim(), AddressLine1 = string.Empty, AddressLine2 = string.Empty });
            return fileDialog.FileName;
        }

        private void Application_Exit(object sender, ExitEventArgs args)
        {
            lock (_temporaryFiles)
                foreach (var filePath in _temporaryFiles)
                {
                    try { File.Delete(filePath); }
                    catch (IOException) { }
                    catch (UnauthorizedAccessException) { }
                }
        }
    }
}
