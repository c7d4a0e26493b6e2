using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Naersa;
using Belvovan.Windows;

namespace Belvovan.IE.BrightPay.UI.AutoEnrolment
{
    /// <summary>
    /// Retrieves the employer's AEPNs from NAERSA for a period, a batch at a time, as its twin
    /// RetrieveAndCreateRpnsDialog retrieves the RPNs; the period's open payslips are then checked
    /// against them and updated from UpdateFromAepnsDialog.
    /// </summary>
    public partial class RetrieveAepnsDialog
    {
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register(nameof(State), typeof(RetrieveAepnsDialogState), typeof(RetrieveAepnsDialog));
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register(nameof(Message), typeof(string), typeof(RetrieveAepnsDialog));
        public static readonly DependencyProperty ValidationErrorsProperty = DependencyProperty.Register(nameof(ValidationErrors), typeof(IEnumerable<string>), typeof(RetrieveAepnsDialog));

        private readonly Period _period;
        private NaersaSubmission _submission;

        public RetrieveAepnsDialogState State
        {
            get { return (RetrieveAepnsDialogState)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        public IEnumerable<string> ValidationErrors
        {
            get { return (IEnumerable<string>)GetValue(ValidationErrorsProperty); }
            set { SetValue(ValidationErrorsProperty, value); }
        }

        public RetrieveAepnsDialog(Period period)
        {
            _period = period;

            InitializeComponent();
        }

        private async void Window_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= Window_Loaded;

            State = RetrieveAepnsDialogState.Retrieving;
            Message = "Retrieving AEPNs from NAERSA...";

            var certificateSettings = Properties.Settings.Default.GetCertificateSettings(Entities.Employer.PreferredCertificateThumbprint, null, null, this);

            if (certificateSettings == null)
            {
                State = RetrieveAepnsDialogState.RetrieveValidationError;
                Message = "No certificate was chosen, so NAERSA could not be contacted.";
                return;
            }

            var request = new DownloadAepnsRequest(Entities, _period);
            _submission = new NaersaSubmission(SynchronizationContext.Current, null, () => request, null) { CertificateSettings = certificateSettings };

            await _submission.SendAndReceive();

            if (_submission.Status == NaersaSubmissionStatus.Complete)
            {
                new MessageDialog { Title = "BrightPay 2026", Message = "The AEPNs have been retrieved.", Owner = this }.ShowDialog();
                Close();
                return;
            }

            if (_submission.Status == NaersaSubmissionStatus.Rejected)
            {
                State = RetrieveAepnsDialogState.RetrieveValidationError;
                Message = "NAERSA rejected the request.";
                ValidationErrors = (_submission.NaersaResponse?.Errors ?? new List<NaersaResponse.Error>()).Select(e => string.Format("{0}: {1}", e.Code, e.Message)).ToList();
            }
            else
            {
                State = RetrieveAepnsDialogState.RetrieveCommunicationError;
                Message = "There was a problem communicating with NAERSA. " + _submission.CommunicationErrorDescription;
            }
        }

        private void Window_Closing(object sender, CancelEventArgs args)
        {
            _submission?.Cancel();
        }
    }
}
