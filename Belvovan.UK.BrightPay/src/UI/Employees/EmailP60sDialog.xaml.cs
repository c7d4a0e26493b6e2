using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Belvovan.Utilities.DispatcherClient;
using Belvovan.Windows;
using Belvovan.Windows.Validation;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    /// <summary>
    /// Interaction logic for EmailP60sDialog.xaml
    /// </summary>
    public partial class EmailP60sDialog : Controls.Window
    {
        #region Static Fields

        /// <summary>
        /// Identifies the State property.
        /// </summary>
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(EmailDialogState), typeof(EmailP60sDialog));

        /// <summary>
        /// Identifies the IsCancellable property.
        /// </summary>
        public static readonly DependencyProperty IsCancellableProperty = DependencyProperty.Register("IsCancellable", typeof(bool), typeof(EmailP60sDialog), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the IsInvalidEmployees property.
        /// </summary>
        public static readonly DependencyProperty IsInvalidEmployeesProperty = DependencyProperty.Register("IsInvalidEmployees", typeof(bool), typeof(EmailP60sDialog), new PropertyMetadata(true));

        #endregion

        #region Fields

        /// <summary>
        /// Indicates if the underlying data file has any changes
        /// </summary>
        private bool _alreadyHasChanges;

        /// <summary>
        /// The request handling the P60 requests
        /// </summary>
        private EmailP60sRequest _request;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating the email state.
        /// </summary>
        public EmailDialogState State
        {
            get
            {
                return (EmailDialogState)GetValue(StateProperty);
            }
            set
            {
                SetValue(StateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if the dialog can be cancelled.
        /// </summary>
        public bool IsCancellable
        {
            get
            {
                return (bool)GetValue(IsCancellableProperty);
            }
            set
            {
                SetValue(IsCancellableProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if any employees lack a valid primary email address.
        /// </summary>
        public bool IsInvalidEmployees
        {
            get
            {
                return (bool)GetValue(IsInvalidEmployeesProperty);
            }
            set
            {
                SetValue(IsInvalidEmployeesProperty, value);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initialises a new instance of an EmailP60sDialog class.
        /// </summary>
        public EmailP60sDialog() 
        {
            InitializeComponent();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Triggered when the window is first loaded.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="args">Details about the event.</param>
        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Unhook first load event
            Loaded -= Window_Loaded;
            // Taken before the defaults and template fix-up below change the employer. On close,
            // changes are saved only if the file had none pending when the dialog opened, so the
            // dialog's own edits are kept without committing unrelated unsaved work.
            _alreadyHasChanges = Entities.HasChanges();

            // Hook closing event
            Closing += Window_Closing;

            // Populate the default text if there is not currently any text there
            if (string.IsNullOrEmpty(Entities.Employer.P60EmailSubject) && string.IsNullOrEmpty(Entities.Employer.P60EmailBody))
                Entities.Employer.UseDefaultP60EmailSettings();

            // Find P60 employees
            var employees = Employee.GetP60Employees(Entities);

            // Check if there are invalid employees
            IsInvalidEmployees = employees.Any(e => !e.EmailAddresses.Any(f => f.IsPrimary));

            // Employees with no primary address were already counted by the check above and are
            // left out of the list entirely.
            foreach (var employee in employees.Where(e => e.EmailAddresses.Any(f => f.IsPrimary)))
            {
                // If more than one address is marked primary, the first one is used.
                string value = employee.EmailAddresses.First(f => f.IsPrimary).Value;

                // Check we have a valid email address
                if (string.IsNullOrEmpty(value) || !Regex.IsMatch(value, "[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?\\.)+[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?"))
                {
                    // The flag may already be set by the no-primary check. Employees with a bad
                    // address are left out rather than added unticked.
                    if (!IsInvalidEmployees)
                        IsInvalidEmployees = true;
                }
                else
                    _employeeSelectionListControl.Add(employee, true);
            }

            var templates = GetDesignTemplates();
            // A stored identifier that is not offered, such as an empty value, falls back to the
            // first template. First() would throw on an empty list, so the list must keep at least
            // one entry.
            if (!templates.Any(e => e.Identifier == Entities.Employer.P60EmailTemplate))
                Entities.Employer.P60EmailTemplate = templates.First().Identifier;
            TemplateComboBox.ItemsSource = templates;
        }
        
        /// <summary>
        /// Gets the design templates.
        /// </summary>
        /// <returns>Returns a collection of design templates.</returns>
        internal static List<DesignTemplate> GetDesignTemplates()
        {
            // The identifier is stored on the employer and compared at load, so changing it resets
            // every employer's choice to this default.
            return new List<DesignTemplate>
            {
                new DesignTemplate("UK-BrightPay-P60-17-18-A4", "BrightPay A4", "Attaches a single A4 PDF P60 to each email.", "/Resources/Templates/P60/BrightPay-ExportPreview.png", false, false)
            };
        }

        /// <summary>
        /// Triggered when the window is closing.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="args">Details about the event.</param>
        private void Window_Closing(object sender, CancelEventArgs args)
        {
            // Check if there is a request
            if (_request != null)
                _request.Cancel();

            // Check if we already have changes
            if (!_alreadyHasChanges)
                Entities.SaveChanges();
        }

        /// <summary>
        /// Triggered when the send button is clicked.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="args">Details about the event.</param>
        private void SendButton_Click(object sender, RoutedEventArgs args)
        {
            // Validate the window
            if (!this.Validate())
                return;

            // Retrieve the employees
            var employees = GetRelevantEmployees();

            // Nothing to send, so no request is created and the state stays as it is. The message
            // assumes the unpaid filter removed everyone.
            if (!employees.Any())
            {
                // None of the selected employees are paid, so there is nothing to send
                MessageDialog dialog = new MessageDialog
                {
                    Title = "BrightPay 2017/18",
                    Message = string.Format("All the selected employees have not been paid in the {0} tax year.", "2017/18"),
                    AdditionalInformation = "You have chosen to ignore employees who have not received any pay, and so none are to be printed."
                };

                dialog.Owner = this;
                dialog.ShowDialog();

                return;
            }

            // Make sure the terms of use have been agreed
            if (!Properties.Settings.Default.IsAgreedToEmailTerms)
            {
                YesNoDialog termsDialog = new YesNoDialog
                {
                    Message = "Email P60s Terms of Use",
                    AdditionalInformation = App.MailServerTermsOfUse,
                    YesButtonLabel = "I Agree",
                    NoButtonLabel = "Cancel"
                };

                termsDialog.Owner = System.Windows.Window.GetWindow(this);

                // ShowDialog returns a nullable bool. Closing the box without agreeing gives false
                // or null, and the send is abandoned.
                if (termsDialog.ShowDialog() == true)
                {
                    // Stored in user settings so the terms are asked only once. Without Save() the
                    // agreement would be lost at exit.
                    Properties.Settings.Default.IsAgreedToEmailTerms = true;
                    Properties.Settings.Default.Save();
                }
                else
                    return;
            }

            // Set state
            IsCancellable = true;
            // Cancelling stays possible until the request raises Sending.
            State = EmailDialogState.Sending;

            // Send request
            _request = new EmailP60sRequest(ConfigurationManager.AppSettings["Dispatcher.Url" + (Debugger.IsAttached ? ".Debugger" : string.Empty)] + "Queue.ashx", Entities.Employer, employees);

            // See if the user agent has been initialised
            if (Application.Current.Properties["UserAgent"] != null)
                _request.UserAgent = Application.Current.Properties["UserAgent"].ToString();

            // Bind events
            _request.Sending += (s, a) => Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => IsCancellable = false));
            // Request events may arrive off the UI thread. Dependency properties must be set on
            // the dispatcher thread, hence Invoke.
            _request.Sent += (s, a) => Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => State = EmailDialogState.Sent));
            _request.Error += (s, a) => Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => State = EmailDialogState.Error));

            // Handlers are bound before sending so that no early event is missed.
            _request.Send();
        }

        /// <summary>
        /// Triggered when the cancel button is clicked.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="args">Details about the event.</param>
        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            // Closing raises Window_Closing, which cancels any request and may save the employer
            // settings.
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Triggered when the retry button is clicked.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="args">Details about the event.</param>
        private void ResetButton_Click(object sender, RoutedEventArgs args)
        {
            // Cancel any current request
            if (_request != null)
                _request.Cancel();

            // Returns to the selection view. The cancelled request stays in _request, and
            // Window_Closing cancels it again on close.
            State = EmailDialogState.Idle;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a collection of employees that need to have the P60 sent. Employees with no pay in the tax year may optionally be excluded.
        /// </summary>
        /// <returns>Returns a collection of employees.</returns>
        private IEnumerable<Employee> GetRelevantEmployees()
        {
            // The query is deferred, so each enumeration re-reads the current selection and the
            // ignore-unpaid setting.
            return _employeeSelectionListControl.GetSelectedEmployees().Where(e => !Entities.Employer.P60IsIgnoringUnpaidEmployees || e.IsPaidInTaxYear());
        }

        /// <summary>
        /// Triggered when a menu header is clicked.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="args">Details about the event.</param>
        private void MenuItem_Click(object sender, RoutedEventArgs args)
        {
            MenuItem menuItem = (MenuItem)sender;
            // The menu belongs to a control inside a DockPanel, and the TextBox it edits is that
            // panel's next sibling.
            TextBox parent = menuItem.FindAncestor<ContextMenu>().PlacementTarget.FindAncestor<DockPanel>().GetNextSibling<TextBox>();

            // The item's Tag holds the text to insert at the caret, replacing any selection.
            parent.SelectedText = (string)menuItem.Tag;
            // TextBox.Text normally updates its source only on lost focus, so it is pushed now to
            // reach the employer at once.
            parent.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }

        #endregion
    }
}
