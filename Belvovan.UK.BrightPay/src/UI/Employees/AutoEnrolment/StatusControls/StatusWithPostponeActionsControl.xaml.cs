/*
 * Adds a postponement action to the enrol-or-exempt status view. The begin command only shows the
 * postpone action. The confirm command checks the assessment and deferral dates against the
 * current payslip's period and then postpones one payslip or a selected batch. AutoFill defaults
 * the assessment date to the membership date. IsPostponementAllowed is a bindable flag that
 * subclasses set, for example from payslip data on load.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Support;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
  public abstract class StatusWithPostponeActionsControl : StatusWithEnrolOrExemptActionsControl
  {
    // ==============================================================================================================
    // Fields
    // ==============================================================================================================

    public static readonly DependencyProperty IsPostponementAllowedProperty = DependencyProperty.Register(nameof(IsPostponementAllowed), typeof(bool), typeof(StatusWithPostponeActionsControl));
    /// <summary>
    /// Both dates are nullable so the confirm handler can refuse to go on until each one has been
    /// entered.
    /// </summary>
    public static readonly DependencyProperty AssessmentDateProperty = DependencyProperty.Register(nameof(AssessmentDate), typeof(DateTime?), typeof(StatusWithPostponeActionsControl));
    public static readonly DependencyProperty DeferralDateProperty = DependencyProperty.Register(nameof(DeferralDate), typeof(DateTime?), typeof(StatusWithPostponeActionsControl));

    // ==============================================================================================================
    // Properties
    // ==============================================================================================================

    public bool IsPostponementAllowed
    {
      get => (bool)GetValue(IsPostponementAllowedProperty);
      set => SetValue(IsPostponementAllowedProperty, value);
    }

    public DateTime? AssessmentDate
    {
      get => (DateTime?)GetValue(AssessmentDateProperty);
      set => SetValue(AssessmentDateProperty, value);
    }

    public DateTime? DeferralDate
    {
      get => (DateTime?)GetValue(DeferralDateProperty);
      set => SetValue(DeferralDateProperty, value);
    }

    // ==============================================================================================================
    // Constructors
    // ==============================================================================================================

    protected StatusWithPostponeActionsControl()
    {
      CommandBindings.Add(new CommandBinding(Commands.AeBeginPostpone, (sender, args) => Postpone()));
      // The parameter is cast to bool, so the confirm command must carry a boolean isBatch value.
      CommandBindings.Add(new CommandBinding(Commands.AeConfirmPostpone, (sender, args) => ConfirmPostpone((bool)args.Parameter)));
    }

    // ==============================================================================================================
    // Protected Methods
    // ==============================================================================================================

    protected override void AutoFill()
    {
      // The base fill runs first; the assessment date is then defaulted to MembershipDate.
      base.AutoFill();
      AssessmentDate = MembershipDate;
    }

    // ==============================================================================================================
    // Private Methods
    // ==============================================================================================================

    private void Postpone()
    {
      Action = "Postpone";
      // Unlike the letter actions, postponement only shows the action area and sets no batch
      // predicate.
      IsActionVisible = true;
    }

    private void ConfirmPostpone(bool isBatch = false)
    {
      // A missing date ends the handler without any message, unlike the range check below.
      if (!this.Validate() || (AssessmentDate == null || DeferralDate == null))
        return;
      // The deferral date must fall after the later of the period end and the assessment date,
      // and no more than three months after the assessment date. For example, a period ending 30
      // April with assessment on 10 April allows 1 May to 10 July. AddMonths clamps to the end
      // of the month, so 30 November plus three months is 28 or 29 February.
      if (DeferralDate < DateTimeUtilities.Max(Payslip.Period.EndDate.AddDays(1), AssessmentDate.Value.AddDays(1)) || DeferralDate > AssessmentDate.Value.AddMonths(3))
      {
        var dialog = new MessageDialog { Title = "BrightPay 2025/26", Message = "The deferral date must be within three months of the assessment date, and beyond the current pay period.", Owner = Window.GetWindow(this) };
        dialog.ShowDialog();
        return;
      }

      // The dates were checked only against this control's own payslip period, and they are
      // applied unchanged to every selected payslip. A null list postpones nothing.
      var payslips = GetPayslips(isBatch, text: "Select the employees for which assessment should be postponed.", buttonText: "Postpone Selected Employees");
      if (payslips != null)
        foreach (var payslip in payslips)
          payslip.AePostpone(AssessmentDate.Value, DeferralDate.Value);
    }
  }
}
