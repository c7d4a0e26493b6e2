using System;
using System.Windows;
using System.Windows.Navigation;

namespace Belvovan.UK.BrightPay.Controls.Payments
{
    /// <summary>
    /// The payment service's log-in page in a browser window. Every address the browser goes to
    /// is handed to the caller, which closes the window once the log-in has come back.
    /// </summary>
    public partial class VendorServiceAuthDialog
    {
        private readonly string _url;
        private readonly Action<string> _navigating;
        private readonly Action<string> _navigated;
        private readonly Action<string> _trace;

        public VendorServiceAuthDialog(string url, int width, int height, Action<string> navigating, Action<string> navigated, Action<string> trace)
        {
            _url = url;
            _navigating = navigating;
            _navigated = navigated;
            _trace = trace;
            Width = width;
            Height = height;
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= Window_Loaded;
            _trace?.Invoke("Navigating to " + _url);
            _webBrowser.Navigate(_url);
        }

        private void Window_Closed(object sender, EventArgs args)
        {
            _webBrowser.Navigating -= WebBrowser_Navigating;
            _webBrowser.Navigated -= WebBrowser_Navigated;
            _webBrowser.Navigate("about:blank");
        }

        private void WebBrowser_Navigating(object sender, NavigatingCancelEventArgs args)
        {
            if (args.Uri == null) return;
            _trace?.Invoke("Navigating: " + args.Uri);
            _navigating?.Invoke(args.Uri.ToString());
        }

        private void WebBrowser_Navigated(object sender, NavigationEventArgs args)
        {
            if (args.Uri == null || !IsLoaded) return;
            _trace?.Invoke("Navigated: " + args.Uri);
            _navigated?.Invoke(args.Uri.ToString());
        }
    }
}
