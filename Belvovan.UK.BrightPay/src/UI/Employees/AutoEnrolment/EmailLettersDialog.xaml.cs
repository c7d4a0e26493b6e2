using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Documents;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment
{
    /// <summary>
    /// E-mails each employee ticked (those with an e-mail address, all at first) the auto enrolment letter as a PDF,
    /// through the e-mail dispatcher (setting "Dispatcher.Url.Legacy"), with the employer's reply-to address.
    /// </summary>
    public partial class EmailLettersDialog
    {
        public static readonly DependencyProperty EmailSubjectProperty = DependencyProperty.Register(nameof(EmailSubject), typeof(string), typeof(EmailLettersDialog), new PropertyMetadata("Your workplace pension"));
        public static readonly DependencyProperty EmailBodyProperty = DependencyProperty.Register(nameof(EmailBody), typeof(string), typeof(EmailLettersDialog), new PropertyMetadata("Please find attached a letter about your workplace pension."));

        public List<Selectable<Payslip>> Payslips { get; }

        public string EmailSubject
        {
            get => (string)GetValue(EmailSubjectProperty);
            set => SetValue(EmailSubjectProperty, value);
        }

        public string EmailBody
        {
            get => (string)GetValue(EmailBodyProperty);
            set => SetValue(EmailBodyProperty, value);
        }

        public EmailLettersDialog(IEnumerable<Payslip> payslips)
        {
            Payslips = payslips.Where(e => !string.IsNullOrWhiteSpace(e.Employee.PrimaryEmailAddressValue)).Select(e => new Selectable<Payslip>(e, true)).ToList();
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            var payslips = Payslips.Where(e => e.IsSelected).Select(e => e.Item).ToList();
            if (!payslips.Any())
                return;
            var request = new EmailFlowDocumentsRequest(ConfigurationManager.AppSettings["Dispatcher.Url.Legacy"], payslips.Select(e => e.Employee), Entities.Employer.PayslipEmailReplyTo, null, EmailSubject, EmailBody, "Pension Letter", false)
            {
                GetDocumentBytes = e => PrintLettersDialog.GetLettersDocument(payslips.Where(f => f.Employee == e)).GetPdfBytes(null, CreatePdfLettersDialog.A4DocumentInfo, null)
            };
            request.Sent += (s, a) => Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                new MessageDialog { Title = Title, Message = "The emails have been queued.", Owner = this }.ShowDialog();
                DialogResult = true;
                Close();
            }));
            request.Error += (s, a) => Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                new MessageDialog { Title = Title, Message = "The email server could not be contacted.", AdditionalInformation = "Please ensure your internet connection is active.", Owner = this }.ShowDialog()));
            request.Send();
        }
    }
}
