/*
 * Picks the border style for one calendar day from a multi-binding of sixteen values, taking every
 * style from the CalendarControl passed to the constructor. Slots 0 to 13 are bool flags tested in
 * a fixed order, and the first true flag decides the style. For slots 0 to 12, slot 15, a decimal
 * day amount, chooses between the full-day and part-day style. Slot 13 instead uses the bool in
 * slot 14. With no flag set, the plain DayBorderStyle is returned.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Belvovan.UK.BrightPay.UI.Employees.Calendar
{
    public class DayToBorderStyleConverter : IMultiValueConverter
    {
        private CalendarControl CalendarControl { get; }

        public DayToBorderStyleConverter(CalendarControl calendarControl)
        {
            CalendarControl = calendarControl;
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only slot 0 is tested for UnsetValue; every other slot is cast directly, so an unset
            // or wrongly typed value there throws instead of returning null.
            if (values[0] == DependencyProperty.UnsetValue)
                return null;

            // An amount of 1 or more counts as a full day: 1.0 gives DayAnnualLeaveBorderStyle,
            // while 0.5 gives PartDayAnnualLeaveBorderStyle.
            if ((bool) values[0])
                return (decimal)values[15] >= decimal.One ? CalendarControl.DayAnnualLeaveBorderStyle : CalendarControl.PartDayAnnualLeaveBorderStyle;

            // Order decides ties: a day flagged for both annual leave and unpaid leave takes the
            // annual leave style, since slot 0 is tested first.
            if ((bool)values[1])
                return (decimal)values[15] >= decimal.One ? CalendarControl.DayUnpaidLeaveBorderStyle : CalendarControl.PartDayUnpaidLeaveBorderStyle;

            if ((bool)values[2])
                return (decimal)values[15] >= decimal.One ? CalendarControl.DayAbsenceBorderStyle : CalendarControl.PartDayAbsenceBorderStyle;

            if ((bool)values[3])
                return (decimal)values[15] >= decimal.One ? CalendarControl.DayStrikeBorderStyle : CalendarControl.PartDayStrikeBorderStyle;

            // Slots 4 to 12 map in turn to user-defined leave types 1 to 9, each with a full-day
            // and a part-day style.
            if ((bool)values[4])
                return (decimal)values[15] >= decimal.One ? CalendarControl.DayUserDefinedLeave1BorderStyle : CalendarControl.PartDayUserDefinedLeave1BorderStyle;

            if ((bool)values[5])
                return (decimal)values[15] >= decimal.One ? CalendarControl.DayUserDefinedLeave2BorderStyle : CalendarControl.PartDayUserDefinedLeave2BorderStyle;

            if ((bool)values[6])
                return (decimal)values[15] >= decimal.One ? CalendarControl.DayUserDefinedLeave3BorderStyle : CalendarControl.PartDayUserDefinedLeave3BorderStyle;

            if ((bool)values[7])
                return (decimal)values[15] >= decimal.One ? CalendarControl.DayUserDefinedLeave4BorderStyle : CalendarControl.PartDayUserDefinedLeave4BorderStyle;

            if ((bool)values[8])
                return (decimal)values[15] >= decimal.One ? CalendarControl.DayUserDefinedLeave5BorderStyle : CalendarControl.PartDayUserDefinedLeave5BorderStyle;

            if ((bool)values[9])
                return (decimal)values[15] >= decimal.One ? CalendarControl.DayUserDefinedLeave6BorderStyle : CalendarControl.PartDayUserDefinedLeave6BorderStyle;

            if ((bool)values[10])
                return (decimal)values[15] >= decimal.One ? CalendarControl.DayUserDefinedLeave7BorderStyle : CalendarControl.PartDayUserDefinedLeave7BorderStyle;

            if ((bool)values[11])
                return (decimal)values[15] >= decimal.One ? CalendarControl.DayUserDefinedLeave8BorderStyle : CalendarControl.PartDayUserDefinedLeave8BorderStyle;

            if ((bool)values[12])
                return (decimal)values[15] >= decimal.One ? CalendarControl.DayUserDefinedLeave9BorderStyle : CalendarControl.PartDayUserDefinedLeave9BorderStyle;

            // Slot 15 is not read here; slot 14 alone selects the keep-in-touch style over the
            // parental leave style.
            if ((bool)values[13])
                return (bool) values[14] ? CalendarControl.DaySmpKeepInTouchDayBorderStyle : CalendarControl.DayParentalLeaveBorderStyle;

            return CalendarControl.DayBorderStyle;
        }

        /// <summary>
        /// Returns null, so the binding can only flow from the source values to the border style.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
