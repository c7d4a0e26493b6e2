/*
 * Edits the employer record that the Loaded handler places in the data context. It shows and
 * replaces the company logo, keeps the grid's column widths in user settings, and sets
 * IsNameLocked from the application's standard-version check. Setup runs once, on the first load.
 * The Saved handler recomputes the lock after each save. Choosing a logo opens the picked file
 * twice: once to copy its bytes and once to decode it for its pixel size.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Belvovan.IE.BrightContracts.Controls;
using Belvovan.IE.BrightContracts.Data;
using Belvovan.IE.BrightContracts.Properties;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Navigation;

namespace Belvovan.IE.BrightContracts.UI.PrivacyPolicies
{
    /// <summary>
    /// Interaction logic for PrivacyPolicyEmployerDetailsControl.xaml
    /// </summary>
    internal partial class PrivacyPolicyEmployerDetailsControl : StateTrackingUserControl, INavigationPathHandler
    {
        #region Instance Properties

        /// <summary>
        /// True when the application reports a standard version for the current entities; it is
        /// computed on the first load and again after every save.
        /// </summary>
        public bool IsNameLocked
        {
            get { return (bool)GetValue(IsNameLockedProperty); }
            set { SetValue(IsNameLockedProperty, value); }
        }
        public static readonly DependencyProperty IsNameLockedProperty =
            DependencyProperty.Register("IsNameLocked", typeof(bool), typeof(PrivacyPolicyEmployerDetailsControl), null);

        /// <summary>
        /// Typed view of DataContext, which the Loaded handler sets to Entities.Employer; a direct
        /// cast, so assigning any other kind of object makes this getter throw.
        /// </summary>
        private Employer Employer
        {
            get { return (Employer)DataContext; }
        }

        #endregion


        #region Constructors

        public PrivacyPolicyEmployerDetailsControl()
        {
            DataContextTypeName = "employer details of";
            InitializeComponent();
        }

        #endregion


        #region Event Handling

        private void StateTrackingUserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Detaches itself so the setup below runs only on the first load, not each time the
            // control is shown again.
            Loaded -= StateTrackingUserControl_Loaded;

            DataContext = Entities.Employer;
            // Keeps the base class's DataContextName in step with the employer's Name, flowing one
            // way from the data to the control.
            SetBinding(DataContextNameProperty, new Binding("Name") { Mode = BindingMode.OneWay });

            // Restores the widths that GridSplitter_DragCompleted stored in user settings, so the
            // layout carries over between sessions.
            LeftColumnDefinition.Width = Settings.Default.EmployerControl_GridWidthLeft;
            RightColumnDefinition.Width = Settings.Default.EmployerControl_GridWidthRight;

            IsNameLocked = ((App)Application.Current).IsStandardVersion(Entities);

            this.InitializeTips();
        }

        private void StateTrackingUserControl_Saved(object sender, Belvovan.Windows.Controls.StateTrackingEventArgs args)
        {
            IsNameLocked = ((App)Application.Current).IsStandardVersion(Entities);
        }

        private void ChangeImage_Click(object sender, EventArgs args)
        {
            var openFileDialog = new Microsoft.Win32.OpenFileDialog
                {
                    Filter = "Image Files (*.jpg, *.jpeg, *.png, *.gif)|*.JPG;*.JPEG;*.PNG;*.GIF",
                    CheckFileExists = true
                };

            if (openFileDialog.ShowDialog() == true)
            {
                // Declared outside the try so the finally block can close whichever stream was
                // opened last.
                Stream stream = null;
                try
                {
                    // Update the logo
                    stream = openFileDialog.OpenFile();
                    BinaryReader binaryReader;
                    // Disposing the reader also closes this first stream, which is why the file is
                    // opened a second time below for decoding.
                    using (binaryReader = new BinaryReader(stream))
                    {
                        // Reads the whole file in one call; the stream length is cast to int, so
                        // the file size must fit in an int.
                        Employer.Logo = binaryReader.ReadBytes((int)stream.Length);
                    }
                    OnValueChanged(false);

                    // Update the logo dimensions
                    stream = openFileDialog.OpenFile();
                    // If the file cannot be decoded as an image, the exception goes to the catch
                    // below, which shows a message instead of updating the size.
                    var bitmapImage = new BitmapImage
                    {
                        CreateOptions = BitmapCreateOptions.None
                    };
                    bitmapImage.BeginInit();
                    bitmapImage.StreamSource = stream;
                    bitmapImage.EndInit();
                    Employer.LogoWidth = bitmapImage.PixelWidth;
                    Employer.LogoHeight = bitmapImage.PixelHeight;

                    // Guess the MIME type by the filename extension
                    var extension = new FileInfo(openFileDialog.FileName).Extension.Substring(1).ToLower();
                    // For example, photo.JPEG gives the extension JPEG, lowered to jpeg, which
                    // maps to image/jpg. A name with no extension makes Substring throw, which
                    // also lands in the catch.
                    Employer.LogoMimeType = extension == "jpg" || extension == "jpeg" ? "image/jpg"
                        : extension == "png" ? "image/png"
                        : extension == "gif" ? "image/gif"
                        : "application/octet-stream";
                }
                catch (Exception)
                {
                    new MessageDialog
                        {
                            Title = "Bright Contracts",
                            Message = "The file you selected is not a valid image."
                        }.ShowDialog();
                }
                finally
                {
                    // Close the file
                    if (stream != null)
                        stream.Close();
                }
            }
        }

        private void RemoveImage_Click(object sender, RoutedEventArgs args)
        {
            // Removing the logo is reported through OnValueChanged in the same way as choosing
            // one.
            Employer.Logo = null;
            OnValueChanged(false);
        }

        private void GridSplitter_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs args)
        {
            // Saves both widths as soon as a drag ends, so the next load restores this layout.
            Settings.Default.EmployerControl_GridWidthLeft = LeftColumnDefinition.Width;
            Settings.Default.EmployerControl_GridWidthRight = RightColumnDefinition.Width;
            Settings.Default.Save();
        }

        #endregion


        #region INavigationPathHandler Members

        /// <see cref="Belvovan.Windows.Navigation.INavigationPathHandler" />
        public string Path { get; set; }

        /// <see cref="Belvovan.Windows.Navigation.INavigationPathHandler" />
        public void Navigate(NavigationPath path)
        {
        }

        #endregion
    }
}
