/*
 * Shows and edits the details of the single Employer held by the entity context. On first load,
 * the control binds to that employer, restores the splitter column widths from user settings and
 * locks the name field for the standard version. The lock is rechecked after each save. The logo
 * can be replaced from an image file, which stores its bytes, pixel size and MIME type, or
 * cleared. Dragging the splitter writes the column widths back to the settings.
 */
using System;
using System.Data.Objects;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using Belvovan.IE.BrightContracts.Controls;
using Belvovan.IE.BrightContracts.Data;
using Belvovan.IE.BrightContracts.Properties;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using Belvovan.Windows.Navigation;

namespace Belvovan.IE.BrightContracts.UI.Employers
{
    /// <summary>
    /// An <see cref="Employer"/> is master-detail records are the same entity. This control gives details of the employer. It's a singleton.
    /// </summary>
    internal partial class EmployerDetailsControl : INavigationPathHandler
    {
        /// <summary>
        /// Dependency property so the XAML can disable the name field while the standard version is
        /// in use.
        /// </summary>
        public bool IsNameLocked
        {
            get { return (bool)GetValue(IsNameLockedProperty); }
            set { SetValue(IsNameLockedProperty, value); }
        }

        public static readonly DependencyProperty IsNameLockedProperty = DependencyProperty.Register("IsNameLocked", typeof(bool), typeof(EmployerDetailsControl));

        private Employer Employer
        {
            get { return (Employer)DataContext; }
        }

        public string Path { get; set; }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        public EmployerDetailsControl()
        {
            // Set before InitializeComponent, together with the Name binding in the Loaded
            // handler, to supply the data-context type and name used by the state-tracking base.
            DataContextTypeName = "employer details of";
            InitializeComponent();
        }

        private void StateTrackingUserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Detaching limits the setup to the first Loaded event, so reloading the control does
            // not reset the data context or column widths.
            Loaded -= StateTrackingUserControl_Loaded;
            DataContext = Entities.Employer;
            SetBinding(DataContextNameProperty, new Binding("Name") { Mode = BindingMode.OneWay });
            LeftColumnDefinition.Width = Settings.Default.EmployerControl_GridWidthLeft;
            RightColumnDefinition.Width = Settings.Default.EmployerControl_GridWidthRight;
            IsNameLocked = ((App)Application.Current).IsStandardVersion(Entities);
            this.InitializeTips();
        }

        private void StateTrackingUserControl_Saved(object sender, StateTrackingEventArgs args)
        {
            // Rechecked after each save because the saved data is what IsStandardVersion is given.
            IsNameLocked = ((App)Application.Current).IsStandardVersion(Entities);
        }

        private void ChangeImage_Click(object sender, EventArgs args)
        {
            // Let the user select an image
            var dialog = new OpenFileDialog { Filter = "Image Files (*.jpg, *.jpeg, *.png, *.gif)|*.JPG;*.JPEG;*.PNG;*.GIF", CheckFileExists = true };
            bool? result = dialog.ShowDialog();
            // If they selected one
            if (result.GetValueOrDefault() && result.HasValue)
            {
                Stream stream = null;
                try
                {
                    // Open the file
                    stream = dialog.OpenFile();
                    // Read the logo content
                    byte[] logo;
                    using (var reader = new BinaryReader(stream))
                    {
                        // The whole file is read into memory, and the length cast to int limits it
                        // to files under 2 GB. Disposing the reader also closes this first stream.
                        logo = reader.ReadBytes((int)stream.Length);
                    }
                    // Store the logo dimensions and MIME type
                    stream = dialog.OpenFile();
                    // With CreateOptions None, EndInit decodes immediately, so an invalid image
                    // throws here and is caught below.
                    var image = new BitmapImage { CreateOptions = BitmapCreateOptions.None };
                    image.BeginInit();
                    image.StreamSource = stream;
                    image.EndInit();
                    Employer.LogoWidth = image.PixelWidth;
                    Employer.LogoHeight = image.PixelHeight;
                    string extension = new FileInfo(dialog.FileName).Extension.Substring(1).ToLower();
                    // The extension is lower-cased without its dot. For example, "Logo.JPEG" gives
                    // "jpeg" and so "image/jpg", and any other extension gives
                    // "application/octet-stream".
                    Employer.LogoMimeType = extension == "jpg" || extension == "jpeg" ? "image/jpg" : extension == "png" ? "image/png" : extension == "gif" ? "image/gif" : "application/octet-stream";
                    // The bytes are assigned only after the image has decoded, so a file that
                    // fails to decode does not replace the logo.
                    Employer.Logo = logo;
                    OnValueChanged(false);
                }
                catch (Exception)
                {
                    // Use this catch-all because we don't want to load exceptions in the debugger, and inform the user
                    var messageDialog = new MessageDialog { Title = "Bright Contracts", Message = "The file you selected is not a valid image." };
                    messageDialog.ShowDialog();
                }
                finally
                {
                    // Closes the second stream whether decoding succeeded or failed; it stays null
                    // only if the first OpenFile threw.
                    if (stream != null)
                        stream.Close();
                }
            }
        }

        private void RemoveImage_Click(object sender, RoutedEventArgs args)
        {
            // Only the bytes are cleared; LogoWidth, LogoHeight and LogoMimeType keep their
            // earlier values.
            Employer.Logo = null;
            OnValueChanged(false);
        }

        private void GridSplitter_DragCompleted(object sender, DragCompletedEventArgs args)
        {
            // The widths are saved at once so the next Loaded restores the layout the user dragged
            // to.
            Settings.Default.EmployerControl_GridWidthLeft = LeftColumnDefinition.Width;
            Settings.Default.EmployerControl_GridWidthRight = RightColumnDefinition.Width;
            Settings.Default.Save();
        }

        /// <summary>
        /// No path is handled, so navigation to this control leaves its state unchanged.
        /// </summary>
        public void Navigate(NavigationPath path)
        {
        }
    }
}
