using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment
{
    /// <summary>
    /// Shows the automatic enrolment status control that fits the payslip's status (the data
    /// context), and shows it again when the status changes.
    /// </summary>
    public partial class AutoEnrolmentControl : UserControl
    {
        public AutoEnrolmentControl()
        {
            InitializeComponent();
        }

        private Payslip Payslip => DataContext as Payslip;

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            if (args.OldValue is Payslip oldPayslip)
                oldPayslip.PropertyChanged -= Payslip_PropertyChanged;
            if (args.NewValue is Payslip newPayslip)
                newPayslip.PropertyChanged += Payslip_PropertyChanged;
            OnPayslipAeStatusChanged();
        }

        /// <summary>An action on the payslip that changes its status brings the control for the new one.</summary>
        private void Payslip_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(Payslip.AeStatus))
                Dispatcher.BeginInvoke(new System.Action(OnPayslipAeStatusChanged));
        }

        /// <summary>
        /// Replaces the status control with the one for the payslip's current status.
        /// </summary>
        public void OnPayslipAeStatusChanged()
        {
            StatusControl control = null;
            switch (Payslip?.AeStatus)
            {
                // An employer whose duties start date was set (rather than a staging date given) is
                // before its duties start date.
                case AeStatus.BeforeStagingDate: control = Payslip.Context?.Employer?.AeDuty == AeDuty.Set ? new BeforeDutiesStartDateControl() : new BeforeStagingDateControl(); break;
                case AeStatus.MustEnrol:
                case AeStatus.Postponed: control = new MustExemptControl(); break;
                case AeStatus.Exempt: control = new ExemptControl(); break;
                case AeStatus.Ignored: control = new IgnoredControl(); break;
                case AeStatus.MustReenrol: control = new MustReenrolControl(); break;
                case AeStatus.Enrolled: control = new EnrolledControl(); break;
                case AeStatus.CanOptIn: control = new CanOptInControl(); break;
                case AeStatus.OptedIn: control = new OptedInControl(); break;
                case AeStatus.CanJoin: control = new CanJoinControl(); break;
                case AeStatus.Joined: control = new JoinedControl(); break;
                case AeStatus.OptedOut: control = new OptedOutControl(); break;
                case AeStatus.Ceased: control = new CeasedControl(); break;
                case AeStatus.UnderAge: control = new UnderAgeControl(); break;
                case AeStatus.OverAge: control = new OverAgeControl(); break;
            }

            if (control != null) control.DataContext = Payslip;
            _statusControlContainer.Content = control;
        }
    }
}
