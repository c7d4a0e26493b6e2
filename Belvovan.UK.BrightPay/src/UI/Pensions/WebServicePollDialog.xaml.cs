using System;
using System.Linq;
using System.Windows;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
    /// <summary>
    /// Asks the pension provider again for the answer to the latest submission still waiting for one (of a period's
    /// contributions, or of the account's enrolments), and shows the status it then has.
    /// </summary>
    public partial class WebServicePollDialog
    {
        public static readonly DependencyProperty StatusTextProperty = DependencyProperty.Register(nameof(StatusText), typeof(string), typeof(WebServicePollDialog));

        private readonly AeAccount _account;
        private readonly AeWebServiceRequest _request;

        public string StatusText
        {
            get => (string)GetValue(StatusTextProperty);
            set => SetValue(StatusTextProperty, value);
        }

        public WebServicePollDialog(AeContributionsSubmission submission)
            : this(submission.Account, submission.WebServiceThreads)
        {
        }

        public WebServicePollDialog(AeAccount account)
            : this(account, account.WebServiceThreads.Where(e => e.Type == AeWebServiceThreadType.EnrolmentSubmission))
        {
        }

        private WebServicePollDialog(AeAccount account, System.Collections.Generic.IEnumerable<AeWebServiceThread> threads)
        {
            _account = account;
            _request = threads.LastOrDefault(e => !e.IsComplete && e.StartRequest != null)?.StartRequest;
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= Window_Loaded;
            if (_request == null)
            {
                StatusText = $"No submission is waiting for a response from {_account.Name}.";
            }
            else if (!_request.IsPollable)
            {
                StatusText = $"{_account.Name} gives no way to ask for the response again. The submission is {_request.Status.ToString().ToLower()}.";
            }
            else if (WebServiceHelper.Authorise(this, _account))
            {
                StatusText = "Checking for a response...";
                _account.WebServiceResponseProcessed += Account_WebServiceResponseProcessed;
                _request.Poll();
            }
        }

        private void Account_WebServiceResponseProcessed(object sender, AeWebServiceResponseProcessedEventArgs args)
        {
            if (args.OriginalRequest != _request)
            {
                return;
            }

            Dispatcher.Invoke(() => StatusText = $"Response from {_account.Name}: {_request.Status.ToString().ToLower()}.");
        }

        private void Window_Closed(object sender, EventArgs args)
        {
            _account.WebServiceResponseProcessed -= Account_WebServiceResponseProcessed;
        }
    }
}
