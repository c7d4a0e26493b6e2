using System;
using System.Windows;

namespace Belvovan.Windows.Versioning
{
    /// <summary>
    /// Tells the user about a new release. It is shown modeless, so its own DialogResult says what
    /// was chosen when it closes: true to download, false to skip the version, null to be reminded
    /// later.
    /// </summary>
    public partial class ReleaseDialog : Window
    {
        public string ProductName { get; set; }
        public string OldVersion { get; set; }
        public string NewVersion { get; set; }
        public DateTime? ReleaseDate { get; set; }
        public string ReleaseNotesHtml { get; set; }
        public string AdditionalInformation { get; set; }
        public string DownloadUrlX64 { get; set; }
        public string DownloadUrlX86 { get; set; }
        public bool IsSkipDisabled { get; set; }
        public bool IsSkipEnabled => !IsSkipDisabled;

        public new bool? DialogResult { get; set; }

        public ReleaseDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The 64-bit download on a 64-bit system when there is one, otherwise the 32-bit one.
        /// </summary>
        public string GetRelevantDownloadUrl()
        {
            return Environment.Is64BitOperatingSystem && !string.IsNullOrEmpty(DownloadUrlX64) ? DownloadUrlX64 : DownloadUrlX86;
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            if (!string.IsNullOrEmpty(ReleaseNotesHtml))
                _releaseNotesBrowser.NavigateToString(ReleaseNotesHtml);
        }

        private void DownloadButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = true;
            Close();
        }

        private void RemindButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = null;
            Close();
        }

        private void SkipButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = false;
            Close();
        }
    }
}
