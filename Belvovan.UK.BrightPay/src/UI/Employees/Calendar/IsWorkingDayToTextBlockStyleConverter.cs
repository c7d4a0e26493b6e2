using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Belvovan.UK.BrightPay.UI.Employees.Calendar
{
    /// <summary>
    /// Its Convert reads values as 0 working day, 1 SSP day, 2 notes string and 3 public holiday.
    /// </summary>
    public class IsWorkingDayToTextBlockStyleConverter : IMultiValueConverter
    {
        private CalendarControl CalendarControl { get; }

        public IsWorkingDayToTextBlockStyleConverter(CalendarControl calendarControl)
        {
            CalendarControl = calendarControl;
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only slot 0 is guarded against UnsetValue; the casts below throw if slots 1 to 3 are
            // unset or of another type.
            if (values[0] == DependencyProperty.UnsetValue)
                return null;

            var isWorkingDay = (bool) values[0];
            // The SSP flag counts only on a working day, so a non-working day marked SSP falls
            // through to the non-working styles.
            var isSspDay = isWorkingDay && (bool) values[1];
            var isPublicHoliday = (bool) values[3];
            // A null or empty string counts as no notes.
            var hasNotes = !string.IsNullOrEmpty((string) values[2]);

            if (isWorkingDay)
            {
                if (isSspDay)
                {
                    // With notes, an SSP public holiday gets the same
                    // SspWorkingDayWithNotesTextBlockStyle as an ordinary SSP day, so notes
                    // outrank the holiday style here.
                    if (isPublicHoliday)
                        return hasNotes ? CalendarControl.SspWorkingDayWithNotesTextBlockStyle : CalendarControl.PublicHolidaySspWorkingDayTextBlockStyle;

                    return hasNotes ? CalendarControl.SspWorkingDayWithNotesTextBlockStyle : CalendarControl.SspWorkingDayTextBlockStyle;
                }

                // Without SSP, every branch below has its own with-notes style, giving four cases
                // each for working and non-working days.
                if (isPublicHoliday)
                    return hasNotes ? CalendarControl.PublicHolidayWorkingDayWithNotesTextBlockStyle : CalendarControl.PublicHolidayWorkingDayTextBlockStyle;

                return hasNotes ? CalendarControl.WorkingDayWithNotesTextBlockStyle : CalendarControl.WorkingDayTextBlockStyle;
            }

            if (isPublicHoliday)
                return hasNotes ? CalendarControl.PublicHolidayNonWorkingDayWithNotesTextBlockStyle : CalendarControl.PublicHolidayNonWorkingDayTextBlockStyle;

            return hasNotes ? CalendarControl.NonWorkingDayWithNotesTextBlockStyle : CalendarControl.NonWorkingDayTextBlockStyle;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// A second converter that ignores SSP and notes; it takes the public holiday flag in slot 0
    /// and the working-day flag in slot 1, the reverse of the first converter's order.
    /// </summary>
    public class IsWorkingDayToTextBlockStyleConverter2 : IMultiValueConverter
    {
        private CalendarControl CalendarControl { get; }

        public IsWorkingDayToTextBlockStyleConverter2(CalendarControl calendarControl)
        {
            CalendarControl = calendarControl;
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any unset input, not just the first, gives null, so no cast runs on an unresolved
            // binding.
            if (values.Any(e => e != null && e == DependencyProperty.UnsetValue))
                return null;

            var isPublicHoliday = (bool) values[0];
            var isWorkingDay = (bool) values[1];

            if (isWorkingDay)
                return isPublicHoliday ? CalendarControl.PublicHolidayWorkingDayTextBlockStyle : CalendarControl.WorkingDayTextBlockStyle;

            return isPublicHoliday ? CalendarControl.PublicHolidayNonWorkingDayTextBlockStyle : CalendarControl.NonWorkingDayTextBlockStyle;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
