using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Data;
using Microsoft.Win32;
using Belvovan.IE.BrightContracts.Data;
using Belvovan.IE.BrightContracts.Properties;
using Belvovan.Utilities;
using Belvovan.Utilities.Licensing;
using Belvovan.Windows;
using Belvovan.Windows.Licensing;

namespace Belvovan.IE.BrightContracts.UI
{
    /// <summary>
    /// The Bright Contracts application: opens the data file named on the command line (or chosen
    /// by the user) in the main window, and holds the licence, the employee ordering and the
    /// temporary files made while it runs. Command line: [data file or BrightPay file to import].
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

        public event EventHandler<ItemEventArgs<Licence>> LicenceChanged;
        public event EventHandler EmployeeOrderingMethodChanged;
        public event EventHandler EmployeeNameDisplayStyleChanged;

        public string AutoTpmImportPath { get; set; }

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

        public DateTime? GetLicenceExpiryDateTime()
        {
            return Licence.Type.Ticks.HasValue ? DateTimeUtilities.Utc(Licence.Ticks + Licence.Type.Ticks.Value).ToLocalTime() : (DateTime?) null;
        }

        /// <summary>
        /// Asks for a licence key and activates it with the activation server: a Standard licence is
        /// registered to the open employer's name.
        /// </summary>
        public void ShowLicenceDialog()
        {
            var owner = MainWindow as MainWindow;
            var keyDialog = new TextPromptDialog
                {
                    Title = "Bright Contracts",
                    Message = string.Format("Your licence: {0}{1}", Licence.Type.Name, Licence.IsExpired() ? " (expired)" : null),
                    AdditionalInformation = "Enter the licence key you purchased to activate it.",
                    OkButtonLabel = "Activate",
                    Owner = owner
                };

            if (keyDialog.ShowDialog() != true) return;

            var reference = owner?.Entities?.Employer?.Name ?? string.Empty;
            var licenceType = reference.Length > 0 ? LicenceTypes[1] : LicenceTypes[2];
            var result = Licence.Activate(ActivationUrl, ProductId, licenceType, keyDialog.Value, reference);

            if (!result.IsSuccess)
            {
                new MessageDialog { Title = "Bright Contracts", Message = result.ErrorMessage, AdditionalInformation = result.ErrorAdditionalInstructions, Owner = owner }.ShowDialog();
                return;
            }

            this.WriteLicenceString(Licence);
            LicenceChanged?.Invoke(this, new ItemEventArgs<Licence>(Licence));
        }

        #endregion

        #region Employees

        public EmployeeOrderingMethod EmployeeOrderingMethod
        {
            get { return Settings.Default.EmployeeOrderingMethod; }
            set
            {
                Settings.Default.EmployeeOrderingMethod = value;
                Settings.Default.Save();
                EmployeeOrderingMethodChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public EmployeeNameDisplayStyle EmployeeNameDisplayStyle
        {
            get { return Settings.Default.EmployeeNameDisplayStyle; }
            set
            {
                Settings.Default.EmployeeNameDisplayStyle = value;
                Settings.Default.Save();
                EmployeeNameDisplayStyleChanged?.Invoke(this, EventArgs.Empty);
            }
        }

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

            if (args.Args.Length > 0) filePath = args.Args[0];

            if (filePath == null)
            {
                var dialog = new OpenFileDialog { Filter = "Bright Contracts Files (*.bcie)|*.bcie|BrightPay Files (*.bpie*)|*.bpie*|All Files (*.*)|*.*", CheckFileExists = true };
                if (dialog.ShowDialog() != true)
                {
                    Shutdown();
                    return;
                }

                filePath = dialog.FileName;
            }

            OpenFile(filePath);
        }

        /// <summary>
        /// Opens a data file in a new main window, which replaces the one open before. A BrightPay
        /// payroll file is first imported into a new data file beside it, which is then opened.
        /// </summary>
        public void OpenFile(string filePath)
        {
            if (!string.Equals(Path.GetExtension(filePath), "." + Entities.DataFileExtension, StringComparison.OrdinalIgnoreCase))
            {
                var importer = new BrightPayImporter(Path.GetDirectoryName(filePath));
                importer.FileImported += (s, a) => Dispatcher.BeginInvoke((Action) (() => OpenFile(a.FilePath)));
                importer.Failed += (s, a) => new MessageDialog { Title = "Bright Contracts", Message = a.Error.Message, Owner = MainWindow }.ShowDialog();
                importer.Import(new[] { filePath });
                return;
            }

            var previousWindow = MainWindow;
            var mainWindow = new MainWindow(Entities.FromFile(filePath), filePath);
            MainWindow = mainWindow;
            mainWindow.Show();
            previousWindow?.Close();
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
