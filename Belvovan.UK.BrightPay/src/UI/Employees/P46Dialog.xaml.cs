/*
 * Gathers an employee's P46 details, commits them, sends them to HMRC through a GovTalk submission
 * control, and opens a printable copy. The dialog's DataContext is the Employee, and changes go
 * through Entities. Selecting a tab, saving, closing and reverting all either save those changes
 * or throw them away. Window_Loaded sets the start-date validation limits while the P46 is not
 * flagged, and while it is not sent it attaches handlers that lock the tabs during sending, log
 * the result and save. IsValid guards the Save command, closing with Yes, and moving from the
 * first tab to the send or print tabs.
 */
namespace Belvovan.UK.BrightPay.UI.Employees {
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Belvovan.UK.BrightPay.Controls;
    using Belvovan.UK.BrightPay.Data;
    using Belvovan.UK.GovTalk;
    using Belvovan.UK.GovTalk.UI;
    using Belvovan.UK.Workings;
    using Belvovan.Windows;
    using Belvovan.Windows.Validation;
    
    
    /// <summary>
    /// P46Dialog.xaml の相互作用ロジック
    /// </summary>
    public partial class P46Dialog : Belvovan.UK.BrightPay.Controls.Window {
        
        /// <summary>
        /// Set to true by the submission Started handler and back to false by both completion
        /// handlers, so it is true only while a send is in progress.
        /// </summary>
        public static readonly DependencyProperty IsSendingProperty = DependencyProperty.Register("IsSending", typeof(bool), typeof(P46Dialog));
        
        /// <summary>
        /// Defaults to true and is passed to the document viewer as the first page selection, so
        /// page 1 is included unless the user clears it.
        /// </summary>
        public static readonly DependencyProperty IsPage1SelectedProperty = DependencyProperty.Register("IsPage1Selected", typeof(bool), typeof(P46Dialog), new PropertyMetadata(true));
        
        /// <summary>
        /// Defaults to true like page 1, so both pages are included by default.
        /// </summary>
        public static readonly DependencyProperty IsPage2SelectedProperty = DependencyProperty.Register("IsPage2Selected", typeof(bool), typeof(P46Dialog), new PropertyMetadata(true));
        
        public bool IsSending {
            get {
                return ((bool)(this.GetValue(IsSendingProperty)));
            }
            set {
                this.SetValue(IsSendingProperty, value);
            }
        }
        
        public bool IsPage1Selected {
            get {
                return ((bool)(this.GetValue(IsPage1SelectedProperty)));
            }
            set {
                this.SetValue(IsPage1SelectedProperty, value);
            }
        }
        
        public bool IsPage2Selected {
            get {
                return ((bool)(this.GetValue(IsPage2SelectedProperty)));
            }
            set {
                this.SetValue(IsPage2SelectedProperty, value);
            }
        }
        
        /// <summary>
        /// Gets the employee.
        /// </summary>
        /// <value>The employee.</value>
        private Employee Employee {
            // The cast gives null when no DataContext is set, and every caller dereferences the
            // result, so an Employee must be assigned before the window loads.
            get {
                return ((Employee)(this.DataContext));
            }
        }
        
        public P46Dialog() {
            this.InitializeComponent();
        }
        
        private void Window_Loaded(object sender, RoutedEventArgs args) {
            Payslip firstPayslip;
            // Loaded can fire more than once for a window; unsubscribing first means the
            // submission handlers below are attached only once, so one send never writes two log
            // entries.
            this.Loaded -= this.Window_Loaded;
            // The date-range limits are set only while the P46 is not flagged, that is, while the
            // start date can still be edited.
            if ((Employee.IsP46Flagged == false)) {
                this.StartDateRangeValidationRule1.Minimum = Constants.StartOfPayrollCalendar;
                this.StartDateRangeValidationRule1.Maximum = Constants.StartOfFollowingPayrollCalendar;
                // The upper limit is the day after the first closed payslip's period ends. A
                // period ending on the 30th gives the 1st of the next month. With no closed
                // payslips, or none found, the maximum stays null.
                this.StartDateRangeValidationRule2.Maximum = ((this.Employee.HasClosedPayslips == true) ? ((firstPayslip = this.Employee.GetFirstClosedPayslip()) != null ? new DateTime?(firstPayslip.Period.EndDate.AddDays(1)) : null) : null);
            }
            if ((Employee.IsP46Sent == false)) {
                // Dispatcher.Invoke runs each handler body on the window's thread and makes the
                // raising thread wait until it finishes, so these handlers work whichever thread
                // the control raises its events on.
                this.GovTalkSubmissionControl.CredentialsChanged += ((object s, CredentialsChangedEventArgs a) => {
                    this.Dispatcher.Invoke(new Action(() => {
                        var employer = this.Entities.Employer;
                        string senderType = a.SenderType.ToString();
                        // The stored sender type takes the member of the same name as the one the
                        // control reports (both enums name the same sender types).
                        employer.HmrcSenderType = (HmrcSenderType)Enum.Parse(typeof(HmrcSenderType), senderType);
                        employer.HmrcSenderId = a.SenderId;
                        employer.HmrcPassword = a.Password;
                    }));
                });
                this.GovTalkSubmissionControl.Started += ((object s, EventArgs a) => {
                    this.Dispatcher.Invoke(new Action(() => {
                        // Only the unselected tabs are disabled. The user stays on the current tab
                        // and cannot switch away while the message is being sent.
                        foreach (TabItem item in this.TabControl.FindChildren<TabItem>(e => (e.IsSelected == false))) {
                            item.IsEnabled = false;
                        }
                        this.IsSending = true;
                    }));
                });
                this.GovTalkSubmissionControl.CompletedWithErrors += ((object s, EventArgs a) => {
                    this.Dispatcher.Invoke(new Action(() => {
                        // A failed send is still logged and saved, but IsP46Sent is left false.
                        // The handlers stay attached, so the user can send again from the same
                        // tab.
                        this.Entities.GatewayCommunicationLogs.AddObject(new GatewayCommunicationLog() {
                            Description = string.Format("{0} {1} - P46 (Failed)", this.Employee.Name, this.Employee.Surname),
                            Log = this.GovTalkSubmissionControl.Log
                        });
                        this.Entities.SaveChanges();
                        // Every tab is re-enabled, including the one that stayed enabled during
                        // the send.
                        foreach (TabItem item in this.TabControl.FindChildren<TabItem>()) {
                            item.IsEnabled = true;
                        }
                        this.IsSending = false;
                    }));
                });
                this.GovTalkSubmissionControl.Completed += ((object s, EventArgs a) => {
                    this.Dispatcher.Invoke(new Action(() => {
                        // The flag is set before SaveChanges so that the flag and the log entry
                        // are stored by the same save.
                        this.Employee.IsP46Sent = true;
                        this.Entities.GatewayCommunicationLogs.AddObject(new GatewayCommunicationLog() {
                            Description = string.Format("{0} {1} - P46", this.Employee.Name, this.Employee.Surname),
                            Log = this.GovTalkSubmissionControl.Log
                        });
                        this.Entities.SaveChanges();
                        foreach (TabItem item in this.TabControl.FindChildren<TabItem>()) {
                            item.IsEnabled = true;
                        }
                        this.IsSending = false;
                    }));
                });
            }
            // Picks the first tab that is visible after loading, so the dialog opens on a tab the
            // user can actually see.
            this.TabControl.FindChild<TabItem>(e => (e.IsVisible == true)).IsSelected = true;
        }
        
        /// <summary>
        /// When there are no pending changes, the window closes without asking. Otherwise, Yes
        /// validates and saves, and an invalid form keeps the window open. No reverts the changes
        /// and then closes. Cancel, or a dialog dismissed without a result, keeps the window open.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs args) {
            if ((this.Entities.HasChanges() == false)) {
                return;
            }
            var dialog = new YesNoCancelDialog() {
                Title = "BrightPay 2012/13",
                Message = "Do you want to save changes?",
                Owner = this
            };
            bool? result = dialog.ShowDialog();
            // Only an accepted dialog whose choice is Yes or No lets the close go ahead; anything
            // else falls through to cancelling.
            if ((((result.HasValue == true) 
                        && (result.Value == true)) 
                        && (dialog.YesNoCancelResult != YesNoCancelResult.Cancel))) {
                if ((dialog.YesNoCancelResult == YesNoCancelResult.Yes)) {
                    if ((this.IsValid() == false)) {
                        args.Cancel = true;
                        return;
                    }
                    this.Entities.SaveChanges();
                }
                else {
                    if ((dialog.YesNoCancelResult == YesNoCancelResult.No)) {
                        this.Entities.RevertAllChanges();
                    }
                }
            }
            else {
                args.Cancel = true;
            }
        }
        
        /// <summary>
        /// Commits the P46 only after validation passes and the user confirms. The same SaveChanges
        /// call also stores any other pending edits.
        /// </summary>
        private void Save_Executed(object sender, ExecutedRoutedEventArgs args) {
            if ((this.IsValid() == false)) {
                return;
            }
            var dialog = new YesNoDialog() {
                Title = "BrightPay 2012/13",
                Message = "Are you sure you want to continue?",
                AdditionalInformation = "If you continue, the employee\'s start date will be committed, and you will " +
                    "able to send the P46 to HMRC and print a copy.",
                Owner = this
            };
            bool? result = dialog.ShowDialog();
            // GetValueOrDefault is true only when a value is present, so the HasValue check adds
            // nothing here.
            if (((result.GetValueOrDefault() == true) 
                        && (result.HasValue == true))) {
                this.Employee.IsP46Flagged = true;
                this.Entities.SaveChanges();
            }
        }
        
        /// <summary>
        /// Reverting first means Window_Closing then sees no changes and closes without asking the
        /// user.
        /// </summary>
        private void Revert_Executed(object sender, ExecutedRoutedEventArgs args) {
            if ((this.Entities.HasChanges() == true)) {
                this.Entities.RevertAllChanges();
            }
            this.Close();
        }
        
        /// <summary>
        /// Clears the flag and saves straight away. It then returns to the first tab and scrolls
        /// every scroll viewer to the top, so editing starts from the beginning again.
        /// </summary>
        private void Undo_Executed(object sender, ExecutedRoutedEventArgs args) {
            var dialog = new YesNoDialog() {
                Title = "BrightPay 2012/13",
                Message = "Are you sure you want to undo the P46?",
                Owner = this
            };
            bool? result = dialog.ShowDialog();
            if (((result.GetValueOrDefault() == false) 
                        || (result.HasValue == false))) {
                return;
            }
            this.Employee.IsP46Flagged = false;
            this.Entities.SaveChanges();
            this.TabControl.SelectedIndex = 0;
            foreach (ScrollViewer scroller in this.TabControl.FindDescendants<ScrollViewer>()) {
                scroller.ScrollToTop();
            }
            var messageDialog = new MessageDialog() {
                Title = "BrightPay 2012/13",
                Message = "The P46 has been successfully undone.",
                Owner = this
            };
            messageDialog.ShowDialog();
        }
        
        private void Close_Executed(object sender, ExecutedRoutedEventArgs args) {
            this.Close();
        }
        
        private void TabControl_PreviewMouseDown(object sender, MouseButtonEventArgs args) {
            // Hit-tests the click point so that a click anywhere inside the send or print tab
            // item, header included, can be caught before the tab changes.
            IInputElement inputElement = this.InputHitTest(args.GetPosition(this));
            if ((((inputElement != null) 
                        && (inputElement is System.Windows.Media.Visual)) 
                        && ((this.SendToHmrcTabItem.IsAncestorOf(((System.Windows.Media.Visual)(inputElement))) == true) 
                        || (this.PrintTabItem.IsAncestorOf(((System.Windows.Media.Visual)(inputElement))) == true)))) {
                // Leaving the first tab for the send or print tab is blocked while the form is
                // invalid. IsValid shows its own message for statement errors, and marking the
                // event handled stops the selection from changing.
                if (((this.TabControl.SelectedIndex == 0) 
                            && (this.IsValid() == false))) {
                    args.Handled = true;
                }
            }
        }
        
        /// <summary>
        /// Pending edits are saved whenever a tab is selected. When the send tab is selected, the
        /// P46 message is rebuilt from the current employee, so it reflects the latest details.
        /// </summary>
        private void TabItem_Selected(object sender, RoutedEventArgs args) {
            if ((this.Entities.HasChanges() == true)) {
                this.Entities.SaveChanges();
            }
            if ((sender == this.SendToHmrcTabItem)) {
                this.GovTalkSubmissionControl.Message = this.Employee.CreateP46Message();
            }
        }
        
        /// <summary>
        /// The general window validation and the shared employee logic run first, and the statement
        /// checks run only if both pass. Each statement failure shows a message and returns false.
        /// A statement other than A, B or C passes untouched.
        /// </summary>
        private bool IsValid() {
            if (((this.Validate(false) == false) 
                        || (EmployeeControl.ValidateEmployeeLogic(this, this.Entities, this.Employee) == false))) {
                return false;
            }
            // Statement A needs tax code 810L on a cumulative basis, so IsPeriodOneBasis must be
            // false.
            if ((this.Employee.P46_Statement == "A")) {
                if (((this.Employee.TaxCode != "810L") 
                            || (this.Employee.IsPeriodOneBasis == true))) {
                    var dialog = new MessageDialog() {
                        Title = "BrightPay 2012/13",
                        Message = string.Format("For Statement A, the employee\'s tax code must be \'{0}\' on a cumulative basis.", "810L"),
                        AdditionalInformation = "Please choose an alternate statement, or adjust the tax code before continuing.",
                        Owner = this
                    };
                    dialog.ShowDialog();
                    return false;
                }
            }
            // Statement B needs the same code but on a week/month 1 basis, so IsPeriodOneBasis
            // must be true.
            if ((this.Employee.P46_Statement == "B")) {
                if (((this.Employee.TaxCode != "810L") 
                            || (this.Employee.IsPeriodOneBasis == false))) {
                    var dialog = new MessageDialog() {
                        Title = "BrightPay 2012/13",
                        Message = string.Format("For Statement B, the employee\'s tax code must be \'{0}\' on a week/month 1 basis.", "810L"),
                        AdditionalInformation = "Please choose an alternate statement, or adjust the tax code before continuing.",
                        Owner = this
                    };
                    dialog.ShowDialog();
                    return false;
                }
            }
            if ((this.Employee.P46_Statement == "C")) {
                // This fails when the code is neither BR nor 0T, or when the basis is week/month
                // 1. For example, code 0T with IsPeriodOneBasis true fails, while code BR with it
                // false passes.
                if (((this.Employee.TaxCode != "BR") 
                            && (this.Employee.TaxCode != "0T")) 
                            || (this.Employee.IsPeriodOneBasis == true)) {
                    var dialog = new MessageDialog() {
                        Title = "BrightPay 2012/13",
                        Message = "For Statement C, the employee\'s tax code must be \'BR\' or \'0T\', on a cumulative bas" +
                            "is.",
                        AdditionalInformation = "Please choose an alternate statement, or adjust the tax code before continuing.",
                        Owner = this
                    };
                    dialog.ShowDialog();
                    return false;
                }
            }
            return true;
        }
        
        private void CreateDocumentButton_Click(object sender, RoutedEventArgs args) {
            // Finds the MainWindow this dialog belongs to and opens the P46 document viewer there.
            // It passes a title built from the employee's name, the employee's P46 data and the
            // two page selections.
            this.FindWindow<MainWindow>().ShowP46DocumentViewerWindow(string.Format("P46 Employee Without a Form P45 - {0} {1}", this.Employee.Name, this.Employee.Surname), "BrightPay", this.Employee.GetP46(), this.IsPage1Selected, this.IsPage2Selected);
        }
    }
}
