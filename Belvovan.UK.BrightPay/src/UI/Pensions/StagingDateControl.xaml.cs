using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Support;
using Belvovan.Windows;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
    /// <summary>
    /// Encapsulates the control used to enter the staging date.  For this to work, the data context must be bound
    /// to an <see cref="Employer"/> object.
    /// </summary>
    public partial class StagingDateControl
    {
        /// <summary>
        /// Registered without metadata, so until set the value is the default of the
        /// StagingDateControlState enum.
        /// </summary>
        public static readonly DependencyProperty StateProperty =
            DependencyProperty.Register(
                    "State",
                    typeof(StagingDateControlState),
                    typeof(StagingDateControl)
            );

        /// <summary>
        /// With no metadata this defaults to false, so the date is editable until Refresh finds a
        /// main window.
        /// </summary>
        public static readonly DependencyProperty IsStagingDateLockedProperty =
            DependencyProperty.Register(
                    "IsStagingDateLocked",
                    typeof(Boolean),
                    typeof(StagingDateControl)
            );

        public static readonly DependencyProperty SkipMessageProperty =
            DependencyProperty.Register(
                    "SkipMessage",
                    typeof(String),
                    typeof(StagingDateControl)
            );


        /// <summary>
        /// Constructor for use when initialising controls in XAML.
        /// </summary>
        public StagingDateControl()
        {
            // Only one component that takes this shared lock can load its XAML at a time.
            lock (Locks.LoadComponentLock)
            {
                InitializeComponent();
            }
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the state the control is in.  This is a dependency property.
        /// </summary>
        /// <value>The state.</value>
        public StagingDateControlState State
        {
            get { return (StagingDateControlState) GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the staging date can be changed (as supported by the BrightPay
        /// licence).  This is a dependency property.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the staging date is locked; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsStagingDateLocked
        {
            get { return (Boolean) GetValue(IsStagingDateLockedProperty); }
            set { SetValue(IsStagingDateLockedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the message that instructs the user how to skip 
        /// entering the staging date.
        /// </summary>
        /// <value>The skip message.</value>
        public String SkipMessage
        {
            get { return (String) GetValue(SkipMessageProperty); }
            set { SetValue(SkipMessageProperty, value); }
        }

        /// <summary>
        /// Gets the <see cref="Employer"/> that is data-bound to the control.  In order for this method to succeed,
        /// the data context must be bound to an <see cref="Employer"/> object.
        /// </summary>
        /// <value>The <see cref="Employer"/>.</value>
        public Employer Employer
        {
            // A direct cast gives null when there is no data context and throws if the context is
            // not an Employer.
            get { return (Employer) DataContext; }
        }

        #endregion
        #region Event Handling

        /// <summary>
        /// Loaded can fire each time the control re-enters the visual tree, so this handler removes
        /// itself and runs once. Later refreshes come from visibility changes instead.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;
            IsVisibleChanged += UserControl_IsVisibleChanged;

            Refresh();
        }

        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Hiding the control needs no refresh; only becoming visible again does.
            if (!(bool) args.NewValue)
                return;

            Refresh();
        }

        /// <summary>
        /// Refreshes the state of the user control when entering a new employment.
        /// </summary>
        public void Refresh()
        {
            // Exit if the control's data context has not been set
            if (Employer == null)
                return;

            // Get the main window
            var mainWindow = this.FindWindow<MainWindow>();

            // Hosted outside a MainWindow, the date stays editable and has no lower bound.
            if (mainWindow == null)
            {
                IsStagingDateLocked = false;
                _stagingDateRangeValidationRule.Minimum = null;
                return;
            }

            // Set the user control state based on the information available
            IsStagingDateLocked = PensionsUI.IsStagingDateLocked(mainWindow.Entities);
            // The earliest accepted date comes from the open entities. A null value leaves the
            // rule with no minimum.
            _stagingDateRangeValidationRule.Minimum = PensionsUI.StagingDateMinimum(mainWindow.Entities);

            // Set the state based on available employer information
            if (Employer.AeStagingDate != null)
            {
                // A stored date takes priority, so an employer with both a date and the exempt
                // flag shows as Populated.
                State = StagingDateControlState.Populated;
            }
            else if (Employer.AeIsExempt)
            {
                State = StagingDateControlState.Exempt;
            }
            else if (State != StagingDateControlState.ManualEntry)
            {
                // With no date and no exemption, any state but ManualEntry falls back to Idle;
                // ManualEntry is left unchanged.
                State = StagingDateControlState.Idle;
            }
        }

        /// <summary>
        /// Called when the Send Request button is pressed in <see cref="StagingDateControlState.Idle"/> state.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="args">The event arguments.</param>
        private void SendRequest_Click(object sender, RoutedEventArgs args)
        {
            // Reset the employer state before the request is made
            Employer.AeIsExempt = false;
            // These are cleared first so the employer ends with neither the old date nor an
            // exemption unless the dialog's request succeeds and sets a new date.
            Employer.AeStagingDate = null;

            // Create and initialise the dialog
            var owner = Window.GetWindow(this);
            // The dialog is modal over the window that contains this control. OnChanged and
            // Refresh below run only after it closes.
            var dialog = new StagingDateRequestDialog(Employer)
            {
                Owner = owner
            };

            // Display the dialog
            dialog.ShowDialog();

            // Call OnChanged, which informs the containing control if the entities have changes
            OnChanged();

            // Call Refresh to ensure the control is in the correct state
            Refresh();
        }

        /// <summary>
        /// Called when the Go to another page command has been invoked for this control.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="args">The event arguments.</param>
        private void GoToPage_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Exit if the command arguments are not a StagingDateControlState enumeration member
            if (!(args.Parameter is StagingDateControlState)) 
                return;

            // Set the user control's state
            State = (StagingDateControlState) args.Parameter;

            // If the employer is exempt, update the employer entity and ensure the containing application is informed
            // that a data entry control has changed
            if (State == StagingDateControlState.Exempt)
            {
                // Any stored AeStagingDate is kept. Refresh checks the date before the exemption,
                // so a stored date would bring the control back to Populated.
                Employer.AeIsExempt = true;
                OnChanged();
                return;
            }

            // Similarly, if the user wants to enter the date manually, reset the exemption status
            // in the employer entity and again ensure the containing application is informed that
            // a change has occurred.
            if (State != StagingDateControlState.ManualEntry)
                return;

            // Only the exemption is cleared; any stored date remains for manual editing.
            Employer.AeIsExempt = false;
            OnChanged();
        }

        #endregion
        #region OnChanged

        /// <summary>
        /// Checks if any changes have been made to the staging date to ensure the
        /// application recognises a change has occurred and prompts the user 
        /// to save it.
        /// </summary>
        private void OnChanged()
        {
            var mainWindow = this.FindWindow<MainWindow>();
            // The parent is told only when the entities report changes. Without a MainWindow,
            // nothing is reported.
            if (mainWindow == null || !mainWindow.Entities.HasChanges(false))
                return;

            // The nearest tracking ancestor is notified. If there is none, the change goes
            // unreported.
            var parentControl = this.FindAncestor<Controls.BindingStateTrackingUserControl>();
            if (parentControl != null) 
                parentControl.OnDataContextChanged();
        }

        #endregion
    }
}
