/*
 * Builds a multi-line text summary of employer events for a WPF multi-binding. Convert first
 * checks the twelve inputs and returns null when the entities or the event list are missing. It
 * then walks through ten flags in a fixed order. Each flag that is true appends one line per event
 * type it covers, holding that type's count from Quantify, but only when the list has at least one
 * event of that type. The first flag covers Reminder events and the last covers Other events.
 * ConvertBack returns null and rebuilds nothing.
 */
namespace Belvovan.UK.BrightPay.Converters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;
    using Data;
    using Utilities;

    /// <summary>
    /// Converts a list of employer events into a string description.
    /// </summary>
    public class EmployerEventsToDescriptionConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        /// <summary>
        /// Converts a list of employer events into a string description
        /// </summary>
        /// <param name="values">The values to convert.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The object.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // required input is:
            // 0 - the entities
            // 1 - the employer events
            // 2 to 11 - whether each kind of event is included

            if (values == null || values.Length != 12)
            {
                // Any length other than exactly twelve gives null, and no element is read or cast
                // in that case.
                return null;
            }

            // The entities are used only by GetDescription for the P-form and starter/leaver
            // lines, but they are still required for every result.
            Entities data = values[0] as Entities;

            // `as` yields null for a missing value or one of another type, so both cases end here
            // with null.
            if (data == null)
            {
                return null;
            }

            // The cast needs a List<EmployerEvent> itself. An array or any other collection fails
            // the `as` check and leads to a null result below.
            var events = values[1] as System.Collections.Generic.List<EmployerEvent>;

            // An empty list returns null before any flag is read. An empty list therefore never
            // reaches the bool casts below.
            if (events == null || events.Count == 0)
            {
                return null;
            }

            // The casts below unbox directly. A non-bool element throws InvalidCastException, and
            // a null element throws NullReferenceException, rather than producing null. Index 3
            // gates Birthday events, 4 AnnualLeave, 5 UnpaidLeave, 6 Absence, 7 OnStrike and 8
            // SickLeave, whatever the names suggest.
            bool isLogReturnDependent = (bool)values[2];
            bool isMonthsDependent = (bool)values[3];
            bool isWeeksDependent = (bool)values[4];
            bool isDaysDependent = (bool)values[5];
            bool isEmployerRiskAssessmentDependent = (bool)values[6];
            bool isEmployerPerformanceAssessmentDependent = (bool)values[7];
            bool isEmployeeRiskAssessmentDependent = (bool)values[8];
            bool isEmployeePerformanceAssessmentDependent = (bool)values[9];
            bool isLogReturnsDependent = (bool)values[10];
            bool isOtherEventsDependent = (bool)values[11];

            // Every appended line starts with Environment.NewLine, so the text built here always
            // begins with a newline until the Trim below.
            string value = string.Empty;

            if (isLogReturnDependent)
            {
                // The Any check means a type with no events adds no line at all, so no line with a
                // zero count appears.
                if (events.Any(e => e.Type == EmployerEventType.Reminder))
                {
                    // Example: with only this flag and the birthday flag true, and one event of
                    // each type, value becomes NewLine + Quantify("reminder", 1, true) + NewLine +
                    // Quantify("birthday", 1, true). The Trim then drops the leading newline.
                    value += Environment.NewLine + StringUtilities.Quantify("reminder", events.Count(e => e.Type == EmployerEventType.Reminder), true);
                }
            }

            if (isMonthsDependent)
            {
                if (events.Any(e => e.Type == EmployerEventType.Birthday))
                {
                    value += Environment.NewLine + StringUtilities.Quantify("birthday", events.Count(e => e.Type == EmployerEventType.Birthday), true);
                }
            }

            if (isWeeksDependent)
            {
                if (events.Any(e => e.Type == EmployerEventType.AnnualLeave))
                {
                    // The counted noun is "employee" and the kind of leave is a fixed suffix. Only
                    // the count passed to Quantify changes from line to line.
                    value += Environment.NewLine + StringUtilities.Quantify("employee", events.Count(e => e.Type == EmployerEventType.AnnualLeave), true) + " on annual leave";
                }
            }

            if (isDaysDependent)
            {
                if (events.Any(e => e.Type == EmployerEventType.UnpaidLeave))
                {
                    value += Environment.NewLine + StringUtilities.Quantify("employee", events.Count(e => e.Type == EmployerEventType.UnpaidLeave), true) + " on unpaid leave";
                }
            }

            if (isEmployerRiskAssessmentDependent)
            {
                if (events.Any(e => e.Type == EmployerEventType.Absence))
                {
                    value += Environment.NewLine + StringUtilities.Quantify("employee", events.Count(e => e.Type == EmployerEventType.Absence), true) + " absent";
                }
            }

            if (isEmployerPerformanceAssessmentDependent)
            {
                if (events.Any(e => e.Type == EmployerEventType.OnStrike))
                {
                    value += Environment.NewLine + StringUtilities.Quantify("employee", events.Count(e => e.Type == EmployerEventType.OnStrike), true) + " on strike";
                }
            }

            if (isEmployeeRiskAssessmentDependent)
            {
                if (events.Any(e => e.Type == EmployerEventType.SickLeave))
                {
                    value += Environment.NewLine + StringUtilities.Quantify("employee", events.Count(e => e.Type == EmployerEventType.SickLeave), true) + " on sick leave";
                }
            }

            // The flag at index 10 gates nine event types in a fixed order: P45, P45P46, P46,
            // P46Expat, P50, Starters, Leavers, P60 and P11D. Each type present in the list gets
            // its own line.
            if (isLogReturnsDependent)
            {
                if (events.Any(e => e.Type == EmployerEventType.P45))
                {
                    // Unlike the other lines, the wording after "on" comes from GetDescription
                    // called with the entities from values[0], rather than from a fixed string.
                    value += Environment.NewLine + StringUtilities.Quantify("employee", events.Count(e => e.Type == EmployerEventType.P45), true) + " on " + EmployerEventType.P45.GetDescription(data);
                }

                if (events.Any(e => e.Type == EmployerEventType.P45P46))
                {
                    value += Environment.NewLine + StringUtilities.Quantify("employee", events.Count(e => e.Type == EmployerEventType.P45P46), true) + " on " + EmployerEventType.P45P46.GetDescription(data);
                }

                if (events.Any(e => e.Type == EmployerEventType.P46))
                {
                    value += Environment.NewLine + StringUtilities.Quantify("employee", events.Count(e => e.Type == EmployerEventType.P46), true) + " on " + EmployerEventType.P46.GetDescription(data);
                }

                if (events.Any(e => e.Type == EmployerEventType.P46Expat))
                {
                    value += Environment.NewLine + StringUtilities.Quantify("employee", events.Count(e => e.Type == EmployerEventType.P46Expat), true) + " on " + EmployerEventType.P46Expat.GetDescription(data);
                }

                if (events.Any(e => e.Type == EmployerEventType.P50))
                {
                    value += Environment.NewLine + StringUtilities.Quantify("employee", events.Count(e => e.Type == EmployerEventType.P50), true) + " on " + EmployerEventType.P50.GetDescription(data);
                }

                if (events.Any(e => e.Type == EmployerEventType.Starters))
                {
                    value += Environment.NewLine + StringUtilities.Quantify("employee", events.Count(e => e.Type == EmployerEventType.Starters), true) + " on " + EmployerEventType.Starters.GetDescription(data);
                }

                if (events.Any(e => e.Type == EmployerEventType.Leavers))
                {
                    value += Environment.NewLine + StringUtilities.Quantify("employee", events.Count(e => e.Type == EmployerEventType.Leavers), true) + " on " + EmployerEventType.Leavers.GetDescription(data);
                }

                if (events.Any(e => e.Type == EmployerEventType.P60))
                {
                    value += Environment.NewLine + StringUtilities.Quantify("employee", events.Count(e => e.Type == EmployerEventType.P60), true) + " on " + EmployerEventType.P60.GetDescription(data);
                }

                if (events.Any(e => e.Type == EmployerEventType.P11D))
                {
                    value += Environment.NewLine + StringUtilities.Quantify("employee", events.Count(e => e.Type == EmployerEventType.P11D), true) + " on " + EmployerEventType.P11D.GetDescription(data);
                }
            }

            // Index 9 gates ParentingLeave. It is checked after the index 10 block, so parenting
            // lines follow the P-form lines in the output.
            if (isEmployeePerformanceAssessmentDependent)
            {
                if (events.Any(e => e.Type == EmployerEventType.ParentingLeave))
                {
                    value += Environment.NewLine + StringUtilities.Quantify("employee", events.Count(e => e.Type == EmployerEventType.ParentingLeave), true) + " on parenting leave";
                }
            }

            if (isOtherEventsDependent)
            {
                if (events.Any(e => e.Type == EmployerEventType.Other))
                {
                    // Other events are quantified with the noun "other" itself and take no suffix.
                    value += Environment.NewLine + StringUtilities.Quantify("other", events.Count(e => e.Type == EmployerEventType.Other), true);
                }
            }

            // Trim removes the leading newline from the first appended line, as well as any
            // whitespace at either end of the text.
            value = value.Trim();

            // When no flag matched any event, value is empty and the binding gets null rather than
            // an empty string.
            return !string.IsNullOrEmpty(value) ? value : null;
        }

        /// <summary>
        /// Invoked when an element has to convert a value back to source.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetTypes">The target type to convert to.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture information.</param>
        /// <returns>Null</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // No inverse is computed, so the description cannot be turned back into the twelve
            // inputs.
            return null;
        }

        #endregion
    }
}
