using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using Microsoft.Win32;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Ros;

namespace Belvovan.IE.BrightPay.UI
{
    /// <summary>
    /// Adds a ROS certificate, what Commands.Certificates opens: the certificate file is opened with
    /// its password, a handshake with Revenue for the employer's registration number proves it, and
    /// only then is it recorded in the user's settings (with the password when it is remembered).
    /// </summary>
    public partial class CertificateHandshakeDialog
    {
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register(nameof(State), typeof(CertificateHandshakeDialogState), typeof(CertificateHandshakeDialog));
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register(nameof(Message), typeof(string), typeof(CertificateHandshakeDialog));
        public static readonly DependencyProperty FilePathProperty = DependencyProperty.Register(nameof(FilePath), typeof(string), typeof(CertificateHandshakeDialog));
        public static readonly DependencyProperty IsRememberPasswordProperty = DependencyProperty.Register(nameof(IsRememberPassword), typeof(bool), typeof(CertificateHandshakeDialog));
        public static readonly DependencyProperty EmployerRegistrationNumberProperty = DependencyProperty.Register(nameof(EmployerRegistrationNumber), typeof(string), typeof(CertificateHandshakeDialog));
        public static readonly DependencyProperty TainProperty = DependencyProperty.Register(nameof(Tain), typeof(string), typeof(CertificateHandshakeDialog));

        private RosSubmission _submission;

        public CertificateHandshakeDialogState State
        {
            get { return (CertificateHandshakeDialogState)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        public string FilePath
        {
            get { return (string)GetValue(FilePathProperty); }
            set { SetValue(FilePathProperty, value); }
        }

        public bool IsRememberPassword
        {
            get { return (bool)GetValue(IsRememberPasswordProperty); }
            set { SetValue(IsRememberPasswordProperty, value); }
        }

        public string EmployerRegistrationNumber
        {
            get { return (string)GetValue(EmployerRegistrationNumberProperty); }
            set { SetValue(EmployerRegistrationNumberProperty, value); }
        }

        public string Tain
        {
            get { return (string)GetValue(TainProperty); }
            set { SetValue(TainProperty, value); }
        }

        public CertificateHandshakeDialog()
        {
            InitializeComponent();
        }

        protected override void OnSourceInitialized(System.EventArgs args)
        {
            base.OnSourceInitialized(args);

            // The owner is known by now, and with it the open employer file.
            EmployerRegistrationNumber = Entities?.Employer?.EmployerRegistrationNumber;
        }

        private void BrowseButton_Click(object sender, RoutedEventArgs args)
        {
            var dialog = new OpenFileDialog { Filter = "ROS Certificates (*.p12)|*.p12|All Files (*.*)|*.*", CheckFileExists = true };

            if (dialog.ShowDialog(this) == true)
            {
                FilePath = dialog.FileName;
            }
        }

        private async void ConnectButton_Click(object sender, RoutedEventArgs args)
        {
            if (State == CertificateHandshakeDialogState.Connecting)
            {
                return;
            }

            var certificate = new Certificate(FilePath, string.IsNullOrWhiteSpace(Tain) ? CertificateType.Employer : CertificateType.Agent) { Tain = string.IsNullOrWhiteSpace(Tain) ? null : Tain.Trim() };
            var password = _passwordBox.Password;

            if (!certificate.IsValid || string.IsNullOrEmpty(password) || !certificate.Open(password, IsRememberPassword))
            {
                State = CertificateHandshakeDialogState.Failed;
                Message = "The file is not a ROS certificate, or the password is incorrect.";
                return;
            }

            State = CertificateHandshakeDialogState.Connecting;
            Message = "Connecting to Revenue...";

            _submission = new RosSubmission(SynchronizationContext.Current, new Handshake(EmployerRegistrationNumber ?? string.Empty), new CertificateSettings(certificate.FilePath, password, certificate.Tain));
            _communicationErrorControl.DataContext = _submission;

            await _submission.SendAndReceive();

            if (_submission.Status == RosSubmissionStatus.Accepted)
            {
                Properties.Settings.Default.AddCertificate(certificate);
                State = CertificateHandshakeDialogState.Success;
                Message = string.Format("The certificate {0} has been added.", certificate.Name);
            }
            else if (_submission.Status == RosSubmissionStatus.CommunicationError)
            {
                State = CertificateHandshakeDialogState.CommunicationError;
                Message = "There was a problem communicating with Revenue.";
            }
            else
            {
                State = CertificateHandshakeDialogState.Failed;
                Message = "Revenue did not accept the certificate. " + string.Join(" ", (_submission.ValidationErrors ?? new System.Collections.Generic.List<RosError>()).Select(e => e.Description));
            }

            certificate.Close();
        }

        private void Window_Closing(object sender, CancelEventArgs args)
        {
            _submission?.Cancel();
        }
    }
}
