/*
 * Shows one month of an employer calendar as a grid of days, and reduces each day's event list to
 * one summary event per type. On load, the control binds `_dayControl` to the `SelectedDay` of the
 * enclosing `EmployerCalendarControl`. Each update of that binding runs `Refresh`, which moves
 * `MonthStartDate` to the first of the selected day's month and builds a new `EmployerMonth` only
 * when the month has changed. Updates that arrive while the control is hidden are held in a flag
 * until it becomes visible. Paging commands shift the month on their own, and `Select` sends a
 * clicked day back up to the calendar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Globalization;

namespace Belvovan.UK.BrightPay.UI.Employers.Calendar
{
    /// <summary>
    /// Interaction logic for MonthViewControl.xaml
    /// </summary>
    public partial class MonthViewControl
    {
        #region Members
      
        /// <summary>
        /// First day of the displayed month. `Refresh` compares it with the current
        /// `EmployerMonth.Date` to decide whether a rebuild is needed.
        /// </summary>
        public static readonly DependencyProperty MonthStartDateProperty = DependencyProperty.Register(nameof(MonthStartDate), typeof(DateTime), typeof(MonthViewControl));
        /// <summary>
        /// Number of week rows the grid needs. `Refresh` sets it just before replacing the
        /// `DataContext`.
        /// </summary>
        public static readonly DependencyProperty NumberOfRowsProperty = DependencyProperty.Register(nameof(NumberOfRows), typeof(int), typeof(MonthViewControl));

        /// <summary>
        /// Set when a `SelectedDay` update arrives while the control is hidden. The visibility
        /// handler clears it, so one deferred refresh runs however many updates were missed.
        /// </summary>
        private bool _isRefreshOnVisible;

        #endregion

        #region Properties

        public DateTime MonthStartDate
        {
            get => (DateTime)GetValue(MonthStartDateProperty); set => SetValue(MonthStartDateProperty, value);
        }

        public int NumberOfRows
        {
            get => (int)GetValue(NumberOfRowsProperty); set => SetValue(NumberOfRowsProperty, value);
        }
                
        #endregion

        #region Methods

        public MonthViewControl()
        {
            // Setting null locally stops a parent's context from being inherited, so the first
            // `Refresh` sees null and builds the first `EmployerMonth` instead of casting a
            // foreign object.
            DataContext = null;
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Detaching here means the handlers are hooked and the binding is created once, even
            // if `Loaded` fires again when the control re-enters the tree.
            Loaded -= UserControl_Loaded;

            IsVisibleChanged += UserControl_IsVisibleChanged;
            TargetUpdated += UserControl_TargetUpdated;

            // `NotifyOnTargetUpdated` raises `TargetUpdated` each time `SelectedDay` changes, and
            // that event drives `Refresh(true)`. `FindAncestor` only resolves when this control
            // sits inside an `EmployerCalendarControl`.
            _dayControl.SetBinding(FrameworkElement.DataContextProperty, new Binding
            {
                RelativeSource = new RelativeSource
                {
                    Mode = RelativeSourceMode.FindAncestor,
                    AncestorType = typeof(EmployerCalendarControl)
                },
                Path = new PropertyPath("SelectedDay"),
                Mode = BindingMode.OneWay,
                NotifyOnTargetUpdated = true
            });
        }

        /// <summary>
        /// Refreshes straight away when visible; otherwise it only records that a refresh is owed.
        /// </summary>
        private void UserControl_TargetUpdated(object sender, DataTransferEventArgs args)
        {
            if (IsVisible)
            {
                Refresh(true);
                return;
            }
            _isRefreshOnVisible = true;
        }

        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Acts only on a change to visible while an update is pending. Becoming hidden, or
            // becoming visible with nothing pending, does nothing.
            if (!IsVisible || !_isRefreshOnVisible) return;
            // Cleared before `Refresh` so a later visibility change does not repeat the same work.
            _isRefreshOnVisible = false;
            Refresh(true);
        }

        /// <summary>
        /// Passes false so `Refresh` keeps the shifted month rather than resetting it from the
        /// selected day.
        /// </summary>
        private void PreviousPage_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            MonthStartDate = MonthStartDate.AddMonths(-1);
            Refresh(false);
        }

        private void NextPage_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            MonthStartDate = MonthStartDate.AddMonths(1);
            Refresh(false);
        }

        /// <summary>
        /// With `isFromSource` true, the month comes from the selected day: a selected day on the
        /// 17th gives the 1st of the same month and year, as a UTC value. With false, the current
        /// `MonthStartDate` is used as it stands.
        /// </summary>
        private void Refresh(bool isFromSource = true)
        {
            if (isFromSource)
            {
                var currentMonth = ((EmployerDay)_dayControl.DataContext).Date;

                MonthStartDate = DateTimeUtilities.Utc(currentMonth.Year, currentMonth.Month, 1);
            }

            // The null test short-circuits before the cast. A refresh that lands in the month
            // already shown keeps the existing `EmployerMonth` and its rows.
            if (DataContext == null || MonthStartDate != ((EmployerMonth)DataContext).Date)
            {
                // `Entities` comes from the nearest `MainControl` ancestor, so that control must
                // also be above this one.
                var employerMonth = new EmployerMonth(this.FindAncestor<MainControl>().Entities, MonthStartDate.Year, MonthStartDate.Month, true, true);

                // Decimal division avoids integer truncation before the ceiling: 35 days give 5
                // rows, and 36 give ceil(5.14) = 6.
                NumberOfRows = (int)Math.Ceiling(employerMonth.Days.Count / 7m);

                // Assigned after `NumberOfRows` so the row count matches the month when the new
                // context reaches bindings.
                DataContext = employerMonth;
            }

            // The loading element is removed from its parent panel on the first refresh and the
            // field is then nulled, so later refreshes return here.
            if (_loadingControl == null) return;

            ((System.Windows.Controls.Panel)_loadingControl.Parent).Children.Remove(_loadingControl);
            _loadingControl = null;
        }

        /// <summary>
        /// A parameter that is not an `EmployerDay` sets `SelectedDay` to null.
        /// </summary>
        private void Select_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            this.FindAncestor<EmployerCalendarControl>().SelectedDay = args.Parameter as EmployerDay;
        }

        #endregion
    }

    /// <summary>
    /// Multi-binding converter that turns a day's events plus ten grouping switches into summary
    /// events that carry counts as text.
    /// </summary>
    public class MonthViewControl_EventsToGroupedEventsConverter : IMultiValueConverter
    {
        #region Methods

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Expects exactly eleven values: the event list, then ten switches in the order read
            // below. Any other count yields null.
            if (values == null || values.Length != 11) return null;

            var employerEvents = values[0] as List<EmployerEvent>;

            // A null value, a value that is not a `List<EmployerEvent>`, or an empty list is
            // returned as it is, with no grouping.
            if (employerEvents == null || employerEvents.Count == 0) return employerEvents;

            // Each switch must be a boxed bool, because the unboxing casts throw on anything else.
            var groupInductions = (bool)values[1];
            var groupOffices = (bool)values[2];
            var groupConferences = (bool)values[3];
            var groupMeetings = (bool)values[4];
            var groupPayrolls = (bool)values[5];
            var groupHandovers = (bool)values[6];
            var groupSubmissions = (bool)values[7];
            var groupReviews = (bool)values[8];
            var groupP60s = (bool)values[9];
            var groupP45s = (bool)values[10];

            // Output follows the order of the checks below, not the input order. Events whose
            // switch is off are left out entirely, not passed through ungrouped.
            var eventCounts = new List<EmployerEvent>();

            if (groupInductions)
            {
                if (employerEvents.Any(e => e.Type == EmployerEventType.Induction))
                {
                    // Three `Induction` events become one `Induction` event whose second
                    // constructor argument is "3".
                    eventCounts.Add(new EmployerEvent(EmployerEventType.Induction, employerEvents.Count(e => e.Type == EmployerEventType.Induction).ToString()));
                }
            }

            if (groupOffices)
            {
                if (employerEvents.Any(e => e.Type == EmployerEventType.Office))
                {
                    eventCounts.Add(new EmployerEvent(EmployerEventType.Office, employerEvents.Count(e => e.Type == EmployerEventType.Office).ToString()));
                }
            }

            if (groupConferences)
            {
                if (employerEvents.Any(e => e.Type == EmployerEventType.Conference))
                {
                    eventCounts.Add(new EmployerEvent(EmployerEventType.Conference, employerEvents.Count(e => e.Type == EmployerEventType.Conference).ToString()));
                }
            }

            if (groupMeetings)
            {
                if (employerEvents.Any(e => e.Type == EmployerEventType.Meeting))
                {
                    eventCounts.Add(new EmployerEvent(EmployerEventType.Meeting, employerEvents.Count(e => e.Type == EmployerEventType.Meeting).ToString()));
                }
            }

            if (groupPayrolls)
            {
                if (employerEvents.Any(e => e.Type == EmployerEventType.Payroll))
                {
                    eventCounts.Add(new EmployerEvent(EmployerEventType.Payroll, employerEvents.Count(e => e.Type == EmployerEventType.Payroll).ToString()));
                }
            }

            if (groupHandovers)
            {
                if (employerEvents.Any(e => e.Type == EmployerEventType.Handover))
                {
                    eventCounts.Add(new EmployerEvent(EmployerEventType.Handover, employerEvents.Count(e => e.Type == EmployerEventType.Handover).ToString()));
                }
            }

            if (groupSubmissions)
            {
                if (employerEvents.Any(e => e.Type == EmployerEventType.Submission))
                {
                    eventCounts.Add(new EmployerEvent(EmployerEventType.Submission, employerEvents.Count(e => e.Type == EmployerEventType.Submission).ToString()));
                }
            }

            if (groupReviews)
            {
                if (employerEvents.Any(e => e.Type == EmployerEventType.Review))
                {
                    eventCounts.Add(new EmployerEvent(EmployerEventType.Review, employerEvents.Count(e => e.Type == EmployerEventType.Review).ToString()));
                }
            }

            // This one switch covers nine types: P60, P11D, P32, Eps, Fps, Cis, Pension,
            // AutoEnrolment and YearEnd. Each type present gets its own summary.
            if (groupP60s)
            {
                if (employerEvents.Any(e => e.Type == EmployerEventType.P60))
                {
                    eventCounts.Add(new EmployerEvent(EmployerEventType.P60, employerEvents.Count(e => e.Type == EmployerEventType.P60).ToString()));
                }

                if (employerEvents.Any(e => e.Type == EmployerEventType.P11D))
                {
                    eventCounts.Add(new EmployerEvent(EmployerEventType.P11D, employerEvents.Count(e => e.Type == EmployerEventType.P11D).ToString()));
                }

                if (employerEvents.Any(e => e.Type == EmployerEventType.P32))
                {
                    eventCounts.Add(new EmployerEvent(EmployerEventType.P32, employerEvents.Count(e => e.Type == EmployerEventType.P32).ToString()));
                }

                if (employerEvents.Any(e => e.Type == EmployerEventType.Eps))
                {
                    eventCounts.Add(new EmployerEvent(EmployerEventType.Eps, employerEvents.Count(e => e.Type == EmployerEventType.Eps).ToString()));
                }

                if (employerEvents.Any(e => e.Type == EmployerEventType.Fps))
                {
                    eventCounts.Add(new EmployerEvent(EmployerEventType.Fps, employerEvents.Count(e => e.Type == EmployerEventType.Fps).ToString()));
                }

                if (employerEvents.Any(e => e.Type == EmployerEventType.Cis))
                {
                    eventCounts.Add(new EmployerEvent(EmployerEventType.Cis, employerEvents.Count(e => e.Type == EmployerEventType.Cis).ToString()));
                }

                if (employerEvents.Any(e => e.Type == EmployerEventType.Pension))
                {
                    eventCounts.Add(new EmployerEvent(EmployerEventType.Pension, employerEvents.Count(e => e.Type == EmployerEventType.Pension).ToString()));
                }

                if (employerEvents.Any(e => e.Type == EmployerEventType.AutoEnrolment))
                {
                    eventCounts.Add(new EmployerEvent(EmployerEventType.AutoEnrolment, employerEvents.Count(e => e.Type == EmployerEventType.AutoEnrolment).ToString()));
                }

                if (employerEvents.Any(e => e.Type == EmployerEventType.YearEnd))
                {
                    eventCounts.Add(new EmployerEvent(EmployerEventType.YearEnd, employerEvents.Count(e => e.Type == EmployerEventType.YearEnd).ToString()));
                }
            }

            if (groupP45s)
            {
                if (employerEvents.Any(e => e.Type == EmployerEventType.P45))
                {
                    eventCounts.Add(new EmployerEvent(EmployerEventType.P45, employerEvents.Count(e => e.Type == EmployerEventType.P45).ToString()));
                }
            }

            // If no enabled switch matches any event, the result is an empty list rather than
            // null.
            return eventCounts;
        }

        public object[] ConvertBack(object value, Type[] targetTypes,
           object parameter, CultureInfo culture)
        {
            // One-way only: nothing is written back to the sources.
            return null;
        }                  

        #endregion
    }
}
