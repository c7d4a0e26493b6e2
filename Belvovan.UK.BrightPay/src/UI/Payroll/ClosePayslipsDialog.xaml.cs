/*
 * Lets the user review a period's open payslips, set their pay dates and finalise them. The
 * constructor keeps only open payslips that are neither scheduled nor pre-paying. From those it
 * derives the refinalise and fast-forward flags and fills the selection list. OK checks pay dates,
 * Automatic Enrolment duties and the licence limit, then runs ClosePayslips, CreateFps and
 * SaveChanges on a worker thread. Progress comes back through Period.FinalisationActivity and is
 * marshalled to the UI thread. Between Loaded and Closed, a payment-schedule handler removes list
 * rows whose payslips no longer qualify.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Belvovan;
using Belvovan.BrightPay.Cloud.Client.Async;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.UI.Payroll.Payslips;
using Belvovan.UK.BrightPay.Support;
using Belvovan.UK.Workings;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Payroll
{
    /// <summary>
    /// Represents a dialogue for previewing and finalising employee payslips.
    /// </summary>
    public partial class ClosePayslipsDialog : Controls.Window
    {
        /// <summary>
        /// The suggested pay date for finalising non-monthly pay employee payslips.
        /// </summary>
        public DateTime SuggestedPayDate
        {
            get { return (DateTime)GetValue(SuggestedPayDateProperty); }
            set { SetValue(SuggestedPayDateProperty, value); }
        }

        /// <summary>
        /// The identifier for the <see cref="SuggestedPayDate" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty SuggestedPayDateProperty = DependencyProperty.Register("SuggestedPayDate", typeof(DateTime), typeof(ClosePayslipsDialog));

        /// <summary>
        /// Indicates whether the <see cref="ClosePayslipsDialog" /> is setup for refinalising instead of finalising payslips.
        /// </summary>
        public bool IsRefinalise
        {
            get { return (bool)GetValue(IsRefinaliseProperty); }
            set { SetValue(IsRefinaliseProperty, value); }
        }

        /// <summary>
        /// The identifier for the <see cref="IsRefinalise" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsRefinaliseProperty = DependencyProperty.Register("IsRefinalise", typeof(bool), typeof(ClosePayslipsDialog));

        /// <summary>
        /// Indicates whether the <see cref="ClosePayslipsDialog" /> is setup for fast forwarding instead of finalising or refinalising payslips.
        /// </summary>
        public bool IsFastForwardable
        {
            get { return (bool)GetValue(IsFastForwardableProperty); }
            set { SetValue(IsFastForwardableProperty, value); }
        }

        /// <summary>
        /// The identifier for the <see cref="IsFastForwardable" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsFastForwardableProperty = DependencyProperty.Register("IsFastForwardable", typeof(bool), typeof(ClosePayslipsDialog));

        /// <summary>
        /// Indicates whether refinalised payslips are being reset and returned to open status.
        /// </summary>
        public bool IsReset
        {
            get { return (bool)GetValue(IsResetProperty); }
            set { SetValue(IsResetProperty, value); }
        }

        /// <summary>
        /// The identifier for the <see cref="IsReset" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsResetProperty = DependencyProperty.Register("IsReset", typeof(bool), typeof(ClosePayslipsDialog));

        /// <summary>
        /// Indicates whether a finalised payroll period is being fast forwarded as a setup step before running the new tax year payrolls.
        /// </summary>
        public bool IsFastForward
        {
            get { return (bool)GetValue(IsFastForwardProperty); }
            set { SetValue(IsFastForwardProperty, value); }
        }

        /// <summary>
        /// The identifier for the <see cref="IsFastForward" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsFastForwardProperty = DependencyProperty.Register("IsFastForward", typeof(bool), typeof(ClosePayslipsDialog));

        /// <summary>
        /// How finalising treats the FPS of the payslips: made as the program sees fit (Auto), always
        /// (Include) or not (Exclude).
        /// </summary>
        public ClosePayslipsDialogFpsAction FpsAction
        {
            get { return (ClosePayslipsDialogFpsAction)GetValue(FpsActionProperty); }
            set { SetValue(FpsActionProperty, value); }
        }

        /// <summary>
        /// The identifier for the <see cref="FpsAction" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty FpsActionProperty = DependencyProperty.Register("FpsAction", typeof(ClosePayslipsDialogFpsAction), typeof(ClosePayslipsDialog), new PropertyMetadata(ClosePayslipsDialogFpsAction.Auto));

        /// <summary>
        /// Indicates whether an activity is underway.
        /// </summary>
        public bool IsActivityUnderway
        {
            get { return (bool)GetValue(IsActivityUnderwayProperty); }
            set { SetValue(IsActivityUnderwayProperty, value); }
        }

        /// <summary>
        /// The identifier for the <see cref="IsActivityUnderway" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsActivityUnderwayProperty = DependencyProperty.Register("IsActivityUnderway", typeof(bool), typeof(ClosePayslipsDialog), new PropertyMetadata(false));

        /// <summary>
        /// The activity description.
        /// </summary>
        public string ActivityDescription
        {
            get { return (string)GetValue(ActivityDescriptionProperty); }
            set { SetValue(ActivityDescriptionProperty, value); }
        }

        /// <summary>
        /// The identifier for the <see cref="ActivityDescription" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ActivityDescriptionProperty = DependencyProperty.Register("ActivityDescription", typeof(string), typeof(ClosePayslipsDialog), new PropertyMetadata(null));

        /// <summary>
        /// The percentage completion.
        /// </summary>
        public Int32 ActivityProgress
        {
            get { return (Int32)GetValue(ActivityProgressProperty); }
            set { SetValue(ActivityProgressProperty, value); }
        }

        /// <summary>
        /// The identifier for the <see cref="ActivityProgress" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ActivityProgressProperty = DependencyProperty.Register("ActivityProgress", typeof(Int32), typeof(ClosePayslipsDialog), new PropertyMetadata(0));

        private Period Period
        {
            // The constructor stores the period in DataContext, so this reads back that period. It
            // is null if DataContext is cleared, and the cast throws if DataContext holds any
            // other type.
            get { return (Period)DataContext; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClosePayslipsDialog"/> class.
        /// </summary>
        public ClosePayslipsDialog(Period period)
            : base()
        {
            DataContext = period;

            // The estimate is the default pay date offered in the per-employee settings dialog,
            // and it is passed to ClosePayslips when finalising.
            SuggestedPayDate = period.GetEstimatedPayDate();

            // These are the same conditions that Entities_EmployeePaymentScheduleChanged uses to
            // decide whether a row should stay in the list.
            List<Payslip> payslips = period.Payslips.Where(e => e.IsOpen && !e.PrePayingPeriodNumber.HasValue && !e.IsScheduled).ToList();

            // Refinalise mode applies when at least one listed payslip was finalised before.
            // Fast-forwarding is only offered in that mode, and only when some payslip reports
            // itself fast-forwardable.
            IsRefinalise = payslips.Any(e => e.PreviouslyFinalisedToDate != null);
            IsFastForwardable = IsRefinalise && payslips.Any(e => e.IsFastForwardable());

            // The window is 840 wide in refinalise mode and 560 otherwise.
            Width = IsRefinalise ? 840 : 560;

            InitializeComponent();

            // The selection list control only exists after InitializeComponent, so the payslips
            // must be added after that call.
            PayslipSelectionListControl.AddRange(payslips, false);
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // The handler detaches itself, so the schedule-change subscription is made once even
            // if Loaded is raised again; Window_Closed removes that subscription.
            Loaded -= new RoutedEventHandler(Window_Loaded);

            Entities.EmployeePaymentScheduleChanged += Entities_EmployeePaymentScheduleChanged;
        }

        private void Window_Closing(object sender, CancelEventArgs args)
        {
            // Closing is refused only while an activity message is showing and progress is under
            // 100. Closing is allowed with no activity, or once progress reaches 100.
            if (IsActivityUnderway && ActivityProgress < 100)
            {
                args.Cancel = true;
            }
        }

        private void Window_Closed(object sender, EventArgs args)
        {
            // DataContext may have been cleared by now, so the period is checked before detaching
            // the progress handler.
            if (Period != null)
            {
                Period.FinalisationActivity -= Period_FinalisationActivity;
            }

            Entities.EmployeePaymentScheduleChanged -= Entities_EmployeePaymentScheduleChanged;
        }

        private void Entities_EmployeePaymentScheduleChanged(object sender, ItemEventArgs<Employee> args)
        {
            // Invoke runs the body synchronously on the UI thread, because the list control and
            // DataContext can only be touched there whichever thread raised the event.
            Dispatcher.Invoke(delegate ()
            {
                Employee employee = args.Item;

                if (PayslipSelectionListControl == null || Period == null)
                {
                    return;
                }

                var payslip = PayslipSelectionListControl.GetPayslip(employee);
                var exists = (payslip != null);
                // A row should stay only while the employee is relevant to the period and the
                // payslip is still open, not scheduled and not pre-paying. For example, a payslip
                // that becomes scheduled gives exists true and shouldExist false, so its row is
                // removed. This handler only removes rows and never adds them.
                var shouldExist = Period.IsRelevantToEmployee(employee) && (payslip == null || (payslip.IsOpen && !payslip.IsScheduled && !payslip.PrePayingPeriodNumber.HasValue));

                if (exists && !shouldExist)
                {
                    PayslipSelectionListControl.Remove(employee);
                }
            });
        }

        private void Edit_Execute(object sender, ExecutedRoutedEventArgs args)
        {
            // A command parameter that is an Employee opens that employee's settings dialog. A
            // null or other parameter instead prompts for one pay date for all selected payslips.
            Employee employee = args.Parameter as Employee;

            if (employee != null)
            {
                FinalisePayslipSettingsDialog dialog = new FinalisePayslipSettingsDialog(SuggestedPayDate);
                dialog.DataContext = employee;
                dialog.Owner = this;
                dialog.ShowDialog();
            }
            else
            {
                // The variable is declared first so that the validation delegate can capture it
                // and use the prompt as the owner of its error message.
                DatePromptDialog dialog = null;
                dialog = new DatePromptDialog()
                {
                    Title = "Enter or Select a Pay Date",
                    Message = string.Format("Enter or select the pay date to be used for the selected employees in {0} ending {1:d MMMM yyyy}.", Period.Type.Name, Period.EndDate),
                    Value = ((ObservableCollection<Selectable<Payslip>>)PayslipSelectionListControl.PayslipsViewSource.Source).FirstOrDefault()?.Item.LastUsedPayDate,
                    Owner = this,
                    ValidationFunction = delegate (DateTime d)
                    {
                        // This is a hard rule: a date outside [StartOfPayrollCalendar,
                        // StartOfFollowingPayrollCalendar) returns false and the prompt stays
                        // open.
                        if (d < Constants.StartOfPayrollCalendar || d >= Constants.StartOfFollowingPayrollCalendar)
                        {
                            MessageDialog message = new MessageDialog() { Title = "BrightPay 2025/26", Message = "The pay date must be in the 2025/26 tax year." };
                            message.Owner = dialog;
                            message.ShowDialog();
                            return false;
                        }
                        
                        DateTime startOfRevenuePeriod = Constants.GetRevenueStartDate(Period.Type.PayrollPeriodType, Period.Number);
                        DateTime endOfRevenuePeriod = Constants.GetRevenueEndDate(Period.Type.PayrollPeriodType, Period.Number, true);

                        // This is a soft rule that the user can override. The revenue end date is
                        // made inclusive by comparing against the day after it, so a date falling
                        // on the end day passes.
                        if (d < startOfRevenuePeriod || d >= endOfRevenuePeriod.AddDays(1))
                        {
                            YesNoDialog message = new YesNoDialog();
                            message.Title = "BrightPay 2025/26";
                            message.Message = string.Format("{0:d MMMM yyyy} is not in tax {1} {2} (which runs from {3:dddd, d MMMM yyyy} to {4:dddd, d MMMM yyyy}).", d, Period.Type.Name.ToLower(), Period.Number, startOfRevenuePeriod, endOfRevenuePeriod);
                            // For the first period a reminder about the payment schedule is
                            // appended; otherwise concatenating null adds nothing.
                            message.AdditionalInformation = "The pay date should normally be in the relevant tax period, but there are some circumstances in which a pay date outside of the relevant tax period is acceptable." + (Period.IsFirst ? " Please also ensure that you have set up your " + Period.Type.Name.ToLower() + "ly payment schedule correctly." : null);
                            message.YesButtonLabel = "Continue anyway";
                            message.NoButtonLabel = "Cancel";
                            message.Owner = this;
                            if (!message.ShowDialog().GetValueOrDefault())
                            {
                                return false;
                            }
                        }

                        return true;
                    }
                };

                // Only the selected rows are updated, and they are saved at once, so cancelling
                // the main dialog afterwards does not undo the new pay dates.
                if (dialog.ShowDialog().GetValueOrDefault() && dialog.Value != null)
                {
                    foreach (Payslip payslip in ((ObservableCollection<Selectable<Payslip>>)PayslipSelectionListControl.PayslipsViewSource.Source).Where(e => e.IsSelected).Select(e => e.Item))
                    {
                        payslip.LastUsedPayDate = dialog.Value.Value;
                    }

                    Entities.SaveChanges();
                }
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            if (!this.Validate())
            {
                return;
            }

            List<Payslip> payslips = GetSelectedPayslips().ToList();

            // Payslips with no pay date pass this check, but any single selected payslip dated
            // outside the year blocks the whole finalisation.
            if (payslips.Any(e => e.LastUsedPayDate != null && (e.LastUsedPayDate.Value < Constants.StartOfPayrollCalendar || e.LastUsedPayDate.Value >= Constants.StartOfFollowingPayrollCalendar)))
            {
                MessageDialog message = new MessageDialog() { Title = "BrightPay 2025/26", Message = "Pay dates must be in the 2025/26 tax year.", AdditionalInformation = "Please correct any invalid pay dates and try again." };
                message.Owner = this;
                message.ShowDialog();
                return;
            }

            var aeFlaggedPayslipsWarning = PayslipUI.AeFlaggedPayslipsWarning(payslips);
            if (aeFlaggedPayslipsWarning != null)
            {
                int toEnrol = int.Parse(aeFlaggedPayslipsWarning["mustEnrol"]) + int.Parse(aeFlaggedPayslipsWarning["mustReenrol"]);
                YesNoDialog message = new YesNoDialog() { Title = "BrightPay 2025/26", Message = "You have outstanding Automatic Enrolment duties.", AdditionalInformation = aeFlaggedPayslipsWarning["warning"] };
                message.IconImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/auto-enrolment-40x32.png"));
                message.IconImageWidth = 40;
                message.IconImageHeight = 32;
                message.YesButtonLabel = toEnrol > 0 ? "Continue anyway" : "I've done this already";
                message.NoButtonLabel = "Cancel";
                message.Owner = this;

                if (message.ShowDialog().GetValueOrDefault())
                {
                    Period.UnflagAeNotifications(payslips);
                }
                else
                {
                    return;
                }
            }

            // The licence limit is only enforced in the standard version and only when a limit is
            // set.
            if (((App)Application.Current).IsStandardVersion(Entities))
            {
                if (((App)Application.Current).LicenceNumberOfItems != null)
                {
                    // The higher of the active-employee counts at period start and end is checked
                    // against the limit. For example, with a limit of 10 and counts of 9 and 12,
                    // 12 is used and an excess of 2 is passed to CanAddEmployee.
                    int maximumActiveAfterClosing = Math.Max(((App)Application.Current).GetNumberOfEmployeesForLicence(Entities, Period.StartDate), ((App)Application.Current).GetNumberOfEmployeesForLicence(Entities, Period.EndDate));

                    if (!((App)Application.Current).CanAddEmployee(Entities, maximumActiveAfterClosing - ((App)Application.Current).LicenceNumberOfItems.Value, null,
                        string.Format("Finalising the selected payslips would result in a total of {0} active employees in the {1} ending {2:dd/MM/yyyy}, which is over this limit. Please check that your employee start/leave dates are entered correctly. If they are entered correctly, to continue, you must upgrade your licence.", maximumActiveAfterClosing.ToWordString(), Period.Type.Name.ToLower(), Period.EndDate)))
                    {
                        return;
                    }
                }
            }

            // Dependency properties, DataContext included, can only be read on the UI thread, so
            // their values are copied here for the worker thread. Later reads of Period happen
            // inside Dispatcher.Invoke.
            Entities entities = Entities;
            Period period = Period;
            DateTime suggestedPayDate = SuggestedPayDate;
            bool isReset = IsReset;
            bool isFastForward = IsFastForward;
            ClosePayslipsDialogFpsAction fpsAction = FpsAction;

            // The work runs off the UI thread so the window can keep drawing progress. The first
            // Invoke is synchronous, so the wait cursor and progress handler are in place before
            // ClosePayslips starts.
            new Thread(() =>
            {
                Dispatcher.Invoke(delegate ()
                {
                    Mouse.OverrideCursor = Cursors.Wait;

                    Period.FinalisationActivity += Period_FinalisationActivity;
                });

                // Reset takes precedence over fast forward, and Normal applies when neither is
                // set.
                ClosePayslipsAction action = isReset ? ClosePayslipsAction.ResetSchedule : isFastForward ? ClosePayslipsAction.FastForward : ClosePayslipsAction.Normal;
                period.ClosePayslips(payslips, suggestedPayDate, action);
                // The FPS choice is mapped to a nullable flag: Include gives true, Exclude gives
                // false and Auto gives null.
                period.CreateFps(payslips, fpsAction == ClosePayslipsDialogFpsAction.Include ? true : fpsAction == ClosePayslipsDialogFpsAction.Exclude ? false : (bool?)null, action);
                
                // One save is made after both closing and FPS creation have run against the
                // context.
                entities.SaveChanges();

                Dispatcher.Invoke(delegate ()
                {
                    if (Period != null)
                    {
                        Period.FinalisationActivity -= Period_FinalisationActivity;
                    }

                    Mouse.OverrideCursor = null;

                    // Setting DialogResult to true tells the caller the payslips were finalised.
                    this.DialogResult = true;
                    this.Close();
                });
            }) { CurrentCulture = App.CultureInfo, CurrentUICulture = App.CultureInfo }.Start();
        }

        private void Period_FinalisationActivity(object sender, ItemEventArgs<OperationActivity> args)
        {
            Dispatcher.Invoke(delegate ()
            {
                // A null or empty message marks the activity as finished, which lets
                // Window_Closing allow closing again. Progress falls back to 0 when no item is
                // supplied.
                IsActivityUnderway = !string.IsNullOrEmpty(args.Item?.Message);
                ActivityDescription = args.Item?.Message;
                ActivityProgress = args.Item?.ProgressPercent ?? 0;
            });
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            // Window_Closing still applies, so cancelling has no effect while finalisation
            // progress is under 100.
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Gets the selected payslips.
        /// </summary>
        /// <returns>The selected payslips.</returns>
        public IEnumerable<Payslip> GetSelectedPayslips()
        {
            return PayslipSelectionListControl.GetSelectedPayslips();
        }
    }
}
