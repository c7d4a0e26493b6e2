using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Ros;
using Belvovan.Utilities;
using Belvovan.Windows;

namespace Belvovan.IE.BrightPay.UI.PayeMod
{
    /// <summary>
    /// Retrieves the employer's RPNs from Revenue for a period, then offers to create RPNs for the
    /// period's employees Revenue holds none for.
    /// </summary>
    public partial class RetrieveAndCreateRpnsDialog
    {
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register(nameof(State), typeof(RetrieveAndCreateRpnsDialogState), typeof(RetrieveAndCreateRpnsDialog));
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register(nameof(Message), typeof(string), typeof(RetrieveAndCreateRpnsDialog));
        public static readonly DependencyProperty ValidationErrorsProperty = DependencyProperty.Register(nameof(ValidationErrors), typeof(IEnumerable<string>), typeof(RetrieveAndCreateRpnsDialog));

        private readonly Period _period;
        private RosSubmission _submission;

        public RetrieveAndCreateRpnsDialogState State
        {
            get { return (RetrieveAndCreateRpnsDialogState)GetValue(StateProperty); }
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

        public ObservableCollection<Selectable<Employee>> EmployeesWithoutRpns { get; } = new ObservableCollection<Selectable<Employee>>();

        public RetrieveAndCreateRpnsDialog(Period period)
        {
            _period = period;

            InitializeComponent();
        }

        private async void Window_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= Window_Loaded;

            State = RetrieveAndCreateRpnsDialogState.Retrieving;
            Message = "Retrieving RPNs from Revenue...";

            if (!await SendAsync(new RpnLookup(Entities, _period)))
            {
                State = _submission?.Status == RosSubmissionStatus.CommunicationError ? RetrieveAndCreateRpnsDialogState.RetrieveCommunicationError : RetrieveAndCreateRpnsDialogState.RetrieveValidationError;
                return;
            }

            Entities.SaveChanges();

            // Employees paid in the period that Revenue sent no RPN for.
            foreach (var employee in _period.Payslips.Select(e => e.Employee).Distinct().Where(e => !e.Rpns.Any()))
            {
                EmployeesWithoutRpns.Add(new Selectable<Employee>(employee, true));
            }

            if (EmployeesWithoutRpns.Count == 0)
            {
                new MessageDialog { Title = "BrightPay 2026", Message = "The RPNs have been retrieved.", Owner = this }.ShowDialog();
                Close();
                return;
            }

            State = RetrieveAndCreateRpnsDialogState.PromptCreate;
            Message = string.Format("The RPNs have been retrieved. Revenue holds no RPN for {0} employee{1}. Select the employees to create RPNs for.", EmployeesWithoutRpns.Count, EmployeesWithoutRpns.Count == 1 ? string.Empty : "s");
        }

        private async void CreateRpns_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            var employees = EmployeesWithoutRpns.Where(e => e.IsSelected).Select(e => e.Item).ToList();

            if (employees.Count == 0)
            {
                new MessageDialog { Title = "BrightPay 2026", Message = "Please select at least one employee.", Owner = this }.ShowDialog();
                return;
            }

            State = RetrieveAndCreateRpnsDialogState.Creating;
            Message = "Creating RPNs with Revenue...";

            var rpnCreate = new RpnCreate(_period);

            await rpnCreate.Populate(employees);

            if (!await SendAsync(rpnCreate))
            {
                State = _submission?.Status == RosSubmissionStatus.CommunicationError ? RetrieveAndCreateRpnsDialogState.CreateCommunicationError : RetrieveAndCreateRpnsDialogState.CreateValidationError;
                return;
            }

            Entities.SaveChanges();

            new MessageDialog { Title = "BrightPay 2026", Message = string.Format("RPNs have been created for {0} employee{1}.", employees.Count, employees.Count == 1 ? string.Empty : "s"), Owner = this }.ShowDialog();
            Close();
        }

        /// <summary>
        /// Sends to Revenue with the employer's certificate; false, with the reason shown, when
        /// no certificate is chosen or Revenue does not accept the request.
        /// </summary>
        private async Task<bool> SendAsync(IRosSubmissionSource source)
        {
            ValidationErrors = null;

            var certificateSettings = Properties.Settings.Default.GetCertificateSettings(Entities.Employer.PreferredCertificateThumbprint, null, null, this);

            if (certificateSettings == null)
            {
                _submission = null;
                Message = "No certificate was chosen, so Revenue could not be contacted.";
                return false;
            }

            _submission = new RosSubmission(SynchronizationContext.Current, source, certificateSettings);
            _communicationErrorControl.DataContext = _submission;

            await _submission.SendAndReceive();

            if (_submission.Status == RosSubmissionStatus.Accepted)
            {
                return true;
            }

            if (_submission.Status == RosSubmissionStatus.CommunicationError)
            {
                Message = "There was a problem communicating with Revenue.";
            }
            else
            {
                Message = "Revenue rejected the request.";
                ValidationErrors = (_submission.ValidationErrors ?? new List<RosError>()).Select(e => string.Format("{0}: {1}", e.Code, e.Description)).ToList();
            }

            return false;
        }

        private void Window_Closing(object sender, CancelEventArgs args)
        {
            _submission?.Cancel();
        }
    }
}
