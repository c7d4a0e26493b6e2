/*
 * Represents one entry in the list of recently opened employers. Selecting it marks it selected
 * and focuses its password box, and opening it passes the path and entered password to the
 * application with a callback for each failure case. Most failure callbacks show a dialog, then
 * clear and refocus the password box for another attempt. Context menu actions on the list are
 * delegated to the hosting MainWindow.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Belvovan.Windows;

namespace Belvovan.IE.BrightPay.UI.Startup
{
    public partial class RecentlyOpenedFileControl : UserControl
    {
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(Boolean), typeof(RecentlyOpenedFileControl));

        public Boolean IsSelected { get { return (Boolean)GetValue(IsSelectedProperty); } set { SetValue(IsSelectedProperty, value); } }

        Boolean _isToolTipExpanded;

        /// <summary>
        /// Reads DataContext, which must be a RecentlyOpenedFile.
        /// </summary>
        internal RecentlyOpenedFile RecentlyOpenedFile { get { return (RecentlyOpenedFile)DataContext; } }

        internal RecentlyOpenedFileControl()
        {
            lock (Locks.LoadComponentLock)
                InitializeComponent();
        }

        void RecentlyOpenedFileControl_Loaded(Object sender, RoutedEventArgs args)
        {
            // Unsubscribed after the first load, so the tooltip is built once from the file's
            // Notes and path.
            Loaded -= RecentlyOpenedFileControl_Loaded;

            ToolTip = "Employer Registration Number: " + RecentlyOpenedFile.Notes + Environment.NewLine + RecentlyOpenedFile.FilePath;
        }
        
        void ToggleButton_Checked(Object sender, RoutedEventArgs args)
        {
            IsSelected = true;

            FocusPasswordBox();
        }
        
        void Open_Executed(Object sender, ExecutedRoutedEventArgs args)
        {
            Open();
        }

        /// <summary>
        /// When ignoreLock is true the locked-file callback is passed as null, which the retry
        /// below relies on to open a file the user chose to open despite the lock.
        /// </summary>
        void Open(Boolean ignoreLock = false)
        {
            // The last-opened time is updated before the attempt, whether or not the open
            // succeeds.
            RecentlyOpenedFile.LastOpenedDate = DateTime.Now;

            ((App)Application.Current).OpenEmployer(RecentlyOpenedFile.FilePath, PasswordBox.Password, notExists =>
            {
                var dialog = new YesNoDialog { Title = "BrightPay 2014", Message = "The employer file could not be found.", AdditionalInformation = string.Format("A file does not exist at the path {0}. Would you like to remove this reference from the list of recently opened employers?", notExists), IsYesDefault = false, Owner = Window.GetWindow(this) };

                // Yes removes the missing file's entry from the list, while No keeps it and
                // readies the password box.
                if (dialog.ShowDialog() == true)
                    Remove();
                else
                    FocusPasswordBox();
            }, ignoreLock ? null : new Action<string, string>((filePath, lockedBy) =>
            {
                var dialog = new YesNoDialog { Message = string.Format("This file is indicated as being currently in use by {0}.", lockedBy), AdditionalInformation = "To avoid data corruption, it is recommended that you do not open this file, even if you don't plan on making any changes. If the file is definitely not in use, then opening the file will reset this indication.", YesButtonLabel = "Open File Anyway", NoButtonLabel = "Cancel", IsYesDefault = false, WindowStartupLocation = WindowStartupLocation.CenterScreen };

                // Confirming reruns Open with the lock check skipped; cancelling does nothing
                // further.
                if (dialog.ShowDialog() == true)
                    Open(true);
            }), wrongPassword =>
            {
                new MessageDialog { Title = "BrightPay 2014", Message = "The password is incorrect.", AdditionalInformation = "Please try again. Passwords are case sensitive. Ensure your CAPS lock is not inadvertently on.", Owner = Window.GetWindow(this) }.ShowDialog();
                FocusPasswordBox();
            }, (filePath, unlicenced) =>
            {
                new MessageDialog { Title = Name, Message = "Your licence restricts you from opening this employer file.", AdditionalInformation = unlicenced, WindowStartupLocation = WindowStartupLocation.CenterScreen }.ShowDialog();
                FocusPasswordBox();
            }, versionError =>
            {
                new MessageDialog { Title = Name, Message = "The file is no longer supported.", AdditionalInformation = "The employer data file you selected is of an old format that is no longer supported. You'll need to create a new employer data file instead.", Owner = Window.GetWindow(this) }.ShowDialog();
                FocusPasswordBox();
            }, fileErrorMessage =>
            {
                new MessageDialog { Title = "BrightPay 2014", Message = "The employer file could not be opened.", AdditionalInformation = "Please ensure it is available and not already opened in BrightPay or in use by another process.", Owner = Window.GetWindow(this) }.ShowDialog();
                FocusPasswordBox();
            }, "Opening");
        }

        void RemoveFromListMenuItem_Click(Object sender, RoutedEventArgs args)
        {
            Remove();
        }

        /// <summary>
        /// These menu handlers cast the host window to MainWindow, so the control must sit inside
        /// one.
        /// </summary>
        void AddToListMenuItem_Click(Object sender, RoutedEventArgs args)
        {
            ((MainWindow)Window.GetWindow(this)).AddRecentFiles();
        }

        void ImportListMenuItem_Click(Object sender, RoutedEventArgs args)
        {
            ((MainWindow)Window.GetWindow(this)).ImportRecentFiles();
        }

        void ExportListMenuItem_Click(Object sender, RoutedEventArgs args)
        {
            ((MainWindow)Window.GetWindow(this)).ExportRecentFiles();
        }

        void ClearListMenuItem_Click(Object sender, RoutedEventArgs args)
        {
            ((MainWindow)Window.GetWindow(this)).RemoveAllRecentFiles();
        }

        void FocusPasswordBox()
        {
            // Deferred through the dispatcher so the clear and focus run only after the current
            // handler and any dialog have finished.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                PasswordBox.Clear();

                // With a debugger attached, the box is prefilled with a fixed value after
                // clearing.
                if (Debugger.IsAttached) PasswordBox.Password = "<debug-password>";

                PasswordBox.Focus();
            }));
        }

        /// <summary>
        /// The main window does the removal and is passed this control to identify the entry.
        /// </summary>
        void Remove()
        {
            ((MainWindow)Window.GetWindow(this)).RemoveRecentFile(this);
        }
    }
}
