/*
 * Lets the user choose an employee's or payslip's National Insurance age band, circumstance and
 * location, with the table letter derived from those three. The bindings write straight into the
 * entity, so Window_Loaded snapshots the four fields and the entity state, and Window_Closing
 * undoes the edits unless Save_Executed finished. Each source update recomputes which options are
 * enabled and re-derives the table. Save checks the chosen age band and circumstance against the
 * employee's age at the relevant pay date and blocks saving with a message naming the suggested
 * table. A separate multi-value converter decides a flag's visibility from seven booleans.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Support;
using Belvovan.UK.Workings;
using Belvovan.Windows;
using IPayslipOrEmployee = Belvovan.UK.BrightPay.Data.IPayslipOrEmployee;
using NationalInsuranceTable = Belvovan.UK.BrightPay.Data.NationalInsuranceTable;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    // ReSharper disable once UnusedType.Global
    class EmployeeFlagsToFlagVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Visible only when all seven values are non-null bools and at least one of three
            // clauses holds: (v0 or v1) and neither v2 nor v3; or (v0 or v3) and neither v4 nor
            // v1; or v5 and not v6. The type check runs first, so the casts cannot fail. Example:
            // v0 true and all others false satisfies the first clause and gives Visible; v0 and v2
            // both true fails the first clause but satisfies the second.
            return values.All(e => e != null && e is bool) && (((bool)values[0] || (bool)values[1]) && !((bool)values[2] || (bool)values[3]) || ((bool)values[0] || (bool)values[3]) && !((bool)values[4] || (bool)values[1]) || (bool)values[5] && !(bool)values[6]) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Interaction logic for NationalInsuranceTableDialog.xaml
    /// </summary>
    // ReSharper disable once UnusedType.Global
    public partial class NationalInsuranceTableDialog
    {
        /// <summary>
        /// The name of the employee whose table is chosen, shown at the top of the dialog.
        /// </summary>
        public static readonly DependencyProperty EntityNameProperty = DependencyProperty.Register("EntityName", typeof(string), typeof(NationalInsuranceTableDialog));

        public string EntityName
        {
            get { return (string)GetValue(EntityNameProperty); }
            set { SetValue(EntityNameProperty, value); }
        }

        /// <summary>
        /// Each of the six Is...OptionEnabled properties is set only by UpdateIsEnabled, from the
        /// key of the same name in the options dictionary.
        /// </summary>
        public static readonly DependencyProperty IsNotLiableOptionEnabledProperty = DependencyProperty.Register("IsNotLiableOptionEnabled", typeof(bool), typeof(NationalInsuranceTableDialog));

        public bool IsNotLiableOptionEnabled
        {
            get { return (bool)GetValue(IsNotLiableOptionEnabledProperty); }
            set { SetValue(IsNotLiableOptionEnabledProperty, value); }
        }

        public static readonly DependencyProperty IsAnotherJobWithEarningsAtUelOptionEnabledProperty = DependencyProperty.Register("IsAnotherJobWithEarningsAtUelOptionEnabled", typeof(bool), typeof(NationalInsuranceTableDialog));

        public bool IsAnotherJobWithEarningsAtUelOptionEnabled
        {
            get { return (bool)GetValue(IsAnotherJobWithEarningsAtUelOptionEnabledProperty); }
            set { SetValue(IsAnotherJobWithEarningsAtUelOptionEnabledProperty, value); }
        }

        public static readonly DependencyProperty IsApprenticeUnder25OptionEnabledProperty = DependencyProperty.Register("IsApprenticeUnder25OptionEnabled", typeof(bool), typeof(NationalInsuranceTableDialog));

        public bool IsApprenticeUnder25OptionEnabled
        {
            get { return (bool)GetValue(IsApprenticeUnder25OptionEnabledProperty); }
            set { SetValue(IsApprenticeUnder25OptionEnabledProperty, value); }
        }

        public static readonly DependencyProperty IsVeteranOptionEnabledProperty = DependencyProperty.Register("IsVeteranOptionEnabled", typeof(bool), typeof(NationalInsuranceTableDialog));

        public bool IsVeteranOptionEnabled
        {
            get { return (bool)GetValue(IsVeteranOptionEnabledProperty); }
            set { SetValue(IsVeteranOptionEnabledProperty, value); }
        }

        public static readonly DependencyProperty IsReducedRateFemaleOptionEnabledProperty = DependencyProperty.Register("IsReducedRateFemaleOptionEnabled", typeof(bool), typeof(NationalInsuranceTableDialog));

        public bool IsReducedRateFemaleOptionEnabled
        {
            get { return (bool)GetValue(IsReducedRateFemaleOptionEnabledProperty); }
            set { SetValue(IsReducedRateFemaleOptionEnabledProperty, value); }
        }

        public static readonly DependencyProperty IsLocationOptionEnabledProperty = DependencyProperty.Register("IsLocationOptionEnabled", typeof(bool), typeof(NationalInsuranceTableDialog));

        public bool IsLocationOptionEnabled
        {
            get { return (bool)GetValue(IsLocationOptionEnabledProperty); }
            set { SetValue(IsLocationOptionEnabledProperty, value); }
        }

        /// <summary>
        /// True when the entity had no pending changes on opening, which decides whether cancelling
        /// reloads it from the store or restores the snapshot.
        /// </summary>
        private bool _isUnchanged;
        /// <summary>
        /// Values as they were on opening, put back by Window_Closing when the dialog closes
        /// without saving.
        /// </summary>
        private NationalInsuranceAge _nationalInsuranceAge;
        private NationalInsuranceCircumstance _nationalInsuranceCircumstance;
        private NationalInsuranceLocation _nationalInsuranceLocation;
        private NationalInsuranceTable _nationalInsuranceTable;

        /// <summary>
        /// A direct cast, so a data context that does not implement the interface throws here.
        /// </summary>
        private IPayslipOrEmployee PayslipOrEmployee => (IPayslipOrEmployee)DataContext;

        public NationalInsuranceTableDialog()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribing makes the snapshot happen once, before any edit can reach the entity.
            Loaded -= Window_Loaded;

            _isUnchanged = PayslipOrEmployee.EntityState == EntityState.Unchanged;

            _nationalInsuranceAge = PayslipOrEmployee.NationalInsuranceAge;
            _nationalInsuranceCircumstance = PayslipOrEmployee.NationalInsuranceCircumstance;
            _nationalInsuranceLocation = PayslipOrEmployee.NationalInsuranceLocation;
            _nationalInsuranceTable = PayslipOrEmployee.NationalInsuranceTable;

            UpdateIsEnabled();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs args)
        {
            // After a successful save the edits already in the entity are kept as they are.
            if (_isSave)
            {
                return;
            }

            // Bindings are cleared first so the controls no longer read or write the entity while
            // its values are put back below.
            foreach (var e in this.FindDescendants<RadioButton>())
            {
                BindingOperations.ClearBinding(e, ToggleButton.IsCheckedProperty);
            }

            foreach (var e in this.FindDescendants<CheckBox>())
            {
                BindingOperations.ClearBinding(e, ToggleButton.IsCheckedProperty);
            }

            if (_isUnchanged)
            {
                // An entity that was unchanged is simply reloaded from the store, discarding every
                // edit made here.
                Entities.Refresh(RefreshMode.StoreWins, PayslipOrEmployee);
                return;
            }

            // An entity that already had other pending changes is not reloaded, as that would lose
            // them; only the four fields this dialog edits are restored.
            PayslipOrEmployee.NationalInsuranceAge = _nationalInsuranceAge;

            PayslipOrEmployee.NationalInsuranceCircumstance = _nationalInsuranceCircumstance;

            PayslipOrEmployee.NationalInsuranceLocation = _nationalInsuranceLocation;

            PayslipOrEmployee.NationalInsuranceTable = _nationalInsuranceTable;
        }

        /// <summary>
        /// Set only just before a successful close, so Window_Closing can tell a save from a
        /// cancel.
        /// </summary>
        private bool _isSave;

        private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Any data context that is not an Employee is cast to Payslip, so the employee is
            // taken from the payslip.
            var employee = PayslipOrEmployee is Employee ? (Employee)PayslipOrEmployee : ((Payslip)PayslipOrEmployee).Employee;
            var payslip = PayslipOrEmployee as Payslip;

            // A payslip is checked at its estimated pay date; an employee on its own is checked at
            // the start of the payroll calendar.
            var finalPayDate = payslip?.GetEstimatedPayDate() ?? Constants.StartOfPayrollCalendar;
            var age = employee.GetAge(finalPayDate);

            // When GetAge returns null none of the checks run and the selection is saved as
            // chosen.
            if (age != null)
            {
                // The checks run in order and the first one that fails shows its message and
                // returns, leaving the dialog open. Each suggested table keeps the chosen
                // circumstance and location and swaps in the correct age band. Example: age 17
                // with band Under16 passes this test, as the band matches, then fails the next
                // one, which suggests the table for AtLeast16AndUnder21.
                if (PayslipOrEmployee.NationalInsuranceAge != NationalInsuranceAge.Under16 && age < 16)
                {
                    var suggestedTable = Constants.Nic.DiscernNationalInsuranceTable((int)NationalInsuranceAge.Under16, (int)PayslipOrEmployee.NationalInsuranceCircumstance, (int)PayslipOrEmployee.NationalInsuranceLocation).ToString();
                    MessageDialog messageDialog = new MessageDialog
                    {
                        Title = "BrightPay 2025/26",
                        Message = "According to " + employee.GetHisOrHer() + " date of birth (" + employee.DateOfBirth?.ToString("dd/MM/yyyy") + "), " + employee.FullName + " is under 16 years old" + (payslip != null ? string.Format(" in {0} {1}", payslip.Period.Type.Name.ToLower(), payslip.Period.Number) : null) + ", and so " + employee.GetHeOrShe() + " should be in National Insurance table " + suggestedTable + "."
                        ,
                        AdditionalInformation = "Please correct the selection (or if need be, cancel and correct the employee’s date of birth) before continuing.",
                        Owner = this
                    };

                    messageDialog.ShowDialog();

                    return;
                }

                if (PayslipOrEmployee.NationalInsuranceAge != NationalInsuranceAge.AtLeast16AndUnder21 && age >= 16 && age < 21)
                {
                    var suggestedTable = Constants.Nic.DiscernNationalInsuranceTable((int)NationalInsuranceAge.AtLeast16AndUnder21, (int)PayslipOrEmployee.NationalInsuranceCircumstance, (int)PayslipOrEmployee.NationalInsuranceLocation).ToString();
                    MessageDialog messageDialog = new MessageDialog
                    {
                        Title = "BrightPay 2025/26",
                        Message = "According to " + employee.GetHisOrHer() + " date of birth (" + employee.DateOfBirth?.ToString("dd/MM/yyyy") + "), " + employee.FullName + " is between 16 and 21 years old" + (payslip != null ? string.Format(" in {0} {1}", payslip.Period.Type.Name.ToLower(), payslip.Period.Number) : null) + ", and so " + employee.GetHeOrShe() + " should be in National Insurance table " + suggestedTable + "."
                        ,
                        AdditionalInformation = "Please correct the selection (or if need be, cancel and correct the employee’s date of birth) before continuing.",
                        Owner = this
                    };

                    messageDialog.ShowDialog();

                    return;
                }

                var retirementDate = employee.RetirementDate;

                // From 21 the band is chosen by comparing the pay date with the retirement date
                // rather than by age in years.
                if (PayslipOrEmployee.NationalInsuranceAge != NationalInsuranceAge.AtLeast21AndUnderStatePensionAge && age >= 21 && finalPayDate < retirementDate)
                {
                    var suggestedTable = Constants.Nic.DiscernNationalInsuranceTable((int)NationalInsuranceAge.AtLeast21AndUnderStatePensionAge, (int)PayslipOrEmployee.NationalInsuranceCircumstance, (int)PayslipOrEmployee.NationalInsuranceLocation).ToString();
                    MessageDialog messageDialog = new MessageDialog
                    {
                        Title = "BrightPay 2025/26",
                        Message = "According to " + employee.GetHisOrHer() + " date of birth (" + employee.DateOfBirth?.ToString("dd/MM/yyyy") + "), " + employee.FullName + " is between 21 years old and State Pension age" + (payslip != null ? string.Format(" in {0} {1}", payslip.Period.Type.Name.ToLower(), payslip.Period.Number) : null) + ", and so " + employee.GetHeOrShe() + " should be in National Insurance table " + suggestedTable + "."
                        ,
                        AdditionalInformation = "Please correct the selection (or if need be, cancel and correct the employee’s date of birth) before continuing.",
                        Owner = this
                    };

                    messageDialog.ShowDialog();

                    return;
                }

                if (PayslipOrEmployee.NationalInsuranceAge != NationalInsuranceAge.AtLeastStatePensionAge && finalPayDate >= retirementDate)
                {
                    var suggestedTable = Constants.Nic.DiscernNationalInsuranceTable((int)NationalInsuranceAge.AtLeastStatePensionAge, (int)PayslipOrEmployee.NationalInsuranceCircumstance, (int)PayslipOrEmployee.NationalInsuranceLocation).ToString();
                    MessageDialog messageDialog = new MessageDialog
                    {
                        Title = "BrightPay 2025/26",
                        Message = "According to " + employee.GetHisOrHer() + " date of birth (" + employee.DateOfBirth?.ToString("dd/MM/yyyy") + "), " + employee.FullName + " is at or over State Pension age" + (payslip != null ? string.Format(" in {0} {1}", payslip.Period.Type.Name.ToLower(), payslip.Period.Number) : null) + ", and so " + employee.GetHeOrShe() + " should be in National Insurance table " + suggestedTable + "."
                        ,
                        AdditionalInformation = "Please correct the selection (or if need be, cancel and correct the employee’s date of birth) before continuing.",
                        Owner = this
                    };

                    messageDialog.ShowDialog();

                    return;
                }

                // This check and the next replace the circumstance with Normal while keeping the
                // chosen age band and location.
                if (age >= 25 && PayslipOrEmployee.NationalInsuranceCircumstance == NationalInsuranceCircumstance.UnderUelEarningsAndApprentice)
                {
                    var suggestedTable = Constants.Nic.DiscernNationalInsuranceTable((int)PayslipOrEmployee.NationalInsuranceAge, (int)NationalInsuranceCircumstance.Normal, (int)PayslipOrEmployee.NationalInsuranceLocation).ToString();
                    MessageDialog messageDialog = new MessageDialog
                    {
                        Title = "BrightPay 2025/26",
                        Message = "According to " + employee.GetHisOrHer() + " date of birth (" + employee.DateOfBirth?.ToString("dd/MM/yyyy") + "), " + employee.FullName + " is over 25 years old" + (payslip != null ? string.Format(" in {0} {1}", payslip.Period.Type.Name.ToLower(), payslip.Period.Number) : null) + ", and so " + employee.GetHeOrShe() + " should be in National Insurance table " + suggestedTable + "."
                        ,
                        AdditionalInformation = "Please correct the selection (or if need be, cancel and correct the employee’s date of birth) before continuing.",
                        Owner = this
                    };

                    messageDialog.ShowDialog();

                    return;
                }

                // The reduced-rate circumstance is allowed only for a date of birth on or before
                // the constant cutoff date.
                if (employee.DateOfBirth > Constants.Nic.ReduceRateFemaleMaxDateOfBirth && PayslipOrEmployee.NationalInsuranceCircumstance == NationalInsuranceCircumstance.ReducedRateMarriedWomanOrWidow)
                {
                    var suggestedTable = Constants.Nic.DiscernNationalInsuranceTable((int)PayslipOrEmployee.NationalInsuranceAge, (int)NationalInsuranceCircumstance.Normal, (int)PayslipOrEmployee.NationalInsuranceLocation).ToString();
                    MessageDialog messageDialog = new MessageDialog
                    {
                        Title = "BrightPay 2025/26",
                        Message = string.Format("{0}'s date of birth ({1}) is after {2:dd/MM/yyyy} and so {3} should be in National Insurance table {4}.", employee.FullName, employee.DateOfBirth?.ToString("dd/MM/yyyy"), Constants.Nic.ReduceRateFemaleMaxDateOfBirth, employee.GetHeOrShe(), suggestedTable)
                        ,
                        AdditionalInformation = "Please correct the selection (or if need be, cancel and correct the employee’s date of birth) before continuing.",
                        Owner = this
                    };

                    messageDialog.ShowDialog();

                    return;
                }
            }

            // Must be set before Close, since Close raises Window_Closing, which would otherwise
            // undo the edits.
            _isSave = true;
            DialogResult = true;
            Close();
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Closing this way leaves _isSave false, so Window_Closing reverts the entity.
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Runs at load and after every source update, so the enabled options follow the current
        /// age, circumstance and location on the entity.
        /// </summary>
        private void UpdateIsEnabled()
        {
            var enabledOptions = EmployeeUI.NationalInsuranceOptionsEnabled(PayslipOrEmployee);

            IsNotLiableOptionEnabled = enabledOptions["IsNotLiableOptionEnabled"];

            IsAnotherJobWithEarningsAtUelOptionEnabled = enabledOptions["IsAnotherJobWithEarningsAtUelOptionEnabled"];

            IsApprenticeUnder25OptionEnabled = enabledOptions["IsApprenticeUnder25OptionEnabled"];

            IsVeteranOptionEnabled = enabledOptions["IsVeteranOptionEnabled"];

            IsReducedRateFemaleOptionEnabled = enabledOptions["IsReducedRateFemaleOptionEnabled"];

            IsLocationOptionEnabled = enabledOptions["IsLocationOptionEnabled"];
        }

        private void Window_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            // Marked handled so the event goes no further once this window has dealt with it.
            args.Handled = true;

            UpdateIsEnabled();

            // Runs after the options are refreshed and re-derives the table from the values just
            // written, keeping the table in step with the three choices.
            PayslipOrEmployee.NationalInsuranceTable = PayslipOrEmployee.DiscernNationalInsuranceTable();
        }
    }
}
