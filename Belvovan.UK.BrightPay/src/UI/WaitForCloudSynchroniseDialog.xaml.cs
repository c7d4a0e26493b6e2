using System;
using System.ComponentModel;
using System.Windows;
using Belvovan.BrightPay.Cloud.Client.Async;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.UK.BrightPay.UI
{
    /// <summary>
    /// Uploads the employer file to BrightPay Connect while the window closes. The result is true
    /// once it is uploaded, or when the user closes without it after a failure; false (Cancel)
    /// keeps the employer open.
    /// </summary>
    public partial class WaitForCloudSynchroniseDialog : Belvovan.UK.BrightPay.Controls.Window
    {
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register(nameof(Message), typeof(string), typeof(WaitForCloudSynchroniseDialog));
        public static readonly DependencyProperty IsFailedProperty = DependencyProperty.Register(nameof(IsFailed), typeof(bool), typeof(WaitForCloudSynchroniseDialog));

        /// <summary>Tags this dialog's upload, so events for other windows' uploads are ignored.</summary>
        private readonly string _guid = Guid.NewGuid().ToString();
        private readonly IContext _context;
        private CloudClient _client;

        public WaitForCloudSynchroniseDialog(IContext context)
        {
            _context = context;
            Message = "Please wait while your changes are synchronised with BrightPay Connect...";
            InitializeComponent();
        }

        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        public bool IsFailed
        {
            get => (bool)GetValue(IsFailedProperty);
            set => SetValue(IsFailedProperty, value);
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= Window_Loaded;
            _client = ((IApplicationWithCloudClient)Application.Current).CloudClient;
            _client.SynchronisedEmployer += Client_SynchronisedEmployer;
            _client.SynchroniseFailed += Client_SynchroniseFailed;
            _client.Synchronise(_guid, _context, true);
        }

        private void Window_Closing(object sender, CancelEventArgs args)
        {
            if (_client == null) return;
            _client.SynchronisedEmployer -= Client_SynchronisedEmployer;
            _client.SynchroniseFailed -= Client_SynchroniseFailed;
            _client = null;
        }

        private void Client_SynchronisedEmployer(object sender, CloudClientEventArgs args)
        {
            if (args.Identity != _guid) return;
            DialogResult = true;
            Close();
        }

        private void Client_SynchroniseFailed(object sender, SynchroniseFailedEventArgs args)
        {
            if (args.Identity != _guid) return;
            Message = "Your changes could not be synchronised with BrightPay Connect." + (args.Error?.Message != null ? " " + args.Error.Message : null);
            IsFailed = true;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = true;
            Close();
        }
    }
}
