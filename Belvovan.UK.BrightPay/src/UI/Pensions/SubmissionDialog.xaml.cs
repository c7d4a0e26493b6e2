using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Aviva;
using Microsoft.Win32;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
    /// <summary>
    /// Sends a submission to the pension provider: a period's contributions go as the provider's contributions file,
    /// the enrolments not yet sent (or, when asked, all of them) go to the provider's web service, whose answer is
    /// shown when it is processed.
    /// </summary>
    public partial class SubmissionDialog
    {
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(nameof(Description), typeof(string), typeof(SubmissionDialog));
        public static readonly DependencyProperty StatusTextProperty = DependencyProperty.Register(nameof(StatusText), typeof(string), typeof(SubmissionDialog));
        public static readonly DependencyProperty IsReadyProperty = DependencyProperty.Register(nameof(IsReady), typeof(bool), typeof(SubmissionDialog), new PropertyMetadata(true));

        private readonly AeAccount _account;
        private readonly AeContributionsSubmission _submission;
        private readonly List<AeEnrolment> _enrolments;
        private AeWebServiceRequest _request;

        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        public string StatusText
        {
            get => (string)GetValue(StatusTextProperty);
            set => SetValue(StatusTextProperty, value);
        }

        public bool IsReady
        {
            get => (bool)GetValue(IsReadyProperty);
            set => SetValue(IsReadyProperty, value);
        }

        public string SendButtonLabel => _submission != null ? "Create File" : "Send";

        public SubmissionDialog(AeContributionsSubmission submission)
        {
            _submission = submission;
            _account = submission.Account;
            Description = $"{_account.Name} contributions for {submission.IPeriod}: {submission.GetPayslips().Count()} employees, {submission.TotalContributionAmount:N2} in total.";
            InitializeComponent();
        }

        /// <summary>
        /// The account's enrolments into its schemes not yet sent (all of them with isAllEnrolments).
        /// </summary>
        public SubmissionDialog(AeAccount account, bool isAllEnrolments)
        {
            _account = account;
            _enrolments = account.GetEnrolments().Where(e => e.MembershipDate != null && (isAllEnrolments || e.SubmissionStatus != AeSubmissionStatus.Sent && e.SubmissionStatus != AeSubmissionStatus.ManuallySent && e.SubmissionStatus != AeSubmissionStatus.Polling)).ToList();
            Description = $"{_enrolments.Count} enrolments to send to {account.Name}.";
            IsReady = _enrolments.Any();
            InitializeComponent();
        }

        private void SendButton_Click(object sender, RoutedEventArgs args)
        {
            if (_submission != null)
            {
                CreateFile();
                return;
            }

            if (!WebServiceHelper.Authorise(this, _account))
            {
                return;
            }

            if (_account.Type != AeAccountType.Aviva)
            {
                StatusText = $"{_account.Name} takes no enrolments through its web service.";
                return;
            }

            IsReady = false;
            StatusText = "Sending...";
            _account.WebServiceResponseProcessed += Account_WebServiceResponseProcessed;
            _request = new PostNewMembersRequest(_account, _enrolments);
            _request.SendAsync();
        }

        private void CreateFile()
        {
            var dialog = new SaveFileDialog
            {
                FileName = $"{_account.Name} contributions {_submission.IPeriod.EndDate:yyyy-MM-dd}.csv",
                Filter = "CSV files (*.csv)|*.csv"
            };
            if (dialog.ShowDialog(this) != true)
            {
                return;
            }

            try
            {
                _submission.CreateCsvFile(dialog.FileName);
                Entities.SaveChanges();
                StatusText = "The contributions file has been created.";
            }
            catch (NotSupportedException exception)
            {
                StatusText = exception.Message;
            }
        }

        /// <summary>
        /// The answer is processed on the scheduler's thread; it is shown and saved on the dialog's.
        /// </summary>
        private void Account_WebServiceResponseProcessed(object sender, AeWebServiceResponseProcessedEventArgs args)
        {
            if (args.OriginalRequest != _request)
            {
                return;
            }

            Dispatcher.Invoke(() =>
            {
                StatusText = _request.Status == AeWebServiceRequestStatus.Polling
                    ? $"{_account.Name} has accepted the enrolments for processing."
                    : $"{_account.Name} has not accepted the enrolments ({_request.Status}). See the submission errors for details.";
                Entities.SaveChanges();
            });
        }

        private void Window_Closed(object sender, EventArgs args)
        {
            _account.WebServiceResponseProcessed -= Account_WebServiceResponseProcessed;
        }
    }
}
