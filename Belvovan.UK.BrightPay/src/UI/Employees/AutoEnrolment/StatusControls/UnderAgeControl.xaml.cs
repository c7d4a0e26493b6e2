/*
 * Shows an under-age status for the current payslip. Each time the control becomes visible after
 * loading, it gives its child data control a duties start date set to the employee's 16th birthday
 * and the pay period that contains that date.
 */
using System.Windows;
using Belvovan.UK.BrightPay.Support;
using Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls.DataControls;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
  public partial class UnderAgeControl : StatusControl
  {
    // ==============================================================================================================
    // Constructors
    // ==============================================================================================================

    public UnderAgeControl()
    {
      InitializeComponent();
    }

    // ==============================================================================================================
    // Private Methods
    // ==============================================================================================================

    private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
      if (!IsLoaded || args.NewValue is bool isVisible && !isVisible)
        return;
      // Requires a date of birth, because Value throws when DateOfBirth is null. For example, a
      // birth on 3 March 2010 gives 3 March 2026, and a 29 February birth gives 28 February
      // because AddYears clamps to the end of the month.
      _beforeDutiesStartDateDataControl.DutiesStartDate = Payslip.Employee.DateOfBirth.Value.AddYears(16);
      // The payslip's period type works out which of its pay periods contains the duties start
      // date.
      _beforeDutiesStartDateDataControl.DutiesStartPeriod = Payslip.Period.Type.GetPeriodOfDate(_beforeDutiesStartDateDataControl.DutiesStartDate);
    }
  }
}
