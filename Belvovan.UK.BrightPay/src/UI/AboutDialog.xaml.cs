using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace Belvovan.UK.BrightPay.UI
{
    public partial class AboutDialog : Controls.Window
    {
        public static readonly DependencyProperty VersionProperty = DependencyProperty.Register(nameof(AboutDialog.Version), typeof(string), typeof(AboutDialog), null);

        public string Version
        {
            get => (string)GetValue(AboutDialog.VersionProperty);
            set => SetValue(AboutDialog.VersionProperty, value);
        }

        public AboutDialog()
        {
            var assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version;

            Version = $"{assemblyVersion.Major}.{assemblyVersion.Minor}.{assemblyVersion.Build} ({(Environment.Is64BitProcess ? "64-bit" : "32-bit")})";

            // Version is set before the XAML loads, so bindings read the final text the first
            // time.
            InitializeComponent();
        }

        private void NavigateUrl_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Only works when the command comes from a Hyperlink with NavigateUri set.
            App.NavigateToUrl((args.Source as System.Windows.Documents.Hyperlink).NavigateUri.ToString());
        }
    }
}
