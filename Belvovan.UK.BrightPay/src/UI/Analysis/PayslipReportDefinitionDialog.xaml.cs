/*
 * Edits the PayslipReport held in the DataContext, filling in defaults for a new report or loading
 * a stored report's period, employee, column and ordering choices. The choices depend on each
 * other in a chain: the period type limits the period numbers, and the period range limits the
 * employees. Window_Loaded and the SourceUpdated handlers therefore refresh these lists in that
 * order. The ordering instructions are kept in a collection whose priorities are renumbered on
 * every change, and the check box handlers keep the dialog's two aggregate flags consistent with
 * the report's sum, average, minimum and maximum flags. The confirm button checks that results,
 * employees and columns have been chosen before it closes the dialog with a true result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Reporting;
using Belvovan.Windows;
using System.Windows.Input;
using System.Windows.Data;

namespace Belvovan.UK.BrightPay.UI.Analysis
{
    /// <summary>
    /// The dialog for defining payslip reports.
    /// </summary>
    public partial class PayslipReportDefinitionDialog : Controls.Window
    {

        /// <summary>
        /// Registered without metadata, so the bool properties start false and
        /// AvailablePeriodNumbers starts null until Window_Loaded sets them.
        /// </summary>
        public static readonly DependencyProperty IsNewReportProperty = DependencyProperty.Register("IsNewReport", typeof(bool), typeof(PayslipReportDefinitionDialog));
        public static readonly DependencyProperty AvailablePeriodNumbersProperty = DependencyProperty.Register("AvailablePeriodNumbers", typeof(List<int>), typeof(PayslipReportDefinitionDialog));
        /// <summary>
        /// These two flags belong to the dialog and are not stored on the report; each is true
        /// while any of the report's four matching aggregate flags is true.
        /// </summary>
        public static readonly DependencyProperty ShowAggregateResultsForEachPeriodProperty = DependencyProperty.Register("ShowAggregateResultsForEachPeriod", typeof(bool), typeof(PayslipReportDefinitionDialog));
        public static readonly DependencyProperty ShowAggregateResultsForAllPeriodsProperty = DependencyProperty.Register("ShowAggregateResultsForAllPeriods", typeof(bool), typeof(PayslipReportDefinitionDialog));

        public bool IsNewReport
        {
            get { return (bool)GetValue(IsNewReportProperty); }
            set { SetValue(IsNewReportProperty, value); }
        }

        public List<int> AvailablePeriodNumbers
        {
            get { return (List<int>)GetValue(AvailablePeriodNumbersProperty); }
            set { SetValue(AvailablePeriodNumbersProperty, value); }
        }

        public bool ShowAggregateResultsForEachPeriod
        {
            get { return (bool)GetValue(ShowAggregateResultsForEachPeriodProperty); }
            set { SetValue(ShowAggregateResultsForEachPeriodProperty, value); }
        }

        public bool ShowAggregateResultsForAllPeriods
        {
            get { return (bool)GetValue(ShowAggregateResultsForAllPeriodsProperty); }
            set { SetValue(ShowAggregateResultsForAllPeriodsProperty, value); }
        }

        /// <summary>
        /// The priorities are 1-based positions in this collection, maintained by the handler
        /// attached in the constructor.
        /// </summary>
        public ObservableCollection<OrderInstruction> OrderInstructions { get; private set; }

        /// <summary>
        /// The report is whatever the DataContext holds; all handlers read and write it directly,
        /// so edits take effect on the object as they are made.
        /// </summary>
        public PayslipReport Report
        {
            get { return (PayslipReport)DataContext; }
        }

        /// <summary>
        /// Initialises the report definition dialog.
        /// </summary>
        public PayslipReportDefinitionDialog()
        {
            OrderInstructions = new ObservableCollection<OrderInstruction>();
            // Every add, remove or move renumbers the whole list, so any priority passed to the
            // OrderInstruction constructor is overwritten; removing the first of three
            // instructions leaves priorities 1 and 2.
            OrderInstructions.CollectionChanged += (s, a) =>
            {
                for (int i = 0; i < OrderInstructions.Count; i++)
                {
                    OrderInstructions[i].Priority = i + 1;
                }
            };

            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // The handler is removed so the setup runs only once, even if Loaded is raised again.
            Loaded -= Window_Loaded;
            if (IsNewReport)
            {
                Title = "Create New Report";
            }
            else
            {
                // Bound one way to the report's Name, so the title follows renames made in the
                // dialog.
                SetBinding(TitleProperty, new Binding("Name") { Mode = BindingMode.OneWay });
            }

            // Only period types that have a period with closed payslips are offered, each once,
            // ordered by Id.
            PeriodTypeIdComboBox.ItemsSource = Entities.Periods
                .Where(e => e.NumberOfClosedPayslips > 0)
                .Select(e => e.Type)
                .Distinct()
                .OrderBy(e => e.Id);

            // The order matters: the period type must be set before the period numbers are listed,
            // and the range must be set before UpdateAvailableEmployees, which reads
            // FromPeriodNumber.Value and ToPeriodNumber.Value.
            if (IsNewReport || Report.PeriodTypeId == null)
            {
                Report.GuessPeriodType(null);
            }

            UpdateAvailablePeriodNumbers();

            if (IsNewReport || Report.ToPeriodNumber == null)
            {
                GuessPeriodNumbers();
            }

            UpdateAvailableEmployees();

            // A report with no employee associations starts with every listed employee selected.
            if (IsNewReport || Report.EmployeeAssociations.Any() == false)
            {
                EmployeesListBox.SelectAll();
            }
            else
            {

                foreach (var employee in Report.EmployeeAssociations.Select(e => e.Employee))
                {
                    EmployeesListBox.SelectedItems.Add(employee);
                }

            }

            // The handler is detached while the stored columns are selected one by one, so the
            // pruning handler does not run on each step.
            ColumnsListBox.SelectionChanged -= ColumnsListBox_SelectionChanged;
            ColumnsListBox.SelectedItems.Clear();
            foreach (var column in Report.ColumnAssociations.Select(e => e.Column))
            {
                ColumnsListBox.SelectedItems.Add(column);
            }
            ColumnsListBox.SelectionChanged += ColumnsListBox_SelectionChanged;

            // Only associations with a priority become instructions, in stored priority order, and
            // a null IsReverseResultsOrder means ascending. Stored priorities such as 2, 5, 9 are
            // renumbered to 1, 2, 3 as they are added.
            foreach (var instruction in Report.ColumnAssociations
                .Where(e => e.ResultsOrderPriority != null)
                .OrderBy(e => e.ResultsOrderPriority)
                .Select(e => new OrderInstruction(e.Column, e.IsReverseResultsOrder == true ? OrderDirection.Descending : OrderDirection.Ascending, e.ResultsOrderPriority.Value)))
            {
                OrderInstructions.Add(instruction);
            }

            ShowAggregateResultsForEachPeriod =
                Report.ShowSumResultsForEachPeriod == true ||
                Report.ShowAverageResultsForEachPeriod == true ||
                Report.ShowMinimumResultsForEachPeriod == true ||
                Report.ShowMaximumResultsForEachPeriod == true;

            ShowAggregateResultsForAllPeriods =
                Report.ShowSumResultsForAllPeriods == true ||
                Report.ShowAverageResultsForAllPeriods == true ||
                Report.ShowMinimumResultsForAllPeriods == true ||
                Report.ShowMaximumResultsForAllPeriods == true;
        }

        private void PeriodTypeIdComboBox_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            // Marking the event handled stops the SourceUpdated event from travelling further up
            // the tree.
            args.Handled = true;
            // Changing the period type resets the range to the full span of the new type and
            // reselects every available employee.
            UpdateAvailablePeriodNumbers();
            GuessPeriodNumbers();
            UpdateAvailableEmployees();

            EmployeesListBox.SelectAll();
        }

        private void UpdateAvailablePeriodNumbers()
        {
            // Lists the numbers of periods of the report's type that have closed payslips, in
            // ascending order.
            AvailablePeriodNumbers = Entities.Periods
                .Where(e => e.PeriodTypeId == Report.PeriodTypeId && e.NumberOfClosedPayslips > 0)
                .OrderBy(e => e.Number)
                .Select(e => e.Number)
                .ToList();
        }

        private void GuessPeriodNumbers()
        {
            // Selects the full available range, for example 1 to 12 for the list [1..12]; First
            // and Last throw on an empty list.
            Report.FromPeriodNumber = AvailablePeriodNumbers.First();
            Report.ToPeriodNumber = AvailablePeriodNumbers.Last();
        }

        private void PeriodNumberComboBox_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            args.Handled = true;

            // Taken before UpdateAvailableEmployees replaces the list, so the earlier choice can
            // be restored onto the new one.
            var selectedEmployees = EmployeesListBox.SelectedItems.Cast<Employee>().ToList();

            UpdateAvailableEmployees();

            if (selectedEmployees.Count == 0)
            {

                // If nothing is selected, select everything

                EmployeesListBox.SelectAll();
            }
            else
            {

                // Else select anything that was already selected (and is
                // still available)

                foreach (var employee in selectedEmployees.Where(e => EmployeesListBox.Items.Contains(e)))
                {
                    EmployeesListBox.SelectedItems.Add(employee);
                }

            }

        }

        private void UpdateAvailableEmployees()
        {
            // Finds employees with a closed payslip in any period of the type within the inclusive
            // range, for example From 3 and To 5 covers periods 3, 4 and 5. The results are
            // ordered by Name, then Surname.
            var availableEmployeeIds = Entities.Periods
                .Where(e => e.PeriodTypeId == Report.PeriodTypeId && e.Number >= Report.FromPeriodNumber.Value && e.Number <= Report.ToPeriodNumber.Value)
                .SelectMany(e => e.Payslips.Where(f => !f.IsOpen))
                .Select(e => e.EmployeeId)
                .Distinct();
            EmployeesListBox.ItemsSource = Entities.Employees
                .Where(e => availableEmployeeIds.Contains(e.Id))
                .OrderBy(e => e.Name)
                .ThenBy(e => e.Surname)
                .ToList();
        }

        private void SelectAllEmployeesButton_Click(object sender, RoutedEventArgs args)
        {
            EmployeesListBox.SelectAll();
        }

        private void UnselectAllEmployeesButton_Click(object sender, RoutedEventArgs args)
        {
            EmployeesListBox.UnselectAll();
        }

        private void SelectAllColumnsButton_Click(object sender, RoutedEventArgs args)
        {
            ColumnsListBox.SelectAll();
        }

        private void UnselectAllColumnsButton_Click(object sender, RoutedEventArgs args)
        {
            ColumnsListBox.UnselectAll();
        }

        private void ColumnsListBox_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {

            // If a column is no longer selected then remove any result
            // ordering instructions that depend on that column

            foreach (var instruction in OrderInstructions.Where(e => !ColumnsListBox.SelectedItems.Cast<PayslipReportColumn>().Contains(e.Column)).ToList())
            {
                OrderInstructions.Remove(instruction);
            }

        }

        private void AddOrderInstructionButton_Click(object sender, RoutedEventArgs args)
        {
            // Picks the first selected column that has no instruction yet; First throws if every
            // selected column already has one. New instructions start ascending, at the end of the
            // list.
            OrderInstructions.Add(new OrderInstruction(ColumnsListBox.SelectedItems.Cast<PayslipReportColumn>().First(e => !OrderInstructions.Select(i => i.Column).Contains(e)), OrderDirection.Ascending, OrderInstructions.Count)); // Priority value is set automatically
        }

        private void RemoveOrderInstructionButton_Click(object sender, RoutedEventArgs args)
        {
            // Relies on the clicked button's DataContext being the OrderInstruction of its row.
            OrderInstructions.Remove((OrderInstruction)((Button)sender).DataContext);
        }

        private void CheckBox_SourceUpdated1(object sender, DataTransferEventArgs args)
        {
            args.Handled = true;

            // If 'show individual results' has been unselected then unselect 
            // all dependent 'show aggregate' options

            if (Report.ShowIndividualResultsForEachPeriod == false)
            {
                // The chained assignment sets the four report flags and the dialog's aggregate
                // flag to false.
                ShowAggregateResultsForEachPeriod =
                    Report.ShowSumResultsForEachPeriod =
                    Report.ShowAverageResultsForEachPeriod =
                    Report.ShowMinimumResultsForEachPeriod =
                    Report.ShowMaximumResultsForEachPeriod = false;
            }

        }

        private void CheckBox_SourceUpdated2(object sender, DataTransferEventArgs args)
        {
            args.Handled = true;

            // Also select 'show individual results' for each period; if the
            // aggregate check box has been selected then select 'show sum',
            // else unselect all aggregate options for each period

            Report.ShowIndividualResultsForEachPeriod = true;
            // SourceUpdated is raised after the bound value is written, so this flag already holds
            // the check box's new state.
            if (ShowAggregateResultsForEachPeriod)
            {
                Report.ShowSumResultsForEachPeriod = true;
            }
            else
            {
                Report.ShowSumResultsForEachPeriod =
                    Report.ShowAverageResultsForEachPeriod =
                    Report.ShowMinimumResultsForEachPeriod =
                    Report.ShowMaximumResultsForEachPeriod = false;
            }

        }

        private void CheckBox_SourceUpdated3(object sender, DataTransferEventArgs args)
        {
            args.Handled = true;

            // Also select 'show individual results' for each period and
            // show the aggregate options only while any of them is selected

            Report.ShowIndividualResultsForEachPeriod = true;
            // For example, unticking Sum while Average is still ticked keeps the flag true.
            ShowAggregateResultsForEachPeriod =
                Report.ShowSumResultsForEachPeriod == true ||
                Report.ShowAverageResultsForEachPeriod == true ||
                Report.ShowMinimumResultsForEachPeriod == true ||
                Report.ShowMaximumResultsForEachPeriod == true;
        }

        private void CheckBox_SourceUpdated4(object sender, DataTransferEventArgs args)
        {
            args.Handled = true;

            // If the aggregate check box for all periods has been selected
            // then select 'show sum', else unselect all dependent options

            if (ShowAggregateResultsForAllPeriods)
            {
                // Sum is ticked as the default choice, so turning on aggregates always selects at
                // least one of them.
                Report.ShowSumResultsForAllPeriods = true;
            }
            else
            {
                Report.ShowSumResultsForAllPeriods =
                    Report.ShowAverageResultsForAllPeriods =
                    Report.ShowMinimumResultsForAllPeriods =
                    Report.ShowMaximumResultsForAllPeriods = false;
            }
        }

        private void CheckBox_SourceUpdated5(object sender, DataTransferEventArgs args)
        {
            args.Handled = true;

            // Show the aggregate options for all periods only while any
            // of them is selected

            ShowAggregateResultsForAllPeriods =
                Report.ShowSumResultsForAllPeriods == true ||
                Report.ShowAverageResultsForAllPeriods == true ||
                Report.ShowMinimumResultsForAllPeriods == true ||
                Report.ShowMaximumResultsForAllPeriods == true;
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // A false DialogResult makes ShowDialog return false to the caller.
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// The checks run in order; the first one that fails shows its message and returns, leaving
        /// the dialog open. A SelectedIndex of -1 means nothing is selected in that list.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs args)
        {

            // At least a single set of results must be selected

            if (Report.ShowIndividualResultsForEachPeriod == false &&
                ShowAggregateResultsForEachPeriod == false &&
                ShowAggregateResultsForAllPeriods == false)
            {
                new MessageDialog
                {
                    Owner = this,
                    Title = "BrightPay 2012/13",
                    Message = "Please select at least one set of results to show."
                }.ShowDialog();
                return;
            }

            if (EmployeesListBox.SelectedIndex == -1)
            {
                new MessageDialog
                {
                    Owner = this,
                    Title = "BrightPay 2012/13",
                    Message = "Please select at least one employee."
                }.ShowDialog();
                return;
            }

            if (ColumnsListBox.SelectedIndex == -1)
            {
                new MessageDialog
                {
                    Owner = this,
                    Title = "BrightPay 2012/13",
                    Message = "Please select at least one column."
                }.ShowDialog();
                return;
            }

            // The report has already been edited in place, so a true result only tells the caller
            // the definition passed these checks.
            DialogResult = true;
            Close();
        }

    }

}
