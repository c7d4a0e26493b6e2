using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Properties;
using Belvovan.IE.BrightPay.UI.Startup;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Controls;

namespace Belvovan.IE.BrightPay.UI
{
    /// <summary>
    /// The program's window. Without an employer file it lists the recently opened files; with
    /// one it holds the file's Entities and hosts its screens (UI.MainControl) in
    /// <see cref="MainControl"/>. The
    /// file is marked in use (a ".lock" file beside it) while it is open, and the document
    /// windows opened from it close with it.
    /// </summary>
    public class MainWindow : Belvovan.IE.BrightPay.Controls.Window
    {
        private readonly List<System.Windows.Window> _childWindows = new List<System.Windows.Window>();
        private readonly string _filePath;
        private readonly StackPanel _recentlyOpenedFilesPanel;

        /// <summary>
        /// The host of the open employer's screens; commands for the whole employer are sent to it.
        /// </summary>
        public ContentControl MainControl { get; }

        public Employer Employer
        {
            get { return Entities?.Employer; }
        }

        public MainWindow() : this(null, null)
        {
        }

        public MainWindow(Entities entities, string filePath)
        {
            Entities = entities;
            _filePath = filePath;
            Title = entities == null ? App.Title : string.Format("{0} - {1}", entities.Employer.Name, App.Title);
            Width = 1000;
            Height = 700;

            MainControl = new ContentControl();

            if (entities == null)
            {
                _recentlyOpenedFilesPanel = new StackPanel { Margin = new Thickness(20) };
                MainControl.Content = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Content = _recentlyOpenedFilesPanel };
                ShowRecentFiles();
            }
            else
            {
                File.WriteAllText(GetLockFilePath(filePath), GetUserDescription());
                MainControl.Content = new UI.MainControl();
            }

            Content = MainControl;
            Closed += MainWindow_Closed;

            // Run by the submission dialogs when no ROS certificate is set up.
            CommandBindings.Add(new System.Windows.Input.CommandBinding(Commands.Certificates, (s, a) => new CertificateHandshakeDialog { Owner = this }.ShowDialog()));
        }

        private void MainWindow_Closed(object sender, EventArgs args)
        {
            foreach (var childWindow in _childWindows.ToList())
            {
                childWindow.Close();
            }

            if (Entities != null)
            {
                Entities.Dispose();
                LockFileUtilities.DeleteLockFile(_filePath);
            }
        }

        /// <summary>
        /// Keeps a window opened from this one (a document preview) so it closes with it.
        /// </summary>
        public void RegisterChildWindow(System.Windows.Window window)
        {
            if (window == null)
            {
                return;
            }

            _childWindows.Add(window);
            window.Closed += (s, a) => _childWindows.Remove((System.Windows.Window)s);
        }

        public void ShowP60DocumentViewerWindow(string title, string template, object[] p60s)
        {
            var window = new FixedDocumentViewerWindow(new Revenue.P60Document(p60s, template), new DocumentInfo(new DocumentSettings("P60", true)) { Title = title, ExportPath = App.GetExportPath(Entities.FilePath, "P60s") });

            RegisterChildWindow(window);
            window.Show();
        }

        #region File in use

        private static string GetLockFilePath(string filePath)
        {
            return filePath + ".lock";
        }

        private static string GetUserDescription()
        {
            return string.Format("{0} on {1}", Environment.UserName, Environment.MachineName);
        }

        /// <summary>
        /// Who else has the file open, or null when no one does.
        /// </summary>
        public static string GetLockedBy(string filePath)
        {
            string lockFilePath = GetLockFilePath(filePath);

            if (!File.Exists(lockFilePath))
            {
                return null;
            }

            string lockedBy = File.ReadAllText(lockFilePath);

            return string.Equals(lockedBy, GetUserDescription(), StringComparison.Ordinal) && !Application.Current.Windows.OfType<MainWindow>().Any(e => string.Equals(e._filePath, filePath, StringComparison.OrdinalIgnoreCase)) ? null : lockedBy;
        }

        #endregion

        #region Recently opened files

        private static List<RecentlyOpenedFile> GetRecentFiles()
        {
            return (Settings.Default.RecentlyOpenedFiles ?? new StringCollection()).Cast<string>().Select(RecentlyOpenedFile.FromString).Where(e => e != null).ToList();
        }

        private void SaveRecentFiles(IEnumerable<RecentlyOpenedFile> recentlyOpenedFiles)
        {
            var strings = new StringCollection();

            strings.AddRange(recentlyOpenedFiles.GroupBy(e => e.FilePath, StringComparer.OrdinalIgnoreCase).Select(e => e.First().ToString()).ToArray());
            Settings.Default.RecentlyOpenedFiles = strings;
            Settings.Default.Save();

            foreach (var window in Application.Current.Windows.OfType<MainWindow>())
            {
                window.ShowRecentFiles();
            }
        }

        private void ShowRecentFiles()
        {
            if (_recentlyOpenedFilesPanel == null)
            {
                return;
            }

            _recentlyOpenedFilesPanel.Children.Clear();

            foreach (var recentlyOpenedFile in GetRecentFiles().OrderByDescending(e => e.LastOpenedDate))
            {
                _recentlyOpenedFilesPanel.Children.Add(new RecentlyOpenedFileControl { DataContext = recentlyOpenedFile, Margin = new Thickness(0, 0, 0, 6) });
            }
        }

        /// <summary>
        /// Puts an opened file at the top of the list, with the employer's name and registration
        /// number.
        /// </summary>
        public void AddRecentFile(string filePath, Employer employer)
        {
            var recentlyOpenedFiles = GetRecentFiles().Where(e => !string.Equals(e.FilePath, filePath, StringComparison.OrdinalIgnoreCase)).ToList();

            recentlyOpenedFiles.Insert(0, new RecentlyOpenedFile(employer.Name, filePath, DateTime.Now, employer.EmployerRegistrationNumber));
            SaveRecentFiles(recentlyOpenedFiles);
        }

        public void AddRecentFiles()
        {
            var dialog = new OpenFileDialog
            {
                InitialDirectory = App.GetDataPath(),
                Filter = string.Format("BrightPay Employer Files (*.{0})|*.{0}", Entities.DataFileExtension),
                Multiselect = true
            };

            if (dialog.ShowDialog(this) != true)
            {
                return;
            }

            var recentlyOpenedFiles = GetRecentFiles();

            foreach (string filePath in dialog.FileNames.Where(e => !recentlyOpenedFiles.Any(f => string.Equals(f.FilePath, e, StringComparison.OrdinalIgnoreCase))))
            {
                recentlyOpenedFiles.Add(new RecentlyOpenedFile(Entities.GetEmployerName(filePath), filePath, File.GetLastWriteTime(filePath), Entities.GetEmployerReference(filePath)));
            }

            SaveRecentFiles(recentlyOpenedFiles);
        }

        /// <summary>
        /// Adds the files of a list exported from this or another computer.
        /// </summary>
        public void ImportRecentFiles()
        {
            var dialog = new OpenFileDialog { Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*" };

            if (dialog.ShowDialog(this) != true)
            {
                return;
            }

            SaveRecentFiles(GetRecentFiles().Concat(File.ReadAllLines(dialog.FileName).Select(RecentlyOpenedFile.FromString).Where(e => e != null)));
        }

        public void ExportRecentFiles()
        {
            var dialog = new SaveFileDialog { FileName = "Recently Opened Employers", Filter = "Text Files (*.txt)|*.txt", OverwritePrompt = true, AddExtension = true };

            if (dialog.ShowDialog(this) != true)
            {
                return;
            }

            File.WriteAllLines(dialog.FileName, GetRecentFiles().Select(e => e.ToString()));
        }

        public void RemoveAllRecentFiles()
        {
            var dialog = new YesNoDialog { Title = App.Title, Message = "Are you sure you want to clear the list of recently opened employers?", AdditionalInformation = "The employer files themselves are not deleted.", Owner = this };

            if (dialog.ShowDialog() != true)
            {
                return;
            }

            SaveRecentFiles(Enumerable.Empty<RecentlyOpenedFile>());
        }

        public void RemoveRecentFile(RecentlyOpenedFileControl control)
        {
            SaveRecentFiles(GetRecentFiles().Where(e => !string.Equals(e.FilePath, control.RecentlyOpenedFile.FilePath, StringComparison.OrdinalIgnoreCase)));
        }

        #endregion
    }
}
