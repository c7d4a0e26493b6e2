using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Documents;
using Belvovan.IE.BrightPay.Data.Ros;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Documents;

namespace Belvovan.IE.BrightPay.UI.Revenue
{
    /// <summary>
    /// The returns reconciliation of the Revenue section: each P30 month with finalised payslips,
    /// its finalised and submitted figures, and the figures Revenue returns for it when retrieved.
    /// </summary>
    public partial class ReturnLookupControl
    {
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register(nameof(State), typeof(ReturnLookupControlState), typeof(ReturnLookupControl));
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register(nameof(Message), typeof(string), typeof(ReturnLookupControl));
        public static readonly DependencyProperty ValidationErrorsProperty = DependencyProperty.Register(nameof(ValidationErrors), typeof(IEnumerable<string>), typeof(ReturnLookupControl));

        private List<P30> _p30s = new List<P30>();

        public ReturnLookupControlState State
        {
            get { return (ReturnLookupControlState)GetValue(StateProperty); }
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

        public ObservableCollection<RevenueReconciliation> Reconciliations { get; } = new ObservableCollection<RevenueReconciliation>();

        public ReturnLookupControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the P30 months that hold finalised payslips, with nothing yet returned.
        /// </summary>
        public void Refresh()
        {
            if (State == ReturnLookupControlState.Retrieving)
                return;

            var payDates = Entities.Payslips.Where(e => !e.IsOpen && e.PayDate != null).Select(e => e.PayDate.Value).ToList();
            _p30s = Entities.P30s.ToList().Where(p => payDates.Any(d => d.Date >= p.PeriodStartDate && d.Date <= p.PeriodEndDate)).OrderBy(e => e.PeriodStartDate).ToList();
            Reconciliations.Clear();
            foreach (var p30 in _p30s)
                Reconciliations.Add(new RevenueReconciliation(p30, null));

            State = ReturnLookupControlState.Idle;
            ValidationErrors = null;
            Message = _p30s.Count == 0 ? "There are no finalised payslips to reconcile." : "Retrieve from Revenue to compare the submitted figures with Revenue's.";
        }

        /// <summary>
        /// Looks up Revenue's returns of each month in turn; the figures are shown once all are in.
        /// </summary>
        private async void RetrieveButton_Click(object sender, RoutedEventArgs args)
        {
            if (State == ReturnLookupControlState.Retrieving || _p30s.Count == 0)
                return;

            var certificateSettings = Properties.Settings.Default.GetCertificateSettings(Entities.Employer.PreferredCertificateThumbprint, null, null, this);
            if (certificateSettings == null)
            {
                Message = "No certificate was chosen, so Revenue could not be contacted.";
                return;
            }

            State = ReturnLookupControlState.Retrieving;
            Message = "Retrieving the returns from Revenue...";
            ValidationErrors = null;

            var reconciliations = new List<RevenueReconciliation>();
            foreach (var p30 in _p30s)
            {
                var lookup = new ReturnLookup(Entities, p30.PeriodStartDate, p30.PeriodEndDate);
                var submission = new RosSubmission(SynchronizationContext.Current, lookup, certificateSettings);

                await submission.SendAndReceive();

                if (submission.Status == RosSubmissionStatus.CommunicationError)
                {
                    State = ReturnLookupControlState.RetrieveCommunicationError;
                    Message = "There was a problem communicating with Revenue. " + submission.CommunicationErrorDescription;
                    return;
                }

                if (submission.Status != RosSubmissionStatus.Accepted)
                {
                    State = ReturnLookupControlState.RetrieveValidationError;
                    Message = "Revenue rejected the request.";
                    ValidationErrors = (submission.ValidationErrors ?? new List<RosError>()).Select(e => string.Format("{0}: {1}", e.Code, e.Description)).ToList();
                    return;
                }

                reconciliations.Add(new RevenueReconciliation(p30, lookup.RosResponse));
            }

            Reconciliations.Clear();
            foreach (var reconciliation in reconciliations)
                Reconciliations.Add(reconciliation);

            State = ReturnLookupControlState.Retrieved;
            Message = string.Format("Retrieved from Revenue on {0:d MMMM yyyy} at {0:HH:mm}.", DateTime.Now);
        }

        private void PrintButton_Click(object sender, RoutedEventArgs args)
        {
            if (Reconciliations.Count == 0)
                return;

            this.FindWindow<MainWindow>().RegisterChildWindow(new RevenueReconciliationsDocument(Entities, Reconciliations).GetPrintDocument().PrintPreview(Dispatcher, new DocumentInfo(new DocumentSettings("Revenue Reconciliation", false))
            {
                Title = "Revenue Reconciliation",
                ExportPath = App.GetExportPath(Entities.FilePath, "Reports")
            }));
        }
    }
}
