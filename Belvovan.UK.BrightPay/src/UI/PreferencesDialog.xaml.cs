/*
 * Edits application settings held in Settings.Default and, when a Context is supplied, the
 * employer record in it. The browse buttons change folder paths in memory only. Save validates the
 * window, writes Settings.Default, notifies the App, then saves Context. Close instead reloads the
 * settings and refreshes the employer from the store, which discards the edits. Four flags record
 * which employee or subcontractor name display and ordering bindings reported an update, and only
 * those raise their App change events after a successful save.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Linq;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Properties;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents.Email;
using Belvovan.Windows.Validation;
using Application = System.Windows.Application;
using EmployeeNameDisplayStyle = Belvovan.UK.BrightPay.Data.EmployeeNameDisplayStyle;
using EmployeeOrderingMethod = Belvovan.UK.BrightPay.Data.EmployeeOrderingMethod;
using Entities = Belvovan.UK.BrightPay.Data.Entities;
using MessageBox = System.Windows.MessageBox;
using SubcontractorNameDisplayStyle = Belvovan.UK.BrightPay.Data.SubcontractorNameDisplayStyle;
using SubcontractorOrderingMethod = Belvovan.UK.BrightPay.Data.SubcontractorOrderingMethod;

namespace Belvovan.UK.BrightPay.UI
{
    /// <summary>
    /// Represents a window that allows users to edit the application and program settings.
    /// </summary>
    public partial class PreferencesDialog
    {
        /// <summary>
        /// Identifies the ShowEmployeesTabOnLoad dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowEmployeesTabOnLoadProperty =
            DependencyProperty.Register("ShowEmployeesTabOnLoad", typeof(bool), typeof(PreferencesDialog), null);

        /// <summary>
        /// Identifies the ShowSubcontractorsTabOnLoad dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowSubcontractorsTabOnLoadProperty =
            DependencyProperty.Register("ShowSubcontractorsTabOnLoad", typeof(bool), typeof(PreferencesDialog), null);

        /// <summary>
        /// Identifies the ShowConnectivityTabOnLoad dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowConnectivityTabOnLoadProperty =
            DependencyProperty.Register("ShowConnectivityTabOnLoad", typeof(bool), typeof(PreferencesDialog), null);

        /// <summary>
        /// Identifies the ShowEmailTabOnLoad dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowEmailTabOnLoadProperty =
            DependencyProperty.Register("ShowEmailTabOnLoad", typeof(bool), typeof(PreferencesDialog), null);

        /// <summary>
        /// A list of options for a number of days.
        /// </summary>
        public static int[] NumberOfDaysOptions { get; } = {
            1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29,
            30
        };

        /// <summary>
        /// Gets or sets a value indicating whether or not to show the Employees tab when the dialog loads.
        /// </summary>
        public bool ShowEmployeesTabOnLoad
        {
            // Registered with null metadata, so the value is false until a caller sets it.
            get => (bool) GetValue(ShowEmployeesTabOnLoadProperty);
            set => SetValue(ShowEmployeesTabOnLoadProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not to show the Subcontractors tab when the dialog loads.
        /// </summary>
        public bool ShowSubcontractorsTabOnLoad
        {
            get => (bool) GetValue(ShowSubcontractorsTabOnLoadProperty);
            set => SetValue(ShowSubcontractorsTabOnLoadProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not to show the Connectivity tab when the dialog loads.
        /// </summary>
        public bool ShowConnectivityTabOnLoad
        {
            get => (bool) GetValue(ShowConnectivityTabOnLoadProperty);
            set => SetValue(ShowConnectivityTabOnLoadProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not to show the Email tab when the dialog loads.
        /// </summary>
        public bool ShowEmailTabOnLoad
        {
            get => (bool) GetValue(ShowEmailTabOnLoadProperty);
            set => SetValue(ShowEmailTabOnLoadProperty, value);
        }

        /// <summary>
        /// The data context for the dialog.
        /// </summary>
        public Entities Context { get; set; }

        /// <summary>
        /// A list of key value pairs for human readable employee name display styles.
        /// </summary>
        public Dictionary<EmployeeNameDisplayStyle, string> EmployeeNameDisplayStyles { get; }

        /// <summary>
        /// A list of key value pairs for human readable employee ordering methods.
        /// </summary>
        public Dictionary<EmployeeOrderingMethod, string> EmployeeOrderingMethods { get; }

        /// <summary>
        /// A list of key value pairs for human-readable subcontractor name display styles.
        /// </summary>
        public Dictionary<SubcontractorNameDisplayStyle, string> SubcontractorNameDisplayStyles { get; }

        /// <summary>
        /// A list of key value pairs for human-readable subcontractor ordering methods.
        /// </summary>
        public Dictionary<SubcontractorOrderingMethod, string> SubcontractorOrderingMethods { get; }

        /// <summary>
        /// A list of key value pairs for human readable proxy types.
        /// </summary>
        public Dictionary<ProxyType, string> ProxyTypes { get; }

        /// <summary>
        /// Set by the binding update handlers below and read only in Save_Executed after Save
        /// succeeds, so a cancelled dialog never raises these change events.
        /// </summary>
        private bool _isEmployeeNameDisplayStyleUpdated;
        private bool _isEmployeeOrderingMethodUpdated;
        private bool _isSubcontractorNameDisplayStyleUpdated;
        private bool _isSubcontractorOrderingMethodUpdated;

        /// <summary>
        /// Initializes a new instance of a PreferencesDialog.
        /// </summary>
        public PreferencesDialog()
        {
            // Keys are the enum values and values are the text shown for them. These get-only
            // properties are filled before InitializeComponent, so they already exist when the
            // markup loads.
            EmployeeNameDisplayStyles = new Dictionary<EmployeeNameDisplayStyle, string>
            {
                {EmployeeNameDisplayStyle.FirstLast, "<Name> <Surname>"},
                {EmployeeNameDisplayStyle.FirstInitialLast, "<Initial> <Surname>"},
                {EmployeeNameDisplayStyle.FirstMiddleLast, "<Name> <Middle Name> <Surname>"},
                {EmployeeNameDisplayStyle.FirstMiddleInitialLast, "<Name> <Middle Initial> <Surname>"},
                {EmployeeNameDisplayStyle.FirstInitialMiddleInitialLast, "<Initial> <Middle Initial> <Surname>"},
                {EmployeeNameDisplayStyle.LastFirst, "<Surname>, <Name>"},
                {EmployeeNameDisplayStyle.LastFirstInitial, "<Surname>, <Initial>"},
                {EmployeeNameDisplayStyle.LastFirstMiddle, "<Surname>, <Name> <Middle Name>"},
                {EmployeeNameDisplayStyle.LastFirstMiddleInitial, "<Surname>, <Name> <Middle Initial>"},
                {EmployeeNameDisplayStyle.LastFirstInitialMiddleInitial, "<Surname>, <Initial> <Middle Initial>"},
                {EmployeeNameDisplayStyle.First, "<Name>"},
                {EmployeeNameDisplayStyle.Last, "<Surname>"},
                {EmployeeNameDisplayStyle.WorksNumber, "<Works Number>"},
                {EmployeeNameDisplayStyle.NationalInsuranceNumber, "<National Insurance Number>"}
            };

            // Each ordering method maps to the plain field name it sorts by.
            EmployeeOrderingMethods = new Dictionary<EmployeeOrderingMethod, string>
            {
                {EmployeeOrderingMethod.Name, "Name"},
                {EmployeeOrderingMethod.Surname, "Surname"},
                {EmployeeOrderingMethod.WorksNumber, "Works Number"},
                {EmployeeOrderingMethod.NationalInsuranceNumber, "National Insurance Number"}
            };

            // The subcontractor display styles and ordering methods below use the same four keys
            // and labels, one dictionary for each enum.
            SubcontractorNameDisplayStyles = new Dictionary<SubcontractorNameDisplayStyle, string>
            {
                {SubcontractorNameDisplayStyle.TradingName, "Trading Name"},
                {SubcontractorNameDisplayStyle.Utr, "UTR"},
                {SubcontractorNameDisplayStyle.NinoOrCrn, "NINO / CRN"},
                {SubcontractorNameDisplayStyle.WorksNumber, "Works Number"}
            };

            SubcontractorOrderingMethods = new Dictionary<SubcontractorOrderingMethod, string>
            {
                {SubcontractorOrderingMethod.TradingName, "Trading Name"},
                {SubcontractorOrderingMethod.Utr, "UTR"}, 
                {SubcontractorOrderingMethod.NinoOrCrn, "NINO / CRN"}, 
                {SubcontractorOrderingMethod.WorksNumber, "Works Number"}
            };

            // Labels for the three proxy choices. SystemProxy is described as using the Internet
            // Explorer settings.
            ProxyTypes = new Dictionary<ProxyType, string>
            {
                {ProxyType.NoProxy, "Don't use a proxy server"},
                {ProxyType.SystemProxy, "Use the Internet Explorer proxy settings"},
                {ProxyType.ManualProxy, "Use manual proxy settings"}
            };

            // Must run after the dictionaries are assigned, because the loaded markup may
            // reference these properties.
            InitializeComponent();
        }

        private void BrowseDataPathButton_Click(object sender, RoutedEventArgs args)
        {
            // If the stored path no longer exists, SelectedPath is null and the folder browser
            // opens at its default location instead of failing.
            var dialog = new System.Windows.Forms.FolderBrowserDialog
            {
                Description = @"Select a directory.",
                SelectedPath = Directory.Exists(Settings.Default.DataPath) ? Settings.Default.DataPath : null
            };
            // Rejects a cancelled dialog, an empty selection or a folder that has since vanished,
            // and leaves the setting unchanged in each case.
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK ||
                string.IsNullOrEmpty(dialog.SelectedPath) || !Directory.Exists(dialog.SelectedPath)) return;
            // Changes Settings.Default only in memory. Save persists it with
            // Settings.Default.Save, and Close discards it through Reload in Cancel.
            Settings.Default.DataPath = dialog.SelectedPath;
        }

        /// <summary>
        /// Works like the data path browser, but for the snapshots directory setting.
        /// </summary>
        private void BrowseSnapshotsDirectoryPathButton_Click(object sender, RoutedEventArgs args)
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog
            {
                Description = @"Select a directory.",
                SelectedPath = Directory.Exists(Settings.Default.SnapshotsDirectoryPath)
                    ? Settings.Default.SnapshotsDirectoryPath
                    : null
            };
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK ||
                string.IsNullOrEmpty(dialog.SelectedPath) || !Directory.Exists(dialog.SelectedPath)) return;
            Settings.Default.SnapshotsDirectoryPath = dialog.SelectedPath;
        }

        /// <summary>
        /// Despite the button name, this updates PayslipExportPath, following the same existence
        /// checks as the other browse handlers.
        /// </summary>
        private void BrowseDocumentExportPathButton_Click(object sender, RoutedEventArgs args)
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog
            {
                Description = @"Select a directory.",
                SelectedPath = Directory.Exists(Settings.Default.PayslipExportPath)
                    ? Settings.Default.PayslipExportPath
                    : null
            };
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK ||
                string.IsNullOrEmpty(dialog.SelectedPath) || !Directory.Exists(dialog.SelectedPath)) return;
            Settings.Default.PayslipExportPath = dialog.SelectedPath;
        }

        private void EmployeeNameDisplayStyleUpdated(object sender, DataTransferEventArgs args)
        {
            // Marking the event handled stops it from routing further up the element tree.
            args.Handled = true;
            // Only records that the value changed; App notification waits until Save_Executed
            // confirms a successful save.
            _isEmployeeNameDisplayStyleUpdated = true;
        }

        private void EmployeeOrderingMethodUpdated(object sender, DataTransferEventArgs args)
        {
            args.Handled = true;
            _isEmployeeOrderingMethodUpdated = true;
        }

        private void SubcontractorNameDisplayStyleUpdated(object sender, DataTransferEventArgs args)
        {
            args.Handled = true;
            _isSubcontractorNameDisplayStyleUpdated = true;
        }

        private void SubcontractorOrderingMethodUpdated(object sender, DataTransferEventArgs args)
        {
            args.Handled = true;
            _isSubcontractorOrderingMethodUpdated = true;
        }

        private void EditSavedRecipientsHyperlink_Click(object sender, RoutedEventArgs args)
        {
            // The dialog receives the App's current recipient list. Its changes reach the App only
            // if the user confirms.
            var dialog = new SavedEmailRecipientsDialog(
                ((App) Application.Current).RecentEmailRecipients
            )
            {
                Owner = this
            };
            // A null or false result, such as a cancel or a closed window, leaves the App's list
            // untouched.
            if (!(dialog.ShowDialog() ?? false)) return;
            ((App) Application.Current).RecentEmailRecipients.Clear();
            ((App) Application.Current).RecentEmailRecipients.AddRange((IEnumerable<RecentEmailRecipient>) dialog.ViewSource.Source);
            ((App) Application.Current).OnRecentEmailRecipientsChanged();
        }

        private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Nothing is notified and the window stays open when Save returns false, so the user
            // can correct the invalid input.
            if (Save())
            {
                // Each change event fires only if its binding reported an update while the dialog
                // was open. For example, changing just the employee ordering raises
                // OnEmployeeOrderingMethodChanged alone.
                if (_isEmployeeNameDisplayStyleUpdated) ((App) Application.Current).OnEmployeeNameDisplayStyleChanged();
                if (_isEmployeeOrderingMethodUpdated) ((App) Application.Current).OnEmployeeOrderingMethodChanged();
                if (_isSubcontractorNameDisplayStyleUpdated)
                    ((App) Application.Current).OnSubcontractorNameDisplayStyleChanged();
                if (_isSubcontractorOrderingMethodUpdated)
                    ((App) Application.Current).OnSubcontractorOrderingMethodChanged();

                // Setting DialogResult to true tells the code that called ShowDialog that the
                // preferences were saved.
                DialogResult = true;
                Close();
            }
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Discards unsaved edits before closing, so the in-memory settings and the employer
            // match what is stored.
            Cancel();
            // Keeps any result that is already set and otherwise reports false, meaning cancelled,
            // to the caller.
            if (!DialogResult.HasValue) DialogResult = false;
            Close();
        }

        private bool Save()
        {
            // Validate(false) returning false stops the save before anything is written.
            if (!this.Validate(false)) return false;
            // Settings are written and announced before the database save. If SaveChanges throws,
            // the settings are already persisted and the exception leaves this method.
            Settings.Default.Save();
            ((App) Application.Current).OnApplicationSettingsChanged();
            // With no Context, only the application settings are saved.
            Context?.SaveChanges();
            return true;
        }

        private void Cancel()
        {
            // Reload replaces every in-memory setting, including browsed paths, with the last
            // persisted values.
            Settings.Default.Reload();
            // StoreWins overwrites the employer's in-memory values with those from the database,
            // which undoes unsaved edits to that entity only. Dereferencing Context.Employer
            // assumes Context is not null whenever the call runs.
            Context?.Refresh(System.Data.Entity.Core.Objects.RefreshMode.StoreWins, Context.Employer);
        }
    }
}
