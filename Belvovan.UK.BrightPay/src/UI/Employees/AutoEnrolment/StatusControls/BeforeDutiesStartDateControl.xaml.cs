/*
 * Sets the pre-staging control's duties start period each time this status control becomes
 * visible.
 */
using System.Windows;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
    public partial class BeforeDutiesStartDateControl : StatusControl
    {         
        public BeforeDutiesStartDateControl()
        {
            InitializeComponent();
        }

        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Skips if not yet loaded or being hidden; otherwise uses the staging date's period in
            // the payslip's period type.
            if (!IsLoaded || args.NewValue is bool && !(bool) args.NewValue)
            {
                return;
            }
            _preStagingDataControl.DutiesStartPeriod = Payslip.Period.Type.GetPeriodOfDate(Entities.Employer.AeStagingDate.Value);
        }
    }
}
