/*
 * Starter section of the employee screen. It exposes the employee or payslip being edited and two
 * flags that show whether the starter may be in arrears. The flags are recomputed when the
 * DataContext becomes an Employee and whenever the start date picker writes a new value to its
 * source. The update sets at most one of the two flags.
 */
using System.Windows;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Support;
using Belvovan.UK.Workings;
using Belvovan.Windows.Validation;


namespace Belvovan.UK.BrightPay.UI.Employees
{
    /// <summary>
    /// Interaction logic for StarterControl.xaml
    /// </summary>
    public partial class StarterControl : Controls.UserControl
    {
        #region PayslipOrEmployee.

        public static readonly DependencyProperty PayslipOrEmployeeProperty =
            DependencyProperty.Register(nameof(PayslipOrEmployee), typeof(IPayslipOrEmployee),
            typeof(StarterControl));

        public IPayslipOrEmployee PayslipOrEmployee
        {
            get => (IPayslipOrEmployee)GetValue(PayslipOrEmployeeProperty);
            set => SetValue(PayslipOrEmployeeProperty, value);
        }

        #endregion

        #region IsPotentialStarterInArrears.

        public static readonly DependencyProperty IsPotentialStarterInArrearsProperty =
            DependencyProperty.Register(nameof(IsPotentialStarterInArrears), typeof(bool),
            typeof(StarterControl));

        public bool IsPotentialStarterInArrears
        {
            get => (bool)GetValue(IsPotentialStarterInArrearsProperty);
            set => SetValue(IsPotentialStarterInArrearsProperty, value);
        }

        #endregion

        #region IsPotentialMidYearStarterInArrears.

        public static readonly DependencyProperty IsPotentialMidYearStarterInArrearsProperty =
            DependencyProperty.Register(nameof(IsPotentialMidYearStarterInArrears),
            typeof(bool), typeof(StarterControl));

        public bool IsPotentialMidYearStarterInArrears
        {
            get => (bool)GetValue(IsPotentialMidYearStarterInArrearsProperty);
            set => SetValue(IsPotentialMidYearStarterInArrearsProperty, value);
        }

        #endregion

        #region Construction

        public StarterControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Helpers.

        /// <summary>
        /// Null when the DataContext is not an Employee, for example before one has been assigned.
        /// </summary>
        Employee Employee
        {
            get { return DataContext as Employee; }
        }

        #endregion

        #region Event handling.

        void UserControl_DataContextChanged(object sender,
                DependencyPropertyChangedEventArgs args)
        {
            // A DataContext that is not an Employee leaves both flags at their previous values.
            if (Employee == null)
                return;

            UpdateIsPotentialStarterInArrears();
        }

        /// <summary>
        /// Fires after the start date binding writes to its source, so the flags follow the newly
        /// entered date.
        /// </summary>
        void StartDatePicker_SourceUpdated(object sender,
                System.Windows.Data.DataTransferEventArgs args)
        {
            UpdateIsPotentialStarterInArrears();
        }

        #endregion

        /// <summary>
        /// Assigns focus to the starter's start date picker.
        /// </summary>
        public void FocusStartDatePicker()
        {
            _startDatePicker.ShowAndFocus();
        }

        internal void UpdateIsPotentialStarterInArrears()
        {
            IsPotentialStarterInArrears =
                EmployeeUI.IsPotentialStarterInArrears(Employee);

            // Checked only when the first flag is false. If both checks would pass, the first flag
            // becomes true and this one false, so this method never sets both.
            IsPotentialMidYearStarterInArrears = !IsPotentialStarterInArrears &&
                EmployeeUI.IsPotentialMidYearStarterInArrears(Employee);
        }
    }
}
