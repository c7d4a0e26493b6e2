/*
 * Runs a WPF settings panel that edits the tax settings of a payslip or an employee, whichever is
 * the data context. When the data context changes, Employee and HasWeek53 are derived from it, and
 * UpdateState sorts the RPN situation into State and locks the panel; the Edit command unlocks it
 * only after the user confirms. Editing a period or annual PAYE credit, PAYE cut-off point or USC
 * cut-off point recomputes its paired value through Calculator, and menu items fill or clear the
 * USC bands. ValidateLogic checks the values before saving and returns false after showing a
 * dialog for the first rule broken.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using Belvovan.IE.BrightPay.Controls;
using Window = System.Windows.Window;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.Workings;
using CalculationBasis = Belvovan.IE.BrightPay.Data.CalculationBasis;
namespace Belvovan.IE.BrightPay.UI.Payroll.Payslips
{
    public partial class IPayslipOrEmployeeSettingsControl : Belvovan.IE.BrightPay.Controls.UserControl
    {
        /// <summary>
        /// Caption text for the panel; it is registered with no metadata, so it is null until a
        /// value is set.
        /// </summary>
        public static readonly DependencyProperty
            TitleProperty =
            DependencyProperty.Register("Title",
                                        typeof (string),
                                        typeof (IPayslipOrEmployeeSettingsControl), null);

        /// <summary>
        /// Holds the employee behind the data context: the payslip's employee for a payslip, or the
        /// data context itself otherwise. UserControl_DataContextChanged sets it.
        /// </summary>
        public static readonly DependencyProperty
            EmployeeProperty =
            DependencyProperty.Register("Employee",
                                        typeof (Employee),
                                        typeof (IPayslipOrEmployeeSettingsControl), null);

        /// <summary>
        /// Holds the RPN situation worked out by UpdateState; Edit_Executed reads it to choose the
        /// advice shown in its confirmation dialog.
        /// </summary>
        public static readonly DependencyProperty
            StateProperty =
            DependencyProperty.Register("State",
                                        typeof (IPayslipOrEmployeeSettingsControlState),
                                        typeof (IPayslipOrEmployeeSettingsControl));

        /// <summary>
        /// Locks editing. A bool dependency property defaults to false, so the panel is unlocked
        /// until UpdateState first runs.
        /// </summary>
        public static readonly DependencyProperty
            IsLockedProperty =
            DependencyProperty.Register("IsLocked",
                                        typeof (bool),
                                        typeof (IPayslipOrEmployeeSettingsControl));

        /// <summary>
        /// Caches Employee.HasWeek53() each time the data context changes to a non-null value.
        /// </summary>
        public static readonly DependencyProperty
            HasWeek53Property =
            DependencyProperty.Register("HasWeek53",
                                        typeof (bool),
                                        typeof (IPayslipOrEmployeeSettingsControl), null);

        public string
            Title
        {
            get
            {
                return (string) GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        public Employee
            Employee
        {
            get
            {
                return (Employee) GetValue(EmployeeProperty);
            }
            set
            {
                SetValue(EmployeeProperty, value);
            }
        }

        public IPayslipOrEmployeeSettingsControlState
            State
        {
            get
            {
                return (IPayslipOrEmployeeSettingsControlState) GetValue(StateProperty);
            }
            set
            {
                SetValue(StateProperty, value);
            }
        }

        public bool
            IsLocked
        {
            get
            {
                return (bool) GetValue(IsLockedProperty);
            }
            set
            {
                SetValue(IsLockedProperty, value);
            }
        }

        public bool
            HasWeek53
        {
            get
            {
                return (bool) GetValue(HasWeek53Property);
            }
            set
            {
                SetValue(HasWeek53Property, value);
            }
        }

        /// <summary>
        /// Hard cast of DataContext, so any data context that does not implement IPayslipOrEmployee
        /// throws InvalidCastException on first use.
        /// </summary>
        private Belvovan.IE.BrightPay.Data.IPayslipOrEmployee
            PayslipOrEmployee
        {
            get
            {
                return (Belvovan.IE.BrightPay.Data.IPayslipOrEmployee) DataContext;
            }
        }

        public IPayslipOrEmployeeSettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null new context is ignored, so Employee, HasWeek53 and State keep the values from the
        /// previous context.
        /// </summary>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            if (args.NewValue == null)
            {
                return;
            }

            // Any context that is not a Payslip is cast straight to Employee.
            Employee = PayslipOrEmployee is Payslip
                           ? ((Payslip) PayslipOrEmployee).Employee
                           : (Employee) PayslipOrEmployee;

            HasWeek53 = Employee.HasWeek53();

            // Runs last because UpdateState reads Employee, which must already belong to the new
            // context.
            UpdateState();
        }

        /// <summary>
        /// Re-runs the classification whenever the bound RPN status changes on the target; this
        /// also locks the panel again if Edit had unlocked it.
        /// </summary>
        private void RpnStatus_TargetUpdated(object sender, DataTransferEventArgs args)
        {
            UpdateState();
        }

        /// <summary>
        /// The checks run in order and the first match wins, and every branch sets IsLocked to
        /// true. Example: a payslip whose employee has only entries flagged IsNoRpn gets NoRpns
        /// whatever its RpnStatus; with one real RPN and status Matched it gets RpnMatched.
        /// </summary>
        private void UpdateState()
        {
            var payslip = DataContext as Payslip;

            if (payslip == null)
            {
                State = IPayslipOrEmployeeSettingsControlState.NoPayslips;
                IsLocked = true;

                return;
            }

            // True when the employee has no RPN, or only RPNs with IsNoRpn set.
            if (!Employee.Rpns.Any(e => !e.IsNoRpn))
            {
                State = IPayslipOrEmployeeSettingsControlState.NoRpns;
                IsLocked = true;

                return;
            }

            if (payslip.RpnStatus == RpnStatus.NotMatched)
            {
                State = IPayslipOrEmployeeSettingsControlState.RpnNotMatched;
                IsLocked = true;

                return;
            }

            if (payslip.RpnStatus == RpnStatus.Matched)
            {
                State = IPayslipOrEmployeeSettingsControlState.RpnMatched;
                IsLocked = true;

                return;
            }

            // Any status other than NotMatched or Matched falls through to RpnOther.
            State = IPayslipOrEmployeeSettingsControlState.RpnOther;
            IsLocked = true;
        }


        /// <summary>
        /// Opening the panel for editing takes two gates: the payslip or employee must be open, and
        /// the user must confirm.
        /// </summary>
        private void Edit_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // When closed, the panel explains why and stays locked.
            if (!PayslipOrEmployee.IsOpen)
            {
                var messageDialog =
                    new MessageDialog
                        {
                            Title = "BrightPay 2026",
                            Message =
                                "Now that all payslips have been finalised, the details can no longer be changed."
                        };

                messageDialog.Owner = Window.GetWindow(this);
                messageDialog.ShowDialog();

                return;
            }

            var yesNoDialog =
                new YesNoDialog
                    {
                        Title = "BrightPay 2026",
                        Message = "Are you sure you want to manually edit these details?",
                        AdditionalInformation = State == IPayslipOrEmployeeSettingsControlState.RpnNotMatched
                                                    ? "To ensure the details are correct and in accordance with Revenue's records, it is advised that you automatically update the details directly from the employee's RPN."
                                                    : (State == IPayslipOrEmployeeSettingsControlState.RpnMatched
                                                           ? "To ensure the details are correct and in accordance with Revenue's records, it is advised that you keep the details as matching those in the employee's RPN."
                                                           : "To ensure the details are correct and in accordance with Revenue's records, it is advised that you update directly from an employee's RPN.")
                    };

            yesNoDialog.Owner = Window.GetWindow(this);

            // A dialog closed without an answer returns null, which GetValueOrDefault treats as
            // No, so the panel stays locked.
            if (!yesNoDialog.ShowDialog().GetValueOrDefault())
            {
                return;
            }

            IsLocked = false;
        }

        void UseStandardMenuItem_OnClick(object sender, RoutedEventArgs args)
        {
            UseStandardRates();
        }

        void OneCutOffPointMenuItem_OnClick(object sender, RoutedEventArgs args)
        {
            // Keeps only the first USC band; band 1's annual and period values are left as they
            // are.
            PayslipOrEmployee.AnnualUscCutOffPoint2 = null;
            PayslipOrEmployee.PeriodUscCutOffPoint2 = null;
            PayslipOrEmployee.AnnualUscCutOffPoint3 = null;
            PayslipOrEmployee.PeriodUscCutOffPoint3 = null;
        }

        void TwoCutOffPointMenuItem_OnClick(object sender, RoutedEventArgs args)
        {
            // Drops band 3 first. If band 2 already has an annual value it is kept as it is;
            // otherwise bands 1 and 2 are both reset to the standard values.
            PayslipOrEmployee.AnnualUscCutOffPoint3 = null;
            PayslipOrEmployee.PeriodUscCutOffPoint3 = null;

            if (PayslipOrEmployee.AnnualUscCutOffPoint2.HasValue)
            {
                return;
            }

            UseStandardRates(2);
        }

        void ThreeCutOffPointMenuItem_OnClick(object sender, RoutedEventArgs args)
        {
            // Only fills the bands when band 3 has no annual value yet. In that case bands 1 and 2
            // are also overwritten with the standard values, even if they had values of their own.
            if (PayslipOrEmployee.AnnualUscCutOffPoint3.HasValue)
            {
                return;
            }

            UseStandardRates();
        }

        /// <summary>
        /// Writes the standard annual USC cut-off points and derives each period value from its
        /// annual one. numberOfBands sets how many bands are filled: 1 sets only the first, 2 the first two,
        /// and 3 (the default) all three. Bands above numberOfBands are left as they were.
        /// </summary>
        void UseStandardRates(int numberOfBands = 3)
        {
            PayslipOrEmployee.AnnualUscCutOffPoint1 = 12012m;
            // Each annual value is written before its period value is derived, because the
            // Calculator call works from the annual figure.
            Calculator.CalculatePeriodUscCutOffPoint1(PayslipOrEmployee);

            if (numberOfBands > 1)
            {
                PayslipOrEmployee.AnnualUscCutOffPoint2 = 28700m;
                Calculator.CalculatePeriodUscCutOffPoint2(PayslipOrEmployee);

                if (numberOfBands > 2)
                {
                    PayslipOrEmployee.AnnualUscCutOffPoint3 = 70044m;
                    Calculator.CalculatePeriodUscCutOffPoint3(PayslipOrEmployee);
                }
            }

            // The values were written to the data in code, so each bound text box inside
            // _uscBorder has its target refreshed to show them.
            foreach (var item in _uscBorder.FindDescendants<TextBox>(e => e.GetBindingExpression(TextBox.TextProperty) != null))
            {
                item.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
            }

            // The nearest BindingStateTrackingUserControl up the visual tree, if there is one, is
            // told its data context changed after these changes made in code.
            var bindingStateTrackingUserControl = this.FindAncestor<BindingStateTrackingUserControl>();

            if (bindingStateTrackingUserControl != null)
            {
                bindingStateTrackingUserControl.OnDataContextChanged();
            }
        }

        /// <summary>
        /// Each SourceUpdated handler runs after the binding has written the edited text to the
        /// data, then derives the other half of the pair. A period edit recomputes the annual
        /// value, and an annual edit recomputes the period value.
        /// </summary>
        void PeriodPayeCreditTextBox_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            Calculator.CalculateAnnualPayeCredit(PayslipOrEmployee);
        }

        public void AnnualPayeCreditTextBox_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            Calculator.CalculatePeriodPayeCredit(PayslipOrEmployee);
        }

        void PeriodPayeCutOffPointTextBox_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            Calculator.CalculateAnnualPayeCutOffPoint(PayslipOrEmployee);
        }

        public void AnnualPayeCutOffPointTextBox_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            Calculator.CalculatePeriodPayeCutOffPoint(PayslipOrEmployee);
        }

        void PeriodUscCutOffPoint1TextBox_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            Calculator.CalculateAnnualUscCutOffPoint1(PayslipOrEmployee);
        }

        public void AnnualUscCutOffPoint1TextBox_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            Calculator.CalculatePeriodUscCutOffPoint1(PayslipOrEmployee);
        }

        void PeriodUscCutOffPoint2TextBox_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            Calculator.CalculateAnnualUscCutOffPoint2(PayslipOrEmployee);
        }

        public void AnnualUscCutOffPoint2TextBox_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            Calculator.CalculatePeriodUscCutOffPoint2(PayslipOrEmployee);
        }

        void PeriodUscCutOffPoint3TextBox_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            Calculator.CalculateAnnualUscCutOffPoint3(PayslipOrEmployee);
        }

        public void AnnualUscCutOffPoint3TextBox_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            Calculator.CalculatePeriodUscCutOffPoint3(PayslipOrEmployee);
        }

        /// <summary>
        /// Returns true when saving may go ahead. Otherwise it shows a dialog for the first failed
        /// rule, in this order: emergency basis with an exclusion order or A1 certificate, then a
        /// missing PPS number, then band 2 below band 1, then band 3 below band 2.
        /// </summary>
        public bool ValidateLogic()
        {
            // A payslip with no period, or whose employee started after the period ends or left
            // before it starts, skips every check and passes. Example: a leave date of 5 March and
            // a period starting 10 March returns true at once.
            if (PayslipOrEmployee is Payslip)
            {
                if (((Payslip)PayslipOrEmployee).Period == null ||
                    Employee.StartDate != null &&
                    Employee.StartDate.Value > ((Payslip)PayslipOrEmployee).Period.EndDate ||
                    Employee.LeaveDate != null &&
                    Employee.LeaveDate.Value < ((Payslip)PayslipOrEmployee).Period.StartDate)
                {
                    return true;
                }
            }

            // Emergency basis cannot be combined with a PAYE exclusion order or an A1 certificate.
            if (PayslipOrEmployee.CalculationBasis == CalculationBasis.Emergency &&
                (PayslipOrEmployee.HasPayeExclusionOrder || PayslipOrEmployee.HasA1Certificate))
            {
                var messageDialog = new MessageDialog
                {
                    Message =
                        string.Format(
                            "A PAYE exclusion order is held for {0} {1} and so cannot be on emergency basis.",
                            PayslipOrEmployee.Name,
                            PayslipOrEmployee.Surname),
                    AdditionalInformation =
                        "The calculation basis must be changed, or the exclusion order removed, before the employee details can be saved.",
                    Title = "BrightPay 2026"
                };

                messageDialog.Owner = Window.GetWindow(this);
                messageDialog.ShowDialog();

                return false;
            }

            // Without a PPS number the basis must be Emergency, unless an exclusion order or A1
            // certificate is held. An empty string counts as missing here, the same as null.
            if (string.IsNullOrEmpty(Employee.PpsNumber) &&
                PayslipOrEmployee.CalculationBasis != CalculationBasis.Emergency &&
                !PayslipOrEmployee.HasPayeExclusionOrder &&
                !PayslipOrEmployee.HasA1Certificate)
            {
                var messageDialog = new MessageDialog
                {
                    Message =
                        string.Format("{0} {1} has no PPS number, and so should be on emergency basis.",
                                      PayslipOrEmployee.Name,
                                      PayslipOrEmployee.Surname),
                    AdditionalInformation =
                        "A PPS number must be entered, or the calculation basis changed to Emergency before the employee details can be saved.",
                    Title = "BrightPay 2026"
                };

                messageDialog.Owner = Window.GetWindow(this);
                messageDialog.ShowDialog();

                return false;
            }

            // Only period values are compared. Comparing a value with a null PeriodUscCutOffPoint1
            // gives false in C#, so band 2 then passes.
            if (PayslipOrEmployee.PeriodUscCutOffPoint2 != null &&
                PayslipOrEmployee.PeriodUscCutOffPoint2.Value < PayslipOrEmployee.PeriodUscCutOffPoint1)
            {
                var messageDialog = new MessageDialog
                {
                    Message =
                        string.Format(
                            "The {1} USC cut off point cannot be less than the {0} USC cut off point.",
                            Constants.Usc.Rate1Name, Constants.Usc.Rate2Name),
                    AdditionalInformation =
                        "This field is mandatory. A valid value must be entered before the employee details can be saved.",
                    Title = "BrightPay 2026"
                };

                messageDialog.Owner = Window.GetWindow(this);
                messageDialog.ShowDialog();

                return false;
            }

            // Band 3 is only checked when bands 2 and 3 both have values. Example: period cut-off
            // points of 550 for band 2 and 500 for band 3 fail this check.
            if (PayslipOrEmployee.PeriodUscCutOffPoint3 != null &&
                PayslipOrEmployee.PeriodUscCutOffPoint2 != null &&
                PayslipOrEmployee.PeriodUscCutOffPoint3.Value < PayslipOrEmployee.PeriodUscCutOffPoint2.Value)
            {
                var messageDialog = new MessageDialog
                {
                    Message =
                        string.Format(
                            "The {1} USC cut off point cannot be less than the {0} USC cut off point.",
                            Constants.Usc.Rate2Name, Constants.Usc.Rate3Name),
                    AdditionalInformation =
                        "This field is mandatory. A valid value must be entered before the employee details can be saved.",
                    Title = "BrightPay 2026"
                };

                messageDialog.Owner = Window.GetWindow(this);
                messageDialog.ShowDialog();

                return false;
            }

            return true;
        }

        /// <summary>
        /// Only shows an explanation of the week 53 USC concession exclusion; no data is changed.
        /// </summary>
        private void IsExcludedFromUscConcessionInWeek53Hyperlink_OnClick(object sender, RoutedEventArgs args)
        {
            var messageDialog = new MessageDialog
            {
                Title = "BrightPay 2026",
                Message = "Week 53/54/56 USC Concession",
                AdditionalInformation = "Revenue guidelines state that you should exclude an employee from receiving USC cut-off concessions in Week 53 (or Fortnight 27 or 4-week 14) where the normal day on which his/her emoluments are paid has changed during the current or previous tax year."

            };

            messageDialog.Owner = Window.GetWindow(this);
            messageDialog.ShowDialog();
        }
    }
}
