/*
 * Edits a payslip report definition held as the window's DataContext: its period type and range,
 * which employees it covers and which columns it shows in what order. The constructor fills the
 * period type, period, employee and column collections from the Entities context before loading
 * the XAML, guessing a period type and range where none is set. Visible employees come from a
 * filter that intersects two id lists, one rebuilt from the selected period range and one from
 * manual edits, where a null list means no restriction. Columns are reordered by drag and drop,
 * and a timer scrolls the enclosing ScrollViewer while the pointer sits near its top or bottom
 * edge. Running the report writes the filtered employees and the current column order back to the
 * report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Controls;
using Belvovan.Utilities;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Belvovan.Windows;
using System.Timers;

namespace Belvovan.IE.BrightPay.UI.Analysis
{
    /// <summary>
    /// Interaction logic for PayslipReportDefinitionDialog.xaml
    /// </summary>
    public partial class PayslipReportDefinitionDialog : Controls.Window
    {
        /// <summary>
        /// Set once in the constructor from whether any listed employee has payslips with
        /// departments, so XAML bindings can react to it.
        /// </summary>
        public static readonly DependencyProperty IsDepartmentsApplicableProperty = DependencyProperty.Register("IsDepartmentsApplicable", typeof(bool), typeof(PayslipReportDefinitionDialog), null);

        public bool IsDepartmentsApplicable
        {
            get { return (bool)GetValue(IsDepartmentsApplicableProperty); }
            set { SetValue(IsDepartmentsApplicableProperty, value); }
        }

        /// <summary>
        /// Typed as Object because it mixes Period type entities with the three RevenuePeriodType
        /// entries added in the constructor.
        /// </summary>
        public ObservableCollection<Object> PeriodTypes { get; private set; }
        /// <summary>
        /// Holds Period items for a pay frequency, or RevenueWeek, RevenueMonth or RevenueYear
        /// entries when a revenue period type is chosen.
        /// </summary>
        public ObservableCollection<Object> Periods { get; private set; }

        /// <summary>
        /// Source is always the ObservableCollection created in the constructor; many handlers cast
        /// it back to that type, so replacing it would break them.
        /// </summary>
        public CollectionViewSource EmployeesViewSource { get; private set; }
        public CollectionViewSource ColumnsViewSource { get; private set; }

        #region Drag & Drop

        /// <summary>
        /// Height in pixels of the band at the top and bottom of the scroll viewer where a drag
        /// starts auto-scrolling; ScrollAmount is the step per timer tick, so 8 px every 50 ms is
        /// about 160 px per second.
        /// </summary>
        private const int ScrollTolerance = 10;
        private const int ScrollAmount = 8;
        /// <summary>
        /// Key under which the dragged item is stored; DragEnter and Drop ignore data lacking this
        /// format.
        /// </summary>
        private const string _dragDataObjectFormat = "R0$$wuzere";
        /// <summary>
        /// Ids of employees with closed payslips in the selected range, rebuilt by
        /// UpdateEmployeesView; null until first computed, which the filter treats as no
        /// restriction.
        /// </summary>
        private List<long> _employeeIdsByPeriod;
        /// <summary>
        /// Ids kept by manual editing; null means every employee is allowed, while an empty list
        /// hides them all.
        /// </summary>
        private List<long> _employeeIdsByManualSelection;

        private Point _mouseDownPoint;
        private Boolean _isDragging = false;
        private FrameworkElement _originalDragSource = null;
        private ScrollViewer _dragScrollViewer = null;
        /// <summary>
        /// Elapsed is raised off the UI thread, which is why Timer_Elapsed marshals its work
        /// through the Dispatcher.
        /// </summary>
        private readonly System.Timers.Timer _timer = new System.Timers.Timer(50);
        /// <summary>
        /// True scrolls up, false scrolls down, null stops scrolling; written by
        /// ScrollViewer_DragOver and read on each timer tick.
        /// </summary>
        private bool? _scrollDirection = null;

        /// <summary>
        /// Records where the press happened and on which element, then listens for movement so a
        /// drag can only begin after a press inside the panel.
        /// </summary>
        private void StackPanel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs args)
        {
            var stackPanel = (StackPanel)sender;

            // Measured relative to the window root so it can be compared with the position taken
            // in StackPanel_PreviewMouseMove.
            _mouseDownPoint = args.GetPosition(null);
            _originalDragSource = args.OriginalSource as FrameworkElement;

            stackPanel.PreviewMouseMove += StackPanel_PreviewMouseMove;
        }

        /// <summary>
        /// Leaving the panel without a drag in progress undoes the wiring from the press; during a
        /// drag it returns, since the drag code cleans up after DoDragDrop returns.
        /// </summary>
        private void StackPanel_MouseLeave(object sender, MouseEventArgs args)
        {
            if (_isDragging)
                return;

            var stackPanel = (StackPanel)sender;

            // Unwire event handlers except PreviewMouseLeftButtonDown
            stackPanel.PreviewMouseMove -= StackPanel_PreviewMouseMove;
            stackPanel.Drop -= StackPanel_Drop;
            stackPanel.DragEnter -= StackPanel_DragEnter;

            _timer.Stop();
            _timer.Elapsed -= Timer_Elapsed;
        }

        /// <summary>
        /// Starts a drag only when the left button is held and the pointer has moved beyond the
        /// system minimum drag distance on either axis.
        /// </summary>
        private void StackPanel_PreviewMouseMove(object sender, MouseEventArgs args)
        {
            if (_isDragging)
                return;

            var currentMousePoint = args.GetPosition(null);
            var diff = _mouseDownPoint - currentMousePoint;

            if (args.LeftButton == MouseButtonState.Pressed)
            {
                if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance
                 || Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    var stackPanel = (StackPanel)sender;

                    // Unwire this event handler
                    stackPanel.PreviewMouseMove -= StackPanel_PreviewMouseMove;

                    // Auto-scrolling is set up only if the viewer has content to scroll; otherwise
                    // the field is cleared so the later cleanup skips the DragOver unsubscribe.
                    _dragScrollViewer = stackPanel.FindAncestor<ScrollViewer>();

                    if (_dragScrollViewer.ScrollableHeight > 0)
                    {
                        // Removing before adding keeps the handler from being attached twice if an
                        // earlier drag left it wired.
                        _dragScrollViewer.DragOver -= ScrollViewer_DragOver;
                        _dragScrollViewer.DragOver += ScrollViewer_DragOver;

                        _timer.Elapsed += Timer_Elapsed;
                        _timer.Start();
                    }
                    else
                        _dragScrollViewer = null;

                    stackPanel.DragEnter += StackPanel_DragEnter;
                    stackPanel.Drop += StackPanel_Drop;

                    // Must be set before DoDragDrop because the DragEnter, Drop and DragOver
                    // handlers return early unless it is true.
                    _isDragging = true;

                    // The payload is the DataContext of the pressed element; Drop only acts when
                    // this is a PayslipReportColumnAssociation.
                    var draggedData = _originalDragSource.DataContext;

                    var dataObject = new DataObject(_dragDataObjectFormat, draggedData);

                    // DoDragDrop blocks until the drop completes or is cancelled, so the lines
                    // after it run as cleanup once the drag is over.
                    DragDrop.DoDragDrop(stackPanel, dataObject, DragDropEffects.Move);

                    _isDragging = false;

                    // Unwire rest of the event handlers
                    stackPanel.Drop -= StackPanel_Drop;
                    stackPanel.DragEnter -= StackPanel_DragEnter;

                    _timer.Stop();
                    _timer.Elapsed -= Timer_Elapsed;

                    if (_dragScrollViewer != null)
                        _dragScrollViewer.DragOver -= ScrollViewer_DragOver;
                }
            }
        }

        /// <summary>
        /// Chooses the scroll direction from the pointer's height within the viewer; for a 300 px
        /// tall viewer, Y below 10 scrolls up, Y of 290 or more scrolls down, anything between
        /// stops.
        /// </summary>
        private void ScrollViewer_DragOver(object sender, DragEventArgs args)
        {
            if (!_isDragging)
                return;

            Point currentPosition = args.GetPosition(_dragScrollViewer);

            if (currentPosition.Y < ScrollTolerance)
                _scrollDirection = true;
            else if (currentPosition.Y >= _dragScrollViewer.ActualHeight - ScrollTolerance)
                _scrollDirection = false;
            else
                _scrollDirection = null;
        }

        /// <summary>
        /// Each tick moves the viewer by ScrollAmount in the current direction, staying within 0
        /// and ExtentHeight minus ViewportHeight, the largest offset.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs args)
        {
            Dispatcher.BeginInvoke(new Action(
                () =>
                {
                    if (!_scrollDirection.HasValue)
                        return;
                    else if (_scrollDirection.Value)
                    {
                        if (_dragScrollViewer.VerticalOffset > 0)
                            _dragScrollViewer.ScrollToVerticalOffset(_dragScrollViewer.VerticalOffset - ScrollAmount);
                    }
                    else
                    {
                        if (_dragScrollViewer.VerticalOffset < _dragScrollViewer.ExtentHeight - _dragScrollViewer.ViewportHeight)
                            _dragScrollViewer.ScrollToVerticalOffset(_dragScrollViewer.VerticalOffset + ScrollAmount);
                    }
                }
            ));
        }

        /// <summary>
        /// Shows no drop effect when the data lacks the private format or the panel is itself the
        /// event source.
        /// </summary>
        private void StackPanel_DragEnter(object sender, DragEventArgs args)
        {
            if (!_isDragging)
                return;

            if (!args.Data.GetDataPresent(_dragDataObjectFormat) || sender == args.Source)
                args.Effects = DragDropEffects.None;
        }

        /// <summary>
        /// Moves the dragged column association to the position of the column it is dropped on,
        /// within the shared columns collection.
        /// </summary>
        private void StackPanel_Drop(object sender, DragEventArgs args)
        {
            if (!_isDragging)
                return;

            if (!args.Data.GetDataPresent(_dragDataObjectFormat))
                return;

            var source = args.Data.GetData(_dragDataObjectFormat) as PayslipReportColumnAssociation;
            var target = ((FrameworkElement)args.OriginalSource).DataContext as PayslipReportColumnAssociation;

            if (source == null || target == null || source == target)
                return;

            var items = (ObservableCollection<PayslipReportColumnAssociation>)ColumnsViewSource.Source;
            int sourceIndex = items.IndexOf(source);
            int targetIndex = items.IndexOf(target);

            // Whether the drop lands before or after the target depends on which half of the
            // target's Grid the pointer is in. With A,B,C,D, dropping D on B's lower half gives
            // index 2 and order A,B,D,C; dropping A on C's upper half gives index 1 and order
            // B,A,C,D.
            var targetGrid = ((DependencyObject)args.OriginalSource).FindAncestor<Grid>();
            if (targetIndex < sourceIndex)
            {
                Point p = args.GetPosition(targetGrid);
                if (p.Y > targetGrid.ActualHeight / 2)
                    targetIndex++;
            }
            else if (targetIndex > sourceIndex)
            {
                if (args.GetPosition(targetGrid).Y <= targetGrid.ActualHeight / 2)
                    targetIndex--;
            }

            // The adjustment can land back on the source, as when an item is dropped on the lower
            // half of the item just above it, so nothing moves.
            if (sourceIndex == targetIndex)
                return;

            items.Move(sourceIndex, targetIndex);
        }

        #endregion

        /// <summary>
        /// All period, range and employee logic reads and writes the report through this cast of
        /// the DataContext.
        /// </summary>
        private PayslipReport Report
        {
            get { return (PayslipReport)DataContext; }
        }

        public Entities Entities { get; set; }

        /// <summary>
        /// Order matters here: the collections exist before InitializeComponent so bindings find
        /// them, the period type is settled before PopulatePeriods, and the periods exist before
        /// GuessPeriodNumbers picks the last one.
        /// </summary>
        public PayslipReportDefinitionDialog(Entities entities, PayslipReport report, bool isNewReport, PeriodType suggestedPeriodType = null)
        {
            this.Entities = entities;
            this.DataContext = report;
            this.PeriodTypes = new ObservableCollection<Object>();
            this.Periods = new ObservableCollection<Object>();
            this.EmployeesViewSource = new CollectionViewSource
            {
                Source = new ObservableCollection<Employee>()
            };
            this.ColumnsViewSource = new CollectionViewSource
            {
                Source = new ObservableCollection<PayslipReportColumnAssociation>()
            };

            Title = (isNewReport ? "Create New Report" : "Edit Report");

            // Initial period types
            foreach (var periodType in Entities.Periods.AsEnumerable().Where(e => e.NumberOfClosedPayslips > 0).Select(e => e.Type).Distinct().OrderBy(e => e.Id))
                PeriodTypes.Add(periodType);
            // Revenue period types are always offered after the pay-frequency types that have
            // closed payslips, ordered by id.
            PeriodTypes.Add(new RevenuePeriodType { Id = RevenuePeriodTypeId.Week, Name = "Tax week" });
            PeriodTypes.Add(new RevenuePeriodType { Id = RevenuePeriodTypeId.Month, Name = "Tax month" });
            PeriodTypes.Add(new RevenuePeriodType { Id = RevenuePeriodTypeId.Year, Name = "Tax year" });

            // The converter's list is static, so it is cleared again when the dialog closes.
            PayslipReportPeriodTypeConverter.PeriodTypes = PeriodTypes.ToList();

            // A new report, or one with neither id set, gets a guessed period type, preferring the
            // caller's suggestion over the report's own PeriodType.
            if (isNewReport || (!report.PeriodTypeId.HasValue && !report.RevenuePeriodTypeId.HasValue))
                report.GuessPeriodType(suggestedPeriodType ?? report.PeriodType);

            // Initial periods
            PopulatePeriods();

            // Initial from/to period numbers
            if (isNewReport || !Report.ToPeriodNumber.HasValue)
                GuessPeriodNumbers();

            // All employees
            foreach (var employee in Entities.Employees.Where(e => e.HasClosedPayslips))
                ((ObservableCollection<Employee>)EmployeesViewSource.Source).Add(employee);
            // When an existing report already has employees, its manual selection is restored from
            // cached ids if any, otherwise from its associated employees that still have closed
            // payslips.
            if (!isNewReport && Report.EmployeeAssociations.Any())
            {
                _employeeIdsByManualSelection = (Report.CachedEmployeeIds != null && Report.CachedEmployeeIds.Any()
                    ? Report.CachedEmployeeIds.ToList()
                    : Report.EmployeeAssociations.Select(e => e.Employee).Where(e => e.HasClosedPayslips).Select(e => e.Id).ToList()
                );
            }

            // Ordering and the filter are attached before UpdateEmployeesView refreshes the view
            // for the first time.
            App.ApplyEmployeeOrderingMethod(EmployeesViewSource);
            EmployeesViewSource.Filter += new FilterEventHandler(EmployeesViewSource_Filter);
            UpdateEmployeesView();

            // True when at least one employee listed here has payslips with departments.
            this.IsDepartmentsApplicable = ((ObservableCollection<Employee>)EmployeesViewSource.Source).Any(e => e.HasPayslipsWithDepartments());

            // Initial columns
            foreach (var columnAssociation in Report.ColumnAssociations.OrderBy(e => e.Order))
                ((ObservableCollection<PayslipReportColumnAssociation>)ColumnsViewSource.Source).Add(columnAssociation);

            // InitializeComponent runs under a lock shared through Windows.Locks, so loading this
            // window's XAML is serialized with other code taking the same lock.
            lock (Windows.Locks.LoadComponentLock)
            {
                InitializeComponent();
            }
        }

        /// <summary>
        /// Clears the static converter list and the collections and drops the Entities reference
        /// once the window has closed.
        /// </summary>
        private void PayslipReportDefinitionDialog_Closed(object sender, EventArgs args)
        {
            PayslipReportPeriodTypeConverter.PeriodTypes = null;

            PeriodTypes.Clear();
            Periods.Clear();
            ((ObservableCollection<Employee>)EmployeesViewSource.Source).Clear();
            ((ObservableCollection<PayslipReportColumnAssociation>)ColumnsViewSource.Source).Clear();

            this.Entities = null;
        }

        /// <summary>
        /// Pay-frequency periods are those with closed payslips, ordered by number; revenue weeks
        /// or months are the distinct tax numbers on closed payslips, each mapped through First,
        /// which throws if no entry matches; the year type lists only the first revenue year.
        /// </summary>
        private void PopulatePeriods()
        {
            Periods.Clear();

            if (Report.PeriodTypeId.HasValue)
            {
                foreach (var period in Entities.Periods.AsEnumerable().Where(e => e.PeriodTypeId == Report.PeriodTypeId.Value && e.NumberOfClosedPayslips > 0).OrderBy(e => e.Number))
                    Periods.Add(period);
            }
            else if (Report.RevenuePeriodTypeId.HasValue)
            {
                if (Report.RevenuePeriodTypeId == RevenuePeriodTypeId.Week)
                {
                    foreach (var revenueWeekNumber in Entities.Payslips.Where(e => !e.IsOpen).Select(e => e.TaxWeekNumber).Distinct().OrderBy(e => e))
                        Periods.Add(Entities.RevenueWeeks.First(e => e.Number == revenueWeekNumber));
                }
                else if (Report.RevenuePeriodTypeId == RevenuePeriodTypeId.Month)
                {
                    foreach (var revenueMonthNumber in Entities.Payslips.Where(e => !e.IsOpen).Select(e => e.TaxMonthNumber).Distinct().OrderBy(e => e))
                        Periods.Add(Entities.RevenueMonths.First(e => e.Number == revenueMonthNumber));
                }
                else if (Report.RevenuePeriodTypeId == RevenuePeriodTypeId.Year)
                    Periods.Add(Entities.RevenueYears[0]);
            }
        }

        /// <summary>
        /// Sets both ends of the range to the last listed period, so the default is the single most
        /// recent period; Last throws if Periods is empty.
        /// </summary>
        private void GuessPeriodNumbers()
        {
            if (Report.PeriodTypeId.HasValue)
            {
                Report.FromPeriodNumber = Periods.OfType<Period>().Last().Number;
                Report.ToPeriodNumber = Periods.OfType<Period>().Last().Number;
            }
            else if (Report.RevenuePeriodTypeId.HasValue)
            {
                Report.FromPeriodNumber = Periods.OfType<RevenuePeriod>().Last().Number;
                Report.ToPeriodNumber = Periods.OfType<RevenuePeriod>().Last().Number;
            }
        }

        /// <summary>
        /// Bounds are inclusive, so weeks 3 to 5 match payslips with TaxWeekNumber 3, 4 or 5; the
        /// year type ignores the bounds and takes every closed payslip. When neither id is set the
        /// previous list is kept.
        /// </summary>
        private void UpdateEmployeesView()
        {
            if (Report.PeriodTypeId.HasValue)
            {
                _employeeIdsByPeriod = Entities.Periods.Where(e => e.PeriodTypeId == Report.PeriodTypeId && e.Number >= Report.FromPeriodNumber && e.Number <= Report.ToPeriodNumber)
                    .SelectMany(e => e.Payslips.Where(f => !f.IsOpen).Select(f => f.Employee.Id)).Distinct().ToList();
            }
            else if (Report.RevenuePeriodTypeId.HasValue)
            {
                if (Report.RevenuePeriodTypeId == RevenuePeriodTypeId.Week)
                    _employeeIdsByPeriod = Entities.Payslips.Where(e => !e.IsOpen && e.TaxWeekNumber >= Report.FromPeriodNumber && e.TaxWeekNumber <= Report.ToPeriodNumber).Select(e => e.Employee.Id).Distinct().ToList();
                else if (Report.RevenuePeriodTypeId == RevenuePeriodTypeId.Month)
                    _employeeIdsByPeriod = Entities.Payslips.Where(e => !e.IsOpen && e.TaxMonthNumber >= Report.FromPeriodNumber && e.TaxMonthNumber <= Report.ToPeriodNumber).Select(e => e.Employee.Id).Distinct().ToList();
                else if (Report.RevenuePeriodTypeId == RevenuePeriodTypeId.Year)
                    _employeeIdsByPeriod = Entities.Payslips.Where(e => !e.IsOpen).Select(e => e.Employee.Id).Distinct().ToList();
            }

            EmployeesViewSource.View.Refresh();
        }

        /// <summary>
        /// An employee is shown only if it passes both id lists, each skipped while null.
        /// </summary>
        private void EmployeesViewSource_Filter(object sender, FilterEventArgs args)
        {
            var employee = args.Item as Employee;

            args.Accepted = employee != null && (
                        (_employeeIdsByPeriod == null || _employeeIdsByPeriod.Contains(employee.Id)) &&
                        (_employeeIdsByManualSelection == null || _employeeIdsByManualSelection.Contains(employee.Id))
            );
        }

        /// <summary>
        /// Handled stops the event from bubbling; a new period type rebuilds the periods, resets
        /// the range to the latest period and drops any manual selection before recomputing the
        /// employees.
        /// </summary>
        private void PeriodTypeComboBox_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            args.Handled = true;
            PopulatePeriods();
            GuessPeriodNumbers();
            _employeeIdsByManualSelection = null;
            UpdateEmployeesView();
        }

        /// <summary>
        /// Only the period-based list changes; the manual selection survives a range change.
        /// </summary>
        private void PeriodNumberComboBox_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            args.Handled = true;
            UpdateEmployeesView();
        }
        
        /// <summary>
        /// Opens the aggregates dialog modally for the current report.
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs args)
        {
            new SelectAggregatesDialog(Report) { Owner = this }.ShowDialog();
        }
        
        /// <summary>
        /// The first manual removal seeds the manual list with every employee's id, so removing one
        /// hides only that one; a column is removed from the list and deleted from the context at
        /// once.
        /// </summary>
        private void RemoveButton_Click(object sender, RoutedEventArgs args)
        {
            var item = ((FrameworkElement)sender).DataContext;
            
            if (item == null)
                return;
            
            if (item is Employee)
            {
                if (_employeeIdsByManualSelection == null)
                    _employeeIdsByManualSelection = ((ObservableCollection<Employee>)EmployeesViewSource.Source).Select(e => e.Id).ToList();
                
                _employeeIdsByManualSelection.Remove(((Employee)item).Id);
                
                EmployeesViewSource.View.Refresh();
            }
            else if (item is PayslipReportColumnAssociation)
            {
                var columnAssociation = item as PayslipReportColumnAssociation;
                
                ((ObservableCollection<PayslipReportColumnAssociation>)ColumnsViewSource.Source).Remove(columnAssociation);
                Entities.DeleteObject(columnAssociation);
            }
        }

        /// <summary>
        /// Replaces the manual selection with just the clicked employee, who stays hidden if the
        /// period range excludes them.
        /// </summary>
        private void RemoveAllExceptThisButton_Click(object sender, RoutedEventArgs args)
        {
            var item = ((FrameworkElement)sender).DataContext;

            if (item == null)
                return;

            if (item is Employee)
            {
                _employeeIdsByManualSelection = new List<long> { ((Employee)item).Id };

                EmployeesViewSource.View.Refresh();
            }
        }

        /// <summary>
        /// Each employee is offered as checked when the manual list is null or contains it;
        /// cancelling leaves the selection unchanged.
        /// </summary>
        private void EditReportEmployees_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var dialog = new SelectEmployeesDialog(((ObservableCollection<Employee>)EmployeesViewSource.Source).Select(e => new Selectable<Employee>(e, (_employeeIdsByManualSelection == null || _employeeIdsByManualSelection.Contains(e.Id))))) { Owner = this };
            
            if(!dialog.ShowDialog().GetValueOrDefault())
                return;
            
            _employeeIdsByManualSelection = dialog.GetSelectedEmployees().Select(e => e.Id).ToList();
            
            EmployeesViewSource.View.Refresh();
        }
        
        /// <summary>
        /// Clears any ordering on the column; priority null marks it as unsorted.
        /// </summary>
        private void OrderNoneMenuItem_Click(object sender, RoutedEventArgs args)
        {
            var columnAssociation = (PayslipReportColumnAssociation)((FrameworkElement)sender).DataContext;
            
            columnAssociation.ResultsOrderPriority = null;
            columnAssociation.IsReverseResultsOrder = false;
        }
        
        /// <summary>
        /// Ascending and descending both use priority 1 and differ only in IsReverseResultsOrder.
        /// </summary>
        private void OrderAscendingMenuItem_Click(object sender, RoutedEventArgs args)
        {
            var columnAssociation = (PayslipReportColumnAssociation)((FrameworkElement)sender).DataContext;
            
            columnAssociation.ResultsOrderPriority = 1;
            columnAssociation.IsReverseResultsOrder = false;
        }
        
        private void OrderDescendingMenuItem_Click(object sender, RoutedEventArgs args)
        {
            var columnAssociation = (PayslipReportColumnAssociation)((FrameworkElement)sender).DataContext;
            
            columnAssociation.ResultsOrderPriority = 1;
            columnAssociation.IsReverseResultsOrder = true;
        }

        /// <summary>
        /// Offers stored columns plus ones added to the context but not yet saved, merged by Union
        /// and sorted by id.
        /// </summary>
        private void EditReportColumns_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var columnAssociations = (ObservableCollection<PayslipReportColumnAssociation>)ColumnsViewSource.Source;

            // Left lazy, so every later use re-reads the current associations, which by the add
            // loop already reflect the removals.
            var selectedColumns = columnAssociations.Select(f => f.Column);

            IEnumerable<PayslipReportColumn> columns = Entities.PayslipReportColumns.ToList().Union(Entities.Local<PayslipReportColumn>().ToList()).OrderBy(e => e.Id);

            var dialog = new SelectColumnsDialog(columns.Select(e => new Selectable<PayslipReportColumn>(e, selectedColumns.Contains(e)))) { Owner = this };
            if (!dialog.ShowDialog().GetValueOrDefault())
                return;

            // From here on columns holds only what the user ticked.
            columns = dialog.GetSelectedColumns();

            // Delete unselected columns
            foreach (var columnAssociation in columnAssociations.Where(e => !columns.Contains(e.Column)).ToList())
            {
                columnAssociations.Remove(columnAssociation);
                Entities.DeleteObject(columnAssociation);
            }

            // Add new columns
            int n = (columnAssociations.Count > 0 ? columnAssociations.Max(e => e.Order) : 0);

            // ToList takes a snapshot before adding, so new associations do not change which
            // columns count as selected; new columns follow the highest Order, so existing orders
            // 1, 2 and 5 give new columns 6 and 7.
            foreach (var column in columns.Where(e => !selectedColumns.Contains(e)).ToList())
            {
                columnAssociations.Add(new PayslipReportColumnAssociation
                {
                    Report = Report,
                    Column = column,
                    Width = column.DefaultWidth,
                    Order = ++n,
                    ResultsOrderPriority = null,
                    IsReverseResultsOrder = column.IsReverseResultsOrderByDefault,
                });
            }
        }

        /// <summary>
        /// Rebuilds the report's employee list from the filtered view, so both the period range and
        /// the manual selection apply.
        /// </summary>
        private void RunReport_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Determine employees
            Report.ClearEmployeeAssociations();
            foreach (var employee in EmployeesViewSource.View.Cast<Employee>())
                Report.EmployeeAssociations.Add(new PayslipReportEmployeeAssociation { Employee = employee });

            // Caches only the manual part, every listed employee passing the manual list, so
            // reopening restores the manual choice while the period filter is recomputed.
            Report.CachedEmployeeIds = ((ObservableCollection<Employee>)EmployeesViewSource.Source).Where(e => _employeeIdsByManualSelection == null || _employeeIdsByManualSelection.Contains(e.Id)).Select(e => e.Id).ToList();

            // Determine column order
            int n = 1;
            // Renumbers Order from 1 in the view's order, which reflects any drag-and-drop moves.
            foreach (var columnAssociation in ColumnsViewSource.View.Cast<PayslipReportColumnAssociation>())
                columnAssociation.Order = n++;

            // Tells the caller the definition was accepted and the report should run.
            DialogResult = true;

            Close();
        }

        /// <summary>
        /// Closes with a false result so the caller does not run the report.
        /// </summary>
        private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            DialogResult = false;

            Close();
        }
    }
}
