/*
 * Lets the user email CIS payment and deduction statements. The DataContext decides the scope: a
 * TaxPeriod offers eligible subcontractors in that period, and a Subcontractor offers that
 * subcontractor's closed payslips. Window_Loaded fills the selection list, supplies default email
 * settings and template, and hooks Closing. SendButton_Click checks validation and terms
 * agreement, then builds an EmailSubcontractorPayslipsRequest from the selected payslips and
 * drives State and IsCancellable from its events. Closing cancels any request and saves the
 * entities unless they already had unsaved changes when the dialog loaded.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Properties;
using Belvovan.Windows;
using Belvovan.Windows.Documents;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Cis
{
    /// <summary>
    /// Interaction logic for EmailStatementsDialog.xaml
    /// </summary>
    public partial class EmailStatementsDialog : Controls.Window
    {
        /// <summary>
        /// The send state the dialog shows; the handlers below set it to Sending, Sent, Error or
        /// Idle.
        /// </summary>
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(Data.EmailDialogState), typeof(EmailStatementsDialog));
        /// <summary>
        /// True while the running request can still be cancelled; cleared once the request raises
        /// Sending.
        /// </summary>
        public static readonly DependencyProperty IsCancellableProperty = DependencyProperty.Register("IsCancellable", typeof(bool), typeof(EmailStatementsDialog), new PropertyMetadata(true));
        public static readonly DependencyProperty IsInvalidEmployeesProperty = DependencyProperty.Register("IsInvalidEmployees", typeof(bool), typeof(EmailStatementsDialog));
        /// <summary>
        /// Whether the entities had unsaved changes when the dialog loaded; if so, closing does not
        /// save them.
        /// </summary>
        private bool _alreadyHasChanges;
        /// <summary>
        /// The last request started by Send; kept so Reset and Closing can cancel it.
        /// </summary>
        private Data.EmailSubcontractorPayslipsRequest _request;

        public Data.EmailDialogState State
        {
            get => (Data.EmailDialogState)GetValue(StateProperty);
            set => SetValue(StateProperty, value);
        }                

        public bool IsCancellable
        {
            get => (bool)GetValue(IsCancellableProperty);
            set => SetValue(IsCancellableProperty, value);
        }

        public bool IsInvalidEmployees
        {
            get => (bool)GetValue(IsInvalidEmployeesProperty);
            set => SetValue(IsInvalidEmployeesProperty, value);
        }
        
        /// <summary>
        /// Whichever of these two types DataContext holds picks the mode used in Window_Loaded and
        /// GetRelevantPayslips.
        /// </summary>
        private Data.TaxPeriod Period => DataContext as Data.TaxPeriod;

        private Data.Subcontractor Subcontractor => DataContext as Data.Subcontractor;

        public EmailStatementsDialog()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Detached so the setup runs once even if Loaded is raised again.
            Loaded -= Window_Loaded;
            _alreadyHasChanges = Entities.HasChanges(false);
            Closing += Window_Closing;

            // Defaults apply only when both subject and body are empty, so a body the user kept
            // without a subject is left alone.
            if (string.IsNullOrEmpty(Entities.Employer.SubcontractorPayslipEmailSubject) && string.IsNullOrEmpty(Entities.Employer.SubcontractorPayslipEmailBody))
            {
                Entities.Employer.UseDefaultSubcontractorPayslipEmailSettings();
            }

            if (Period != null)
            {
                Title = string.Format("Email Payment and Deduction Statements ({0} Ending {1})", Period.Type.Name, Period.EndDate.ToString("d MMMM"));
                // Offers only closed payslips with non-zero net pay whose subcontractor has a
                // primary email address.
                PayslipSelectionListControl.AddRange(Period.GetSubcontractorPayslipDelegates(Entities).Where(e => !e.IsOpen && e.NetPay != 0 && e.Subcontractor.PrimaryEmailAddressValue != null), false);
            }

            else if (Subcontractor != null)
            {
                Title = string.Format("Email Payment and Deduction Statements ({0})", Subcontractor.TradingName);
                PayslipSelectionListControl.IsSubcontractorOrderingDisabled = true;
                PayslipSelectionListControl.AddRange(Subcontractor.GetClosedPayslips().Where(e => e.NetPay != 0 && e.Subcontractor.PrimaryEmailAddressValue != null), false);
            }

            var hmrcDesignTemplates = GetDesignTemplates();
            // A stored template identifier that is not in the list is replaced by the first entry,
            // so the combo box starts on a listed template.
            if (!hmrcDesignTemplates.Any(e => e.Identifier == Entities.Employer.SubcontractorPayslipEmailTemplate))
            {
                Entities.Employer.SubcontractorPayslipEmailTemplate = hmrcDesignTemplates.First().Identifier;
            }

            TemplateComboBox.ItemsSource = hmrcDesignTemplates;
        }

        internal static List<Data.DesignTemplate> GetDesignTemplates()
        {
            return new List<Data.DesignTemplate>
            {               
                new Data.DesignTemplate("UK-HMRC-CISPDS-A4", "HMRC - PDF - A4", "Attaches a single A4 PDF statement to each email.", "/Resources/Templates/Cis/Hmrc-ExportPreview.png", false, false)
            };
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs args)
        {
            _request?.Cancel();
            if (!_alreadyHasChanges)
            {
                Entities.SaveChanges();
            }
        }

        private void SendButton_Click(object sender, RoutedEventArgs args)
        {
            if (!this.Validate(false))
            {
                return;
            }

            // Agreement to the mail terms is asked for once and stored in user settings; declining
            // stops the send.
            if (!Settings.Default.IsAgreedToEmailTerms)
            {
                var dialog = new YesNoDialog();
                dialog.Message = "Email Payslips Terms of Use";
                dialog.AdditionalInformation = App.MailServerTermsOfUse;
                dialog.YesButtonLabel = "I Agree";
                dialog.NoButtonLabel = "Cancel";
                dialog.Owner = GetWindow(this);
                if (dialog.ShowDialog() == true)
                {
                    Settings.Default.IsAgreedToEmailTerms = true;
                    Settings.Default.Save();
                }

                else
                {
                    return;
                }
            }

            IsCancellable = true;
            State = Data.EmailDialogState.Sending;
            // The queue URL is the Dispatcher.Url setting, or Dispatcher.Url.Debugger while a
            // debugger is attached, with Queue.ashx appended. The selected payslips are copied to
            // a list at this point.
            _request = new Data.EmailSubcontractorPayslipsRequest(ConfigurationManager.AppSettings["Dispatcher.Url" + (Debugger.IsAttached ? ".Debugger" : string.Empty)] + "Queue.ashx", Entities.Employer, GetRelevantPayslips().ToList());
            if (Application.Current.Properties["UserAgent"] != null)
            {
                _request.UserAgent = Application.Current.Properties["UserAgent"].ToString();
            }
            // Handlers go through Dispatcher.Invoke so the dependency properties are set on the UI
            // thread, whichever thread raises the events.
            _request.Sending += delegate { Dispatcher.Invoke(() => { IsCancellable = false; }); };
            _request.Sent += delegate { Dispatcher.Invoke(() => { State = Data.EmailDialogState.Sent; }); };
            _request.Error += delegate { Dispatcher.Invoke(() => { State = Data.EmailDialogState.Error; }); };

            _request.Send();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = false;
            Close();
        }

        private void ResetButton_Click(object sender, RoutedEventArgs args)
        {
            // Cancels any running request and returns to Idle so the user can send again; the
            // cancelled request stays in _request.
            _request?.Cancel();
            State = Data.EmailDialogState.Idle;
        }

        private IEnumerable<Data.SubcontractorPayslip> GetRelevantPayslips()
        {
            // Maps each selected row to its payslip (the row itself when the dialog is for one
            // subcontractor, else the subcontractor's payslip for this period) and drops
            // subcontractors without one.
            return from e in PayslipSelectionListControl.GetSelectedPayslips() select Period == null ? e as Data.SubcontractorPayslip : e.Subcontractor.GetPayslip(Period) into e where e != null select e;
        }

        private void MenuItem_Click(object sender, RoutedEventArgs args)
        {
            var menuItem = (MenuItem)sender;
            // Finds the text box from the layout: the menu's placement target sits in a DockPanel
            // whose next sibling is the TextBox. The menu item's Tag holds the text to insert.
            var textBox = menuItem.FindAncestor<ContextMenu>().PlacementTarget.FindAncestor<DockPanel>().GetNextSibling<TextBox>();
            textBox.SelectedText = (string)menuItem.Tag;
            // Pushes the inserted text to the bound source now rather than waiting for the
            // binding's own update trigger.
            textBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }
    }
}
