/*
 * Lets the user choose how an employer's auto-enrolment duties start date is decided, translating
 * between the employer's AeDuty and AeStagingDate values and a DutiesStartDateControlState.
 * Refresh reads the employer, which is the DataContext, and sets State, IsDateLocked and
 * IsNewbornReadyForAssessment from it. It runs on the first load and each time the control becomes
 * visible again. The GoToPage command and the request button write the user's choice back to the
 * employer, then call OnChanged. OnChanged tells the nearest tracking ancestor about the change,
 * but only when the main window's entities report changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Controls;
using Window = System.Windows.Window;
using UserControl = System.Windows.Controls.UserControl;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Support;
using Belvovan.UK.Workings;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
    public partial class DutiesStartDateControl : UserControl
    {
        /// <summary>
        /// Written by Refresh, which derives it from the employer, and by GoToPage_Executed, which
        /// sets it from the command parameter before updating the employer.
        /// </summary>
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(DutiesStartDateControlState), typeof(DutiesStartDateControl));
        public DutiesStartDateControlState State { get { return (DutiesStartDateControlState)GetValue(StateProperty); } set { SetValue(StateProperty, value); } }

        public static readonly DependencyProperty IsNewbornReadyForAssessmentProperty = DependencyProperty.Register("IsNewbornReadyForAssessment", typeof(bool), typeof(DutiesStartDateControl));
        public bool IsNewbornReadyForAssessment { get { return (bool)GetValue(IsNewbornReadyForAssessmentProperty); } set { SetValue(IsNewbornReadyForAssessmentProperty, value); } }

        public static readonly DependencyProperty IsDateLockedProperty = DependencyProperty.Register("IsDateLocked", typeof(bool), typeof(DutiesStartDateControl));
        public bool IsDateLocked { get { return (bool)GetValue(IsDateLockedProperty); } set { SetValue(IsDateLockedProperty, value); } }

        public static readonly DependencyProperty IsNavigatedProperty = DependencyProperty.Register("IsNavigated", typeof(bool), typeof(DutiesStartDateControl));
        public bool IsNavigated { get { return (bool)GetValue(IsNavigatedProperty); } set { SetValue(IsNavigatedProperty, value); } }

        public static readonly DependencyProperty SkipMessageProperty = DependencyProperty.Register("SkipMessage", typeof(string), typeof(DutiesStartDateControl));
        public string SkipMessage { get { return (string)GetValue(SkipMessageProperty); } set { SetValue(SkipMessageProperty, value); } }

        /// <summary>
        /// A null DataContext gives null here, and Refresh then does nothing; a DataContext of any
        /// other type makes the cast throw.
        /// </summary>
        public Employer Employer { get { return (Employer)DataContext; } } 

        public DutiesStartDateControl()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // The handler unhooks itself so the load work runs once. Later refreshes come from
            // visibility changes, which are only hooked from this point on.
            Loaded -= UserControl_Loaded;
            IsVisibleChanged += UserControl_IsVisibleChanged;

            Refresh();
        }

        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Only becoming visible triggers a refresh; hiding the control leaves everything as it
            // is.
            if (!(bool)args.NewValue)
            {
                return;
            }

            Refresh();
        }

        public void Refresh()
        {
            if (Employer == null)
            {
                return;
            }

            var window = this.FindWindow<MainWindow>();
            if (window != null)
            {
                IsDateLocked = PensionsUI.IsDutiesStartDateLocked(window.Entities);
            }
            else
            {
                IsDateLocked = false;
                // Without a main window there are no entities to check, so the date stays unlocked
                // and the range rule gets no lower bound.
                _dateRangeValidationRule.Minimum = null;
            }

            // AlreadySet maps to DateKnown once a staging date is stored, and to NewEmployer only
            // while the date is null. For example, a finished request that stored a date with duty
            // Set shows DateKnown. Any duty not listed here, such as NotSet, falls through to
            // StartOptions.
            if (Employer.AeDuty == AeDuty.Set || (Employer.AeDuty == AeDuty.AlreadySet && Employer.AeStagingDate != null))
            {
                State = DutiesStartDateControlState.DateKnown;
            }
            else if (Employer.AeDuty == AeDuty.AlreadySet)
            {
                State = DutiesStartDateControlState.NewEmployer;
                // This flag is only updated in this branch, so the other states keep its previous
                // value. It is false whenever no main window is found.
                IsNewbornReadyForAssessment = window != null && Employer.AeIsNewbornReadyForAssessment(window.Entities);
            }
            else if (Employer.AeDuty == AeDuty.IAmExempt)
            {
                State = DutiesStartDateControlState.Exempt;
            }
            else if (Employer.AeDuty == AeDuty.January2018)
            {
                State = DutiesStartDateControlState.Jan2018;
            }
            else if (Employer.AeDuty == AeDuty.February2018)
            {
                State = DutiesStartDateControlState.Feb2018;
            }
            else
            {
                State = DutiesStartDateControlState.StartOptions;
            }

            // Reset here and set to true by GoToPage_Executed, so it is true only while a choice
            // has been made since the last refresh.
            IsNavigated = false;
        }

        private void SendRequest_Click(object sender, RoutedEventArgs args)
        {
            Employer.AeDuty = AeDuty.NotSet;
            Employer.AeStagingDate = null;

            // The dialog works on this same Employer instance. ShowDialog blocks until it closes,
            // so the check below sees whatever the dialog stored.
            var dialog = new StagingDateRequestDialog(Employer)
            {
                Owner = Window.GetWindow(this)
            };

            dialog.ShowDialog();

            // A date found now came from the dialog, so the duty is set with it and the screen shows
            // it. Reported and refreshed even when the dialog leaves no date, since the duty and
            // date were cleared above.
            if (Employer.AeStagingDate != null)
            {
                Employer.AeDuty = AeDuty.Set;
            }

            OnChanged();
            Refresh();
        }

        private void GoToPage_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // A missing parameter, or one of another type, is ignored.
            if (!(args.Parameter is DutiesStartDateControlState))
            {
                return;
            }

            if ((DutiesStartDateControlState)args.Parameter == DutiesStartDateControlState.NewEmployer)
            {
                // NewEmployer is only accepted when IsSingleDirectorCompany holds from the start
                // of the payroll calendar to the day before the newborn assessment date. Otherwise
                // a message is shown and both State and the employer stay unchanged.
                if (!(Employer.IsSingleDirectorCompany(this.FindWindow<MainWindow>()?.Entities, Constants.StartOfPayrollCalendar, Constants.AutoEnrolment.NewbornAssessmentDate.AddDays(-1))))
                {
                    var dialog = new MessageDialog { Title = "BrightPay 2017/18", Message = "You have one or more staff members who have been working since before October 2017, and so this selection can not be made.", AdditionalInformation = "Please choose another option, or, if you believe this selection to be correct, ensure the correct start date and directorship status is entered for each employee.", Owner = Window.GetWindow(this) };
                    dialog.ShowDialog();
                    return;
                }
            }

            State = (DutiesStartDateControlState)args.Parameter;

            if (State == DutiesStartDateControlState.NewEmployer)
            {
                // The new-employer choice clears any staging date already stored, exempt keeps it;
                // only January and February 2018 overwrite it.
                Employer.AeDuty = AeDuty.AlreadySet;
                Employer.AeStagingDate = null;
            }
            else if (State == DutiesStartDateControlState.Exempt)
            {
                Employer.AeDuty = AeDuty.IAmExempt;
            }
            else if (State == DutiesStartDateControlState.Jan2018)
            {
                Employer.AeDuty = AeDuty.January2018;
                Employer.AeStagingDate = DateTimeUtilities.Utc(2018, 1, 1);
            }
            else if (State == DutiesStartDateControlState.Feb2018)
            {
                Employer.AeDuty = AeDuty.February2018;
                Employer.AeStagingDate = DateTimeUtilities.Utc(2018, 2, 1);
            }
            else
            {
                // Any other state, StartOptions included, resets the duty to NotSet and leaves the
                // stored staging date in place.
                Employer.AeDuty = AeDuty.NotSet;
            }

            OnChanged();

            // Refresh is not called here, so IsDateLocked and IsNewbornReadyForAssessment keep
            // their values until the next refresh.
            IsNavigated = true;
        }

        private void OnChanged()
        {
            var window = this.FindWindow<MainWindow>();
            // Nothing is reported when there is no main window, or when its entities report no
            // changes.
            if (window == null || !window.Entities.HasChanges(false))
            {
                return;
            }

            // Only the nearest BindingStateTrackingUserControl ancestor is notified. If there is
            // none, the change goes unreported.
            var control = this.FindAncestor<BindingStateTrackingUserControl>();
            control?.OnDataContextChanged();
        }
    }
}
