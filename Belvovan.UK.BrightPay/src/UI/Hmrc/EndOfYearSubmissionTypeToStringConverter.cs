/*
 * Turns an `EndOfYearSubmissionType` into a display label such as "Amended P35" for one-way data
 * binding. An optional string parameter can wrap the label as a template. Anything that is not
 * that enum type gives an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Hmrc
{
    class EndOfYearSubmissionTypeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string returnValue = "";

            // The type must match exactly, so null, an int, or another enum returns "" without
            // looking at the parameter.
            if (value == null || !value.GetType().Equals(typeof(EndOfYearSubmissionType)))
            {
                return returnValue;
            }

            EndOfYearSubmissionType submissionType = (EndOfYearSubmissionType)value;

            // Enum values not listed below keep the empty label, which is still fed into the
            // parameter template.
            if (submissionType == EndOfYearSubmissionType.P35AndP14s)
            {
                returnValue = "P35 and P14s";
            }
            else if (submissionType == EndOfYearSubmissionType.AmendedP35AndP14s)
            {
                returnValue = "Amended P35 and P14s";
            }
            else if (submissionType == EndOfYearSubmissionType.P35Only)
            {
                returnValue = "P35";
            }
            else if (submissionType == EndOfYearSubmissionType.AmendedP35Only)
            {
                returnValue = "Amended P35";
            }
            else if (submissionType == EndOfYearSubmissionType.P14Only)
            {
                returnValue = "P14s";
            }
            else if (submissionType == EndOfYearSubmissionType.AmendedP14Only)
            {
                returnValue = "Amended P14s";
            }

            // A non-string parameter is ignored; for a string one, "Send {0}" with `P35Only`
            // yields "Send P35".
            if (parameter == null || !(parameter is String))
            {
                return returnValue;
            }

            return ((String)parameter).Replace("{0}", returnValue);
        }

        /// <summary>
        /// One-way only: binding back always gets null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
