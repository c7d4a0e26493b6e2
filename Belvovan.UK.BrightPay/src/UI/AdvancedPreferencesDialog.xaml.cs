using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Diagnostic;
using Belvovan.UK.BrightPay.Properties;
using Belvovan.Utilities;
using Belvovan.Windows;
using System.Data.Entity;

namespace Belvovan.UK.BrightPay.UI
{
    /// <summary>  Represents an Advanced Preferences dialog. </summary>
    public partial class AdvancedPreferencesDialog : System.Windows.Window
    {
        public Entities Context { get; set; }

        public Dictionary<LogItemLevel, string> LogItemLevels { get; private set; }

        public AdvancedPreferencesDialog()
        {
            // Keys are the levels the setting stores and values are their display names. This must
            // be filled before InitializeComponent because the property raises no change
            // notification.
            LogItemLevels = new Dictionary<LogItemLevel, string>
            {
                { LogItemLevel.Error, Enum.GetName(typeof(LogItemLevel), LogItemLevel.Error) },
                { LogItemLevel.Warn, Enum.GetName(typeof(LogItemLevel), LogItemLevel.Warn) },
                { LogItemLevel.Info, Enum.GetName(typeof(LogItemLevel), LogItemLevel.Info) },
                { LogItemLevel.Debug, Enum.GetName(typeof(LogItemLevel), LogItemLevel.Debug) },
                { LogItemLevel.Verbose, Enum.GetName(typeof(LogItemLevel), LogItemLevel.Verbose) }
            };

            InitializeComponent();
        }

        private void IsPersistentFileConnectionDisabledCheckBox_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            // Turning persistent file connections on also turns resiliency off, so resiliency
            // stays enabled only while persistent connections are disabled.
            if(!Belvovan.UK.BrightPay.Properties.Settings.Default.IsPersistentFileConnectionDisabled)
            { Belvovan.UK.BrightPay.Properties.Settings.Default.IsConnectionResiliencyEnabled = false; }
        }

        private void MenuItem_Click(object sender, RoutedEventArgs args)
        {
            var mi = (MenuItem)sender;
            // Goes from the menu item to the control its context menu opened on, then to that
            // control's DockPanel and the first TextBox inside it. The layout must keep this
            // shape.
            var tb = mi.FindAncestor<ContextMenu>().PlacementTarget.FindAncestor<DockPanel>().FindDescendant<TextBox>();
            // The Tag text replaces the current selection, or is inserted at the caret.
            tb.SelectedText = (string)mi.Tag;

            // Writes the value to the source straight away rather than waiting for focus to leave.
            // Does nothing when Text is not bound.
            tb.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
        }

        private void CrashReport_Click(object sender, RoutedEventArgs args)
        {
            // The entry is logged before the throw so the request is recorded. The exception is
            // left unhandled here.
            LogItem.Log("Diagnostic crash with report requested.", LogItemLevel.Warn);
            throw new DiagnosticCrashWithReportException("Diagnostic crash with report requested.");
        }

        private void CrashOmit_Click(object sender, RoutedEventArgs args)
        {
            LogItem.Log("Diagnostic crash without report requested.", LogItemLevel.Warn);
            throw new DiagnosticCrashWithoutReportException("Diagnostic crash without report requested.");
        }

        private void ThrowSQLiteException_Click(object sender, RoutedEventArgs args)
        {
            LogItem.Log("Diagnostic throw of SQLite disk I/O exception.", LogItemLevel.Warn);
            // IoErr makes this look like a real disk I/O failure.
            throw new SQLiteException(SQLiteErrorCode.IoErr, "BrightPay diagnostic");
        }

        private void LogFileFolderOpen_Click(object sender, RoutedEventArgs args)
        {
            string logFolderPath = ((App)Application.Current).LogFolder;

            try
            {
                Process.Start(logFolderPath);
            }
            catch(Exception)
            {
                // Any failure to open the folder is reported as the folder not existing yet.
                string noLogFolderExistsMessage = string.Format("The logging folder at {0} does not yet exist.\n\nIt will be created when required.", logFolderPath);
                MessageBox.Show(noLogFolderExistsMessage, "Log Folder");
            }
        }

        private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Settings are saved first, so the two refresh calls below read the persisted values.
            Settings.Default.Save();
            ((App)Application.Current).OnApplicationSettingsChanged();
            ((App)Application.Current).UpdateEffectiveLogLevel();

            DialogResult = true;
            Close();
        }
        
        private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Drops any binding edits made since the last Save.
            Settings.Default.Reload();

            // A result already set, such as true from Save, is kept.
            if(DialogResult == null) { DialogResult = false; }

            Close();
        }

        private void BrowseLicenceFolderPathButton_Click(object sender, RoutedEventArgs args)
        {
            var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog
            {
                Description = "Select a directory.",
                SelectedPath = Directory.Exists(Settings.Default.LicenceFolderPath) ? Settings.Default.LicenceFolderPath : null
            };

            // Cancelling, or choosing an empty or missing folder, leaves the setting unchanged.
            if(folderBrowserDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK || string.IsNullOrEmpty(folderBrowserDialog.SelectedPath) || !Directory.Exists(folderBrowserDialog.SelectedPath)) { return; }

            Settings.Default.LicenceFolderPath = folderBrowserDialog.SelectedPath;
        }
    }
}
