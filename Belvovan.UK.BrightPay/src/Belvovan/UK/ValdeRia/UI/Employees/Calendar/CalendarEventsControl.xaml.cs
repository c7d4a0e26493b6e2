/*
 * Shows an employee's calendar events through a sorting view over one observable collection, so
 * the bound list stays in ascending start-date order and updates as items change. Refresh replaces
 * the contents for a date range, and Clear empties them.
 */
namespace Belvovan.UK.ValdeRia.UI.Employees.Calendar
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows.Data;
    using Belvovan.UK.ValdeRia.Controls;
    using Belvovan.UK.ValdeRia.Data;

    /// <summary>
    /// Interaction logic for CalendarEventsControl.xaml
    /// </summary>
    public partial class CalendarEventsControl : UserControl
    {
        public CollectionViewSource EventsViewSource
        {
            get;
            set;
        }

        public CalendarEventsControl()
        {
            // The view source is built before InitializeComponent so it already exists when the
            // markup loads.
            this.EventsViewSource = new CollectionViewSource
            {
                Source = new ObservableCollection<CalendarEvent>()
            };
            this.EventsViewSource.SortDescriptions.Add(
                new SortDescription(nameof(CalendarEvent.FromDate), ListSortDirection.Ascending));

            this.InitializeComponent();
        }

        public void Refresh(Employee employee, DateTime fromDate, DateTime toDate)
        {
            // Refresh empties and refills the same collection instead of assigning a new Source,
            // so the view and its sort description stay attached. The cast relies on Source still
            // being the collection set in the constructor.
            ObservableCollection<CalendarEvent> events = (ObservableCollection<CalendarEvent>) this.EventsViewSource.Source;
            events.Clear();

            foreach (CalendarEvent calendarEvent in employee.GetCalendarEvents(
                fromDate,
                toDate,
                null))
            {
                events.Add(calendarEvent);
            }
        }

        public void Clear()
        {
            ((ObservableCollection<CalendarEvent>) this.EventsViewSource.Source).Clear();
        }
    }
}
