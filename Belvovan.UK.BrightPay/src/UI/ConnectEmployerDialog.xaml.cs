using System;
using System.Linq;
using System.Windows;
using Belvovan.BrightPay.Cloud.Client.Async;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.UK.BrightPay.UI
{
    /// <summary>
    /// Links the open employer (the cloud context) to BrightPay Connect for the tax year: the user
    /// signs in (unless signed in already), chooses the employer of the account to link it to (the
    /// one it was linked to before is chosen first) or none to add it to the account, and the file
    /// then holds the cloud id of the employer it is linked to.
    /// </summary>
    public partial class ConnectEmployerDialog
    {
        private readonly IContext _context;
        private readonly CloudClient _client;
        /// <summary>Tags this dialog's link, as the client is shared by every window.</summary>
        private readonly string _identity = Guid.NewGuid().ToString();

        public ConnectEmployerDialog(IContext context)
        {
            _context = context;
            _client = ((IApplicationWithCloudClient)Application.Current).CloudClient;
            DataContext = context;
            InitializeComponent();

            _client.SignedIn += Client_SignedIn;
            _client.SignInFailed += Client_Failed;
            _client.RetrievedEmployers += Client_RetrievedEmployers;
            _client.RetrieveEmployersFailed += Client_Failed;
            _client.ConnectedEmployer += Client_ConnectedEmployer;
            _client.ConnectEmployerFailed += Client_ConnectEmployerFailed;
            if (_client.IsSignedIn)
                Client_SignedIn(null, EventArgs.Empty);
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            messageTextBlock.Visibility = Visibility.Collapsed;
            IsEnabled = false;
            if (signInPanel.Visibility == Visibility.Visible)
                _client.SignIn(usernameTextBox.Text.Trim(), passwordBox.Password);
            else
                _client.ConnectEmployer(_identity, _context, employersListBox.SelectedItem as CloudEmployer);
        }

        private void Client_SignedIn(object sender, EventArgs args)
        {
            signInPanel.Visibility = Visibility.Collapsed;
            employersPanel.Visibility = Visibility.Visible;
            okButton.Content = "Link";
            IsEnabled = false;
            _client.RetrieveEmployers();
        }

        private void Client_RetrievedEmployers(object sender, EventArgs args)
        {
            employersListBox.ItemsSource = _client.Employers;
            employersListBox.SelectedItem = _client.Employers.FirstOrDefault(e => e.CloudId == _context.Employer.CloudId);
            IsEnabled = true;
        }

        private void Client_ConnectEmployerFailed(object sender, ConnectEmployerFailedEventArgs args)
        {
            if (args.Identity == _identity)
                Client_Failed(sender, args);
        }

        private void Client_Failed(object sender, CloudClientErrorEventArgs args)
        {
            messageTextBlock.Text = args.Error.Message ?? "BrightPay Connect could not be reached (" + args.Error.Result + ").";
            messageTextBlock.Visibility = Visibility.Visible;
            IsEnabled = true;
        }

        private void Client_ConnectedEmployer(object sender, ConnectedEmployerEventArgs args)
        {
            if (args.Identity != _identity)
                return;

            _context.Employer.CloudId = args.CloudId;
            _context.Save();
            DialogResult = true;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs args)
        {
            _client.SignedIn -= Client_SignedIn;
            _client.SignInFailed -= Client_Failed;
            _client.RetrievedEmployers -= Client_RetrievedEmployers;
            _client.RetrieveEmployersFailed -= Client_Failed;
            _client.ConnectedEmployer -= Client_ConnectedEmployer;
            _client.ConnectEmployerFailed -= Client_ConnectEmployerFailed;
        }
    }
}
